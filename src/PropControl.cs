/*
 * Handles the five prop buttons. Each prop has a stored count read through DataBase.GetDaoju and a
 * static session bonus such as CandanNum. A use spends the bonus first, otherwise the stored
 * count. ShowNumber redraws the counts and the "Once" markers. With nothing left, a press opens
 * the buy panel through ShowBuyDaoju. ZanTing and DaoLiu set global movement flags that Update
 * clears after five seconds.
 */
using UnityEngine;

public class PropControl : MonoBehaviour {

	public GameObject PropCaiDanOnce;
	public GameObject PropShanDianOnce;
	public GameObject PropDaoLiuOnce;
	public GameObject PropZhaDanOnce;
	public GameObject PropZanTingOnce;
	
	public tk2dUIItem PropCaiDan;
	public tk2dUIItem PropShanDian;
	public tk2dUIItem PropDaoLiu;
	public tk2dUIItem PropZhaDan;
	public tk2dUIItem PropZanTing;
	


	public float ZanTingtimeCount;
	public float RunBacktimeCount;
	
	private bool isZanTing=false;
	private bool isDaoliu=false;
	
	public tk2dTextMesh CaiDanMesh;
	public tk2dTextMesh JiguangMesh;
	public tk2dTextMesh DaoLiuMesh;
	public tk2dTextMesh ZhaDanMesh;
	public tk2dTextMesh ZanTingMesh;

	/// <summary>
	/// Session bonuses added to the stored counts. PannelPause and PannelSucessful reset them to 0
	/// when a level restarts or continues.
	/// </summary>
	public static int JiguanNum;
	public static int DaoliuNum;
	public static int ZhadanNum;
	public static int ZantingNum;
	
	public static int CandanNum=0;

	public AudioClip Bt_PressAu;
	public AudioClip DaoliuAu;
	public AudioClip ZantingAu;
	// Use this for initialization
	void Start () 
	{
		ShowNumber ();
	}

	void ShowNumber()
	{
		// A "Once" marker is shown only while that prop's session bonus is above zero.
		if ( CandanNum> 0) {
						PropCaiDanOnce.gameObject.SetActive (true);
				} else {
						PropCaiDanOnce.gameObject.SetActive (false);
				}
				if (JiguanNum > 0) {
						PropShanDianOnce.gameObject.SetActive (true);
				} else {
						PropShanDianOnce.gameObject.SetActive (false);
				}
				if (DaoliuNum > 0) {
						PropDaoLiuOnce.gameObject.SetActive (true);
				} else {
						PropDaoLiuOnce.gameObject.SetActive (false);
				}
				if (ZhadanNum > 0) {
						PropZhaDanOnce.gameObject.SetActive (true);
				} else {
						PropZhaDanOnce.gameObject.SetActive (false);
				}
				if (ZantingNum > 0) {
						PropZanTingOnce.gameObject.SetActive (true);
				} else {
						PropZanTingOnce.gameObject.SetActive (false);
				}

		 // Each label shows the stored count plus the bonus, for example 2 + 1 shows "3". A total
		 // of 0 shows "+". PannelItem also triggers this method by message after a purchase.
		 if(DataBase.GetDaoju(DataBase.CAIDAN_NUM)+CandanNum>0){CaiDanMesh.text=(DataBase.GetDaoju(DataBase.CAIDAN_NUM)+CandanNum)+"";}else{CaiDanMesh.text="+";}
		 if(DataBase.GetDaoju(DataBase.JIGUANG_NUM)+JiguanNum>0){JiguangMesh.text=(DataBase.GetDaoju(DataBase.JIGUANG_NUM)+JiguanNum)+"";}else{JiguangMesh.text="+";}
		 if(DataBase.GetDaoju(DataBase.DAOLIU_NUM)+DaoliuNum>0){DaoLiuMesh.text=(DataBase.GetDaoju(DataBase.DAOLIU_NUM)+DaoliuNum)+"";}else{DaoLiuMesh.text="+";}
		 if(DataBase.GetDaoju(DataBase.ZHADAN_NUM)+ZhadanNum>0){ZhaDanMesh.text=(DataBase.GetDaoju(DataBase.ZHADAN_NUM)+ZhadanNum)+"";}else{ZhaDanMesh.text="+";}
		 if(DataBase.GetDaoju(DataBase.ZANTING_NUM)+ZantingNum>0){ZanTingMesh.text=(DataBase.GetDaoju(DataBase.ZANTING_NUM)+ZantingNum)+"";}else{ZanTingMesh.text="+";}
	}
	// Update is called once per frame
	void Update () {

		// The timer runs only while its effect is active. Once it passes 5 seconds, the global
		// flag is cleared and the timer goes back to 0 for the next use.
		if (isZanTing)
		{
			ZanTingtimeCount+= Time.deltaTime;
			if(ZanTingtimeCount>5)
			{
				Totalcontrol.isRunFardStop=false;
				isZanTing=false;
				ZanTingtimeCount=0;
			}
		}
		if (isDaoliu)
		{
			RunBacktimeCount += Time.deltaTime;
			if(RunBacktimeCount>5)
			{
				Totalcontrol.isAllRunBack=false;
				isDaoliu=false;
				RunBacktimeCount=0;
			}
		}
	}
	
