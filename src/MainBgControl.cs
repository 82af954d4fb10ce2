/*
 * Drives the main menu: the intro slide-in, the door-closing return from the level screen, the
 * door-opening move to it, and the spawning of the panels the menu uses. The static flags
 * isMainMen, isLevelMen and isColse record which screen is showing and gate the Escape key. Being
 * static, they and LevelNum outlive a scene reload. Every animation goes through MoveToPosition,
 * which hands iTween a three-point path. GetPackageResult turns a comma list into item stock and
 * coins.
 */
using UnityEngine;
using System.Collections;

public class MainBgControl : MonoBehaviour {

	public GameObject yanwu;
	public GameObject Light2;
	public GameObject MainMenu;
	public GameObject LeftBg;
	public GameObject RightBg;
	public GameObject LeftEnd;
	public GameObject LeftStart;
	public GameObject RightEnd;
	public GameObject RightStart;

	public GameObject BtnMusic;
	public GameObject MainTitle;
	public GameObject BtnGo;
	public GameObject BtnGoogle;

	public GameObject MusicEnd;
	public GameObject MusicStart;
	public GameObject TitleEnd;
	public GameObject TitleStart;
	public GameObject GoEnd;
	public GameObject GoStart;
	public GameObject GoogleEnd;
	public GameObject GoogleStart;

	public static GameObject Instance;

	public AudioClip AudioClipOpenDoor;
	public AudioClip AudioClipCloseDoor;

	public GameObject AssestGame;
	
	public GameObject RoadLine;
	public GameObject BuyItem;
	public GameObject FailedPannel;
	public GameObject SuccessPannel;
	public GameObject PausePannel;
	public GameObject LevelBg;
	public GameObject ShopPannel;

	/// <summary>
	/// Static, so the FirstCome intro plays only on the first Start of a run, and later loads park
	/// the menu aside instead.
	/// </summary>
	public static bool isFirst = true;
	public static bool isMainMen = true;
	/// <summary>
	/// Set while CloseMainDoor runs, so a second Escape cannot start it again.
	/// </summary>
	public static bool isColse = false;

	/// <summary>
	/// Counts entries to the level screen and is read by ShowDodingPackage.
	/// </summary>
	public static int LevelNum = 0;
	public static int GameNum = 0;
	public static int PauseNum = 0;
	public static GameObject MyselfObj;
	public static bool isLevelMen;
	public static bool isShopMen;

	void Awake(){
	
	}
	// Use this for initialization
	void Start () {

		//广告
		AndroidSdk.ShowAll();

		if(isFirst)
		{
			MainMenu.transform.localPosition = new Vector3(0,0,-5);
			StartCoroutine(FirstCome());
			isFirst=false;
		}
		else{
			// Parks the menu 12 units to the right when the intro is skipped.
			MainMenu.transform.localPosition = new Vector3(12,0,0);
		}
		StartCoroutine(inst());
		MyselfObj = this.gameObject;
	}


	IEnumerator inst()
	{
		// Waits 1.4 s, so the panels are built after the intro has begun.
		yield return new WaitForSeconds(1.4f);
		GameObject go1 = (GameObject)Instantiate(LevelBg,Vector3.zero,transform.rotation);
		GameObject go2 = (GameObject)Instantiate(ShopPannel,new Vector3(12,0,-2),transform.rotation);

		go1.name = "Level";
		go2.name = "Shop";

		DesAsset.LevelMenu = go1.gameObject;

			yield return new WaitForSeconds(0.01f);

		// Game assets and the road sit far from the origin at x 100, apart from the panels at x 0
		// and 12.
		GameObject go3 = (GameObject)Instantiate(AssestGame,new Vector3(100,0,0),transform.rotation);
		go3.name = "GameAssest";

		GameObject go4 = (GameObject)Instantiate(RoadLine,new Vector3(100,-10,10),transform.rotation);
		go4.name = "Road";

		GameObject go5 = (GameObject)Instantiate(BuyItem,new Vector3(0,8,-2),transform.rotation);
		go5.name = "BuyItem_pannel";

		GameObject go6 = (GameObject)Instantiate(FailedPannel,new Vector3(0,0,-2),transform.rotation);
		go6.name = "Failed_pannel";

		GameObject go7 = (GameObject)Instantiate(SuccessPannel,new Vector3(0,0,-2),transform.rotation);
		go7.name = "Sucesfull_pannel";

		GameObject go8 = (GameObject)Instantiate(PausePannel,new Vector3(0,0,-2),transform.rotation);
		go8.name = "Pause_pannel";

	}	

	// Update is called once per frame
	void Update () {
		// Escape shows the exit ad on the main menu, or closes the doors back to it from the level
		// screen. On any other screen it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isMainMen)
			{
				AndroidSdk.showExitAD();
			}
			else if(isLevelMen)
			{
				StartCoroutine(CloseMainDoor());
			}
		}

