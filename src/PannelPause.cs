/*
 * Drives the pause menu. ShowPausePannel closes the shop back door, sets Totalcontrol.isStop, and
 * slides the Resume, Restart and Quit buttons to their End markers. Resume, ReStart and Quit each
 * slide the buttons back to their Start markers and reopen the door. Resume ends the pause.
 * ReStart resets the props and asks MainMenu to rebuild its assets. Quit marks the game over and
 * hands control back to the level menu. The private isClose flag keeps these coroutines from
 * overlapping.
 */
using UnityEngine;
using System.Collections;

public class PannelPause : MonoBehaviour {
	public GameObject BtnResume;
	public GameObject BtnRestart;
	public GameObject BtnQuit;
	
	public GameObject ResumeEnd;
	public GameObject ResumeStart;
	public GameObject RestartEnd;
	public GameObject RestartStart;
	public GameObject QuitEnd;
	public GameObject QuitStart;
	
	/// <summary>
	/// Re-entry guard. Each coroutine sets it on entry and clears it at its end, so button presses
	/// during the roughly 1.4 s of a transition are ignored.
	/// </summary>
	private bool isClose=false;


	// Use this for initialization
	void Start () {
		isClose = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ShowPausePannel()
	{
		if (!isClose) {
						// The counter is incremented before the check below. The 3rd, 6th and 9th
						// pauses call AndroidSdk.showTableScreen.
						MainBgControl.PauseNum++;
						isClose = true;
						CloseBg ();
						Totalcontrol.isStop = true;
						yield return new WaitForSeconds (1f);
						MoveToPosition (BtnResume, ResumeEnd, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnRestart, RestartEnd, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnQuit, QuitEnd, 0.4f, iTween.EaseType.linear);
						yield return new WaitForSeconds (0.4f);
						if (MainBgControl.PauseNum % 3 == 0) {
								AndroidSdk.showTableScreen ();
						}
						// Set only after the buttons have finished sliding in.
						Totalcontrol.isPausePannel = true;
				
						isClose = false;
				}
	}

	IEnumerator Resume()
	{
		if (!isClose) {
						isClose = true;
						MoveToPosition (BtnResume, ResumeStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnRestart, RestartStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnQuit, QuitStart, 0.4f, iTween.EaseType.linear);
						yield return new WaitForSeconds (0.4f);
						OpenBg ();
						yield return new WaitForSeconds (1f);
						// Play resumes only after the buttons have left and the door has reopened,
						// 1.4 s after the press.
						Totalcontrol.isStop = false;
						Totalcontrol.isPausePannel = false;
						isClose = false;
				}
	}

	IEnumerator ReStart()
	{
		if (!isClose) {
						isClose = true;
						DesAsset.DestroyAss ();
						DirectShow.isUseDirec = false;
		
						// The five session prop bonuses are zeroed so the new run starts without
						// them. PannelSucessful.ButtonRestart does the same.
						PropControl.CandanNum = 0;
						PropControl.DaoliuNum = 0;
						PropControl.JiguanNum = 0;
						PropControl.ZantingNum = 0;
						PropControl.ZhadanNum = 0;
		
						GameObject UIGame = GameObject.Find ("MainMenu");
						UIGame.SendMessage ("AddAssest");
						// Unlike Resume, this releases the stop at once, before the buttons slide
						// away.
						Totalcontrol.isStop = false;

						MoveToPosition (BtnResume, ResumeStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnRestart, RestartStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnQuit, QuitStart, 0.4f, iTween.EaseType.linear);
						yield return new WaitForSeconds (0.4f);
						OpenBg ();
						yield return new WaitForSeconds (1f);
						isClose = false;
				}
	}

	//按钮处理退出游戏，这里没有切换场景，只是销毁资源，更新界面显示
	IEnumerator Quit()
	{
				if (!isClose) {
						// Set before anything else, so PushBall switches every ball to speed 4
						// while the menu closes.
						Totalcontrol.isGameOver = true;

						isClose = true;
						// The level counter is incremented before DesAsset.ShowLevel is called.
						MainBgControl.LevelNum++;
						DesAsset.ShowLevel ();
						MoveToPosition (BtnResume, ResumeStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnRestart, RestartStart, 0.4f, iTween.EaseType.linear);
						MoveToPosition (BtnQuit, QuitStart, 0.4f, iTween.EaseType.linear);
						yield return new WaitForSeconds (0.4f);
						OpenBg ();
						yield return new WaitForSeconds (1f);

						//弹出多包
						MainBgControl.ShowDodingPackage ();

						isClose = false;
						// The level menu flags are set only after the 1.4 s close has finished.
						MainBgControl.isLevelMen = true;
						MainBgControl.isColse = false;

						//关掉多宝banner广告
						AndroidSdk.closeBanner ();
				}
	}

	void OpenBg()
	{
		GameObject go=GameObject.Find("Shop");
		go.SendMessage("OpenBackDoor");                   
	}
	void CloseBg()
	{
		GameObject go=GameObject.Find("Shop");
		go.SendMessage("CloseShopBackDoor");  
	}

	void MoveToPosition(GameObject me, GameObject target,float MoveTime, iTween.EaseType easeType)
	{
		Vector3 startPos = me.transform.position;
		// The target marker's position is read when the call is made, so moving a marker later
		// does not change a tween that is already running.
		Vector3 end = target.transform.position;
		Vector3[] path = new Vector3[3];
		path[0] = startPos;
		path[1] = (startPos + end) / 2;
		path[2] = end;
		Hashtable parm = new Hashtable(); 
		parm.Add("Time",MoveTime);
		parm.Add("LoopType",iTween.LoopType.none);
		parm.Add("EaseType",easeType);
		parm.Add("oncomplete","AnimationEnd");
		parm.Add("OnCompleteTarget",this.gameObject);
		parm.Add("OnCompleteParams",me);
		
		parm.Add("path",path);
		
		iTween.MoveTo(me, parm);
	}
}