	void Caidan()
	{
		if (DataBase.GetDaoju (DataBase.CAIDAN_NUM)+CandanNum > 0) {
			// Not available while DirectShow.isLightHit is set. A press then does nothing and
			// nothing is spent.
			if (!DirectShow.isLightHit)
			{
				ShootBall.isCaiDan=true;
							if(CandanNum>0)
							{
								// A bonus is spent by setting it to 0, not by subtracting one, and
								// the stored count is left alone.
								CandanNum=0;
							}else
							{
								DataBase.ConstDaoju (DataBase.CAIDAN_NUM); 
							}
							ShowNumber ();
						}
				} else 
		{
			ShowBuyDaoju(0);
		}
	}
	
	void ShanDian()
	{
		if (DataBase.GetDaoju (DataBase.JIGUANG_NUM)+JiguanNum > 0) {
			// Setting this flag also blocks Caidan and ZhaDan until something clears it.
			DirectShow.isLightHit = true;
						if(JiguanNum>0)
						{
							JiguanNum=0;
						}else
						{
						DataBase.ConstDaoju (DataBase.JIGUANG_NUM);
						}
						ShowNumber ();
				} else 
		{
			ShowBuyDaoju(2);
		}
					
	}
	void DaoLiu()
	{
		if ( DataBase.GetDaoju (DataBase.DAOLIU_NUM)+DaoliuNum> 0) {
						// DaoLiu and ZanTing exclude each other. While either global flag is set,
						// pressing either one spends nothing and has no effect.
						if (!Totalcontrol.isAllRunBack && !Totalcontrol.isRunFardStop) {
					
								// Sounds play only when DataBase.GetMusic returns 1.
								if (DataBase.GetMusic () == 1) {
										tk2dUIAudioManager.Instance.Play (DaoliuAu);
								}
								if(DaoliuNum>0)
								{
									DaoliuNum=0;
								}else
								{
								DataBase.ConstDaoju (DataBase.DAOLIU_NUM);
								}
								CreateBalls.isBack = true;
								Totalcontrol.isAllRunBack = true;
								isDaoliu = true;
								ShowNumber ();
						}
				} else 
		{
			if (DataBase.GetMusic () == 1) {
				tk2dUIAudioManager.Instance.Play (Bt_PressAu);
			}
			// The ids passed here match PannelItem's arrays: Caidan 0, DaoLiu 1, ShanDian 2,
			// ZhaDan 3, ZanTing 4.
			ShowBuyDaoju(1);
		}
	}
	void ZhaDan()
	{
		if (DataBase.GetDaoju (DataBase.ZHADAN_NUM)+ZhadanNum > 0) {
			if (!DirectShow.isLightHit)
			{
							if(ZhadanNum>0)
							{
								ZhadanNum=0;
							}else
							{
					DataBase.ConstDaoju (DataBase.ZHADAN_NUM); 
							}
							ShootBall.isZhaDan=true;
							ShowNumber ();
					
					}
				} else 
		{
			ShowBuyDaoju(3);
		}
	}
	void ZanTing()
	{
		if (DataBase.GetDaoju (DataBase.ZANTING_NUM)+ZantingNum > 0) {
						if (!Totalcontrol.isAllRunBack && !Totalcontrol.isRunFardStop) {
					
								if (DataBase.GetMusic () == 1) {
										tk2dUIAudioManager.Instance.Play (ZantingAu);
								}
								if(ZantingNum>0)
								{
									ZantingNum=0;
								}else
								{
								DataBase.ConstDaoju (DataBase.ZANTING_NUM); 
								}
								CreateBalls.isStopMove = true;
								isZanTing = true;
								// PushBall reads this flag and sets each ball's speed to 0 until
								// Update clears it after five seconds.
								Totalcontrol.isRunFardStop = true;
								ShowNumber ();
						}
				} else 
		{
			if (DataBase.GetMusic () == 1) {
				tk2dUIAudioManager.Instance.Play (Bt_PressAu);
			}
			ShowBuyDaoju(4);
		}
	}

	void ShowBuyDaoju(int id)
	{
		// After a win or game over, the buy panel is not opened.
		if (!Totalcontrol.isSucess && !Totalcontrol.isGameOver) 
		{
			PannelItem.ItemId=id;
			GameObject Show=GameObject.Find("BuyItem_pannel");
			Show.SendMessage("ShowBuyPannel");
		}
	}
	
}