		// Q feeds a fixed list to GetPackageResult: five of each item and 203 coins.
		if(Input.GetKeyDown(KeyCode.Q))
		{
			GetPackageResult("5,5,5,5,5,203");
		}
	}

	IEnumerator FirstCome()
	{
		yield return new WaitForSeconds(0.02f);
		//主界面
		MoveToPosition(MainMenu,Vector3.zero,0.5f,iTween.EaseType.easeInCubic);

		yield return new WaitForSeconds(0.4f);
		//小文字

			MoveToPosition(MainTitle,TitleEnd.transform.position,0.5f,iTween.EaseType.linear);
			MoveToPosition(BtnGo,GoEnd.transform.position,0.8f,iTween.EaseType.linear);
			MoveToPosition(BtnMusic,MusicEnd.transform.position,0.6f,iTween.EaseType.linear);
		MoveToPosition(BtnGoogle,GoogleEnd.transform.position,0.9f,iTween.EaseType.linear);
	}

	IEnumerator CloseMainDoor()
	{
		if(!isColse)
		{
			isLevelMen = false;
			isColse = true;
		MainMenu.transform.localPosition = Vector3.zero;

		// Doors are reset to their open spots before sliding shut, so each close starts from the
		// same place.
		LeftBg.transform.position = LeftStart.transform.position;
		RightBg.transform.position = RightStart.transform.position;
		
			audio.PlayOneShot(AudioClipCloseDoor, 1.0f);

		MoveToPosition(LeftBg,LeftEnd.transform.position,1,iTween.EaseType.easeInQuint);
		MoveToPosition(RightBg,RightEnd.transform.position,1,iTween.EaseType.easeInQuint);

		yield return new WaitForSeconds(0.1f);
			MoveToPosition(MainTitle,TitleEnd.transform.position,0.9f,iTween.EaseType.linear);
		yield return new WaitForSeconds(0.3f);
			MoveToPosition(BtnGo,GoEnd.transform.position,0.6f,iTween.EaseType.linear);
			MoveToPosition(BtnMusic,MusicEnd.transform.position,0.9f,iTween.EaseType.linear);
		MoveToPosition(BtnGoogle,GoogleEnd.transform.position,0.9f,iTween.EaseType.linear);

		yield return new WaitForSeconds(0.58f);
		Instantiate(yanwu,Vector3.zero,transform.rotation);
		// Turns Go's collider back on after GotoLevel disabled it, and only then marks the main
		// menu active again.
		BtnGo.collider.enabled =true;
		isColse=false;

		isMainMen = true;
		}
	}



	IEnumerator GotoLevel()
	{
		isMainMen = false;
		// Incremented before ShowDodingPackage runs, so the first entry gives 1 and the package is
		// offered on the 3rd, 6th and 9th entries.
		LevelNum++;
		BtnGo.collider.enabled = false;
		yield return new WaitForSeconds(0.9f);
		audio.PlayOneShot(AudioClipOpenDoor, 1.0f);
		//主界面移动
		MoveToPosition(LeftBg,LeftStart.transform.position,1,iTween.EaseType.easeInQuint);
		MoveToPosition(RightBg,RightStart.transform.position,1,iTween.EaseType.easeInQuint);
		yield return new WaitForSeconds(0.09f);
		
		Instantiate(yanwu,Vector3.zero,transform.rotation);

		yield return new WaitForSeconds(0.3f);
		//小文字
		
		MoveToPosition(BtnMusic,MusicStart.transform.position,0.5f,iTween.EaseType.linear);
		MoveToPosition(BtnGoogle,GoogleStart.transform.position,0.5f,iTween.EaseType.linear);
		
		yield return new WaitForSeconds(0.1f);
		MoveToPosition(MainTitle,TitleStart.transform.position,0.7f,iTween.EaseType.linear);
		MoveToPosition(BtnGo,GoStart.transform.position,0.7f,iTween.EaseType.linear);
		
		Instantiate(Light2,Vector3.zero,transform.rotation);
		yield return new WaitForSeconds(0.5f);

		//每进三次关卡 显示广告
		ShowDodingPackage();
		// Set last, so Escape closes the doors only after the whole opening sequence.
		isLevelMen = true;
	}

	public static void ShowDodingPackage()
	{
		if(LevelNum %3 == 0)
		{
		AndroidSdk.showDodingPackage(MyselfObj.name);
		}
	}

	void GetPackageResult(string tools)
	{
		// Expects at least six comma-separated integers. The first five are stock to add for item
		// ids 0 to 4, and the sixth is coins. For example, "5,5,5,5,5,203" adds five of each item
		// and 203 coins.
		string[] mes = tools.Split(',');

		for(int i = 0 ; i <5 ;i++)
		{
			DataBase.SetDaoju(i,int.Parse(mes[i]));
		}
		DataBase.AddCoin(int.Parse(mes[5]));
		LeveData.ld.ShowTotalCoin();
	}

	void MoveToPosition(GameObject me ,Vector3 target,float MoveTime , iTween.EaseType easeType)
	{
		Vector3 startPosition = me.transform.position;
		// The middle point lies halfway, so the path is a straight line from start to target.
		Vector3 [] path = new Vector3 [3];
		path[0] = startPosition;
		path[1] = (startPosition + target)/2;
		path[2] = target;
		Hashtable parm = new Hashtable();
		parm.Add("Time",MoveTime);
		parm.Add("LoopType",iTween.LoopType.none);
		parm.Add("EaseType",easeType);
		parm.Add("OnCompleteTarget",gameObject);
		parm.Add("OnCompleteParams",me);
		parm.Add("path",path);   //其实还可以把原始路径改成曲线
		iTween.MoveTo(me,parm);
	}

	//音乐开关
	void ChangeMusic()
	{
		// Flips the stored flag between 1 and 0.
		DataBase.SetMusic(1 - DataBase.GetMusic());
	}
	void openReview()
	{
		AndroidSdk.openReview(gameObject.name);
	}	
	void openBack()
	{
		AndroidSdk.openBack(gameObject.name);
	}	
	void openShareGame()
	{
		AndroidSdk.openShareGame(gameObject.name);
	}

}
