/*
 * Shows the level-complete panel. ShowSucessful saves the best score, a star rating and the next
 * unlocked level, then slides the title and three buttons in. Home, Restart and Continue each
 * slide them back out. Home returns to the level menu, Restart rebuilds the same level, and
 * Continue asks the Shop object to show its continue view. The static SucessfulPannel keeps one
 * instance alive across scene loads.
 */
using UnityEngine;
using System.Collections;
public class PannelSucessful : MonoBehaviour {

	public GameObject Title;
	public GameObject Title_End;
	public GameObject Title_Start;

	public GameObject BtnContinue;
	public GameObject Coutinue_End;
	public GameObject Coutinue_Start;

	public GameObject BtnRestart;
	public GameObject Restart_End;
	public GameObject Restart_Start;

	public GameObject BtnHome;
	public GameObject Home_End;
	public GameObject Home_Start;
	public static GameObject SucessfulPannel;
	
	public tk2dTextMesh TotalScoreMesh;
	public tk2dTextMesh BestScoreMesh;
	
	void  Awake ()
	{
		// The first instance registers itself and survives scene loads. Any later copy destroys
		// itself, so only one panel receives these messages.
		if(SucessfulPannel==null)
		{
			SucessfulPannel=this.gameObject;
			DontDestroyOnLoad(this.gameObject);
		}else
		{
			Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () 
	{
		
	}

	void Update()
	{
	}

	IEnumerator ShowSucessful()
	{
		// The counter is incremented before the check below, so every third completed game shows
		// AndroidSdk.showTableScreen.
		MainBgControl.GameNum++;
		DataBase.SetBestScore (Totalcontrol.GameScore);
		TotalScoreMesh.text = Totalcontrol.GameScore + "";
		BestScoreMesh.text = DataBase.GetBestScore().ToString();
		
		int starts = 0;
		// Three stars take 150 points and two stars 100 points per five balls; the division is
		// integer, e.g. 23 balls gives 23/5 = 4, times 150 = 600 points.
		if (Totalcontrol.GameScore >= Totalcontrol.IniternalBallNum/5 * 150) 
		{
			starts = 3;
		} else if (Totalcontrol.GameScore >=Totalcontrol.IniternalBallNum/5 * 100) 
		{
			starts = 2;
		} else 
		{
			// Every other score gets one star, so a completed level always saves at least one.
			// With 23 balls, a score of 450 misses the 600 needed for three stars but reaches 4 ×
			// 100 = 400, so it earns two. With fewer than 5 balls, both thresholds are 0 and any
			// score of 0 or more earns three.
			starts=1;
		}
		DataBase.SetStartNum (Shop.LevelId, starts);
		// Passes the level after the one just played, Shop.LevelId + 1.
		DataBase.SetMaxLevel (Shop.LevelId + 1);
		CloseBg ();
		 yield return new WaitForSeconds (1f);
		MoveToPosition (BtnHome, Home_End, 0.15f, iTween.EaseType.linear);
		MoveToPosition (BtnRestart, Restart_End, 0.15f, iTween.EaseType.linear);
		MoveToPosition (BtnContinue, Coutinue_End, 0.15f, iTween.EaseType.linear);
		MoveToPosition (Title, Title_End, 0.2f, iTween.EaseType.linear);

		 // The buttons take 0.15 s and the title 0.2 s, so this wait covers the longest slide.
		 yield return new WaitForSeconds (0.2f);
		if (MainBgControl.GameNum % 3 == 0) 
		{
			AndroidSdk.showTableScreen ();
		}

		AndroidSdk.closeBanner();
	}

	//按钮处理 返回主页的
	IEnumerator ButtonHome()
	{
		MainBgControl.LevelNum++;
		DesAsset.ShowLevel ();
		StartCoroutine (CloseSucessful ());
		// CloseSucessful reopens the door after 0.18 s. The 1.1 s wait leaves time for that before
		// the level menu flags change.
		yield return new WaitForSeconds (1.1f);

		MainBgControl.ShowDodingPackage ();

		MainBgControl.isLevelMen = true;
		MainBgControl.isColse = false;

	}
	//按钮处理 再完一次的
	void ButtonRestart()
	{

		// Like PannelPause.ReStart, but Totalcontrol.isStop is left as it is.
		DesAsset.DestroyAss ();

		GameObject UIGame = GameObject.Find ("MainMenu");
		UIGame.SendMessage ("AddAssest");
		DirectShow.isUseDirec = false;

		PropControl.CandanNum = 0;
		PropControl.DaoliuNum = 0;
		PropControl.JiguanNum = 0;
		PropControl.ZantingNum = 0;
		PropControl.ZhadanNum = 0;
		StartCoroutine (CloseSucessful ());

	}
	//按钮处理，继续一关的
	void ButtonCoutinue()
	{
		// Keeps the current assets and only calls DesAsset.ShowLevel. NextGame then messages the
		// Shop object with ShowShopCoutinue instead of reopening the back door.
		DesAsset.ShowLevel ();

		PropControl.CandanNum = 0;
		PropControl.DaoliuNum = 0;
		PropControl.JiguanNum = 0;
		PropControl.ZantingNum = 0;
		PropControl.ZhadanNum = 0;


		StartCoroutine (NextGame ());
	}

	IEnumerator CloseSucessful()
	{
		MoveToPosition (BtnHome, Home_Start, 0.15f, iTween.EaseType.linear);
		MoveToPosition (BtnRestart, Restart_Start, 0.15f, iTween.EaseType.linear);
		MoveToPosition (BtnContinue, Coutinue_Start, 0.15f, iTween.EaseType.linear);
		MoveToPosition (Title, Title_Start, 0.2f, iTween.EaseType.linear);
		
		// This waits 0.18 s, slightly less than the title's 0.2 s slide, before the door is
		// reopened.
		yield return new WaitForSeconds (0.18f);
		OpenBg ();
	}
	
	IEnumerator NextGame()
	{
		MoveToPosition (BtnHome, Home_Start, 0.15f, iTween.EaseType.linear);
		MoveToPosition (BtnRestart, Restart_Start, 0.15f, iTween.EaseType.linear);
	
		MoveToPosition (BtnContinue, Coutinue_Start, 0.15f, iTween.EaseType.linear);
		MoveToPosition (Title,Title_Start, 0.2f, iTween.EaseType.linear);
		yield return new WaitForSeconds (0.22f);
		
		GameObject go=GameObject.Find("Shop");
		go.SendMessage("ShowShopCoutinue");
		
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
