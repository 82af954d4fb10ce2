/*
 * Runs the item shop between levels and the door pair that covers the screen. ShowShop slides
 * ShopPanel in and records the level. BuyDaoju spends coin to set one free use in PropControl's
 * counters. StartGame closes the doors, waits a second, swaps the menu assets for the game through
 * DesAsset and MainMenu's AddAssest, then reopens the doors. Every movement goes through
 * MoveToPosition and iTween, and it returns to the positions that Start records.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shop shown before each level, and the back door that closes over the play screen while panels
/// change; the doors are children of this object, which stays put while ShopPanel slides.
/// </summary>
public class Shop : MonoBehaviour {

	/// <summary>
	/// These are static, so the values are shared by every Shop. ShowShopCoutinue reads LevelId to
	/// pick the next level.
	/// </summary>
	public static bool isShop = false;
	public static int LevelId = 1;

	public GameObject ShopPanel;
	public GameObject DoorLeft;
	public GameObject DoorRight;
	public GameObject DoorLeftEnd;
	public GameObject DoorRightEnd;
	//道具价格，ID同PropControl
	public int[] Price;

	private Vector3 PanelStart;
	private Vector3 LeftStart;
	private Vector3 RightStart;
	private bool isStart = false;

	// Use this for initialization
	void Start () {
		// OpenBackDoor and StartGame return the doors and panel to these positions, so Start must
		// run before either of them.
		PanelStart = ShopPanel.transform.position;
		LeftStart = DoorLeft.transform.position;
		RightStart = DoorRight.transform.position;
	}

	//显示商店
	void ShowShop(int levelId)
	{
		isShop = true;
		LevelId = levelId;
		MoveToPosition (ShopPanel, new Vector3 (0, 0, -2), 0.5f);
	}

	//过关后显示下一关的商店
	void ShowShopCoutinue()
	{
		OpenBackDoor ();
		// Resources.Load gives null when no next level exists. For example, at LevelId 3 a missing
		// "Level/level_4" shows no shop and only sets isLevelMen.
		if (Resources.Load ("Level/level_" + (LevelId + 1)) != null) {
			ShowShop (LevelId + 1);
		} else {
			MainBgControl.isLevelMen = true;
		}
	}

	//购买道具，本关免费使用一次
	void BuyDaoju(int id)
	{
		// A purchase needs a free count of 0 and enough coin, so each item can be bought at most
		// once until the count is reset.
		if (FreeNum (id) == 0 && DataBase.GetCoin () >= Price [id]) {
			DataBase.ConstCoin (Price [id]);
			FreeNum (id) = 1;
			LeveData.ld.ShowTotalCoin ();
		}
	}

	/// <summary>
	/// The ref return lets FreeNum(id) = 1 write straight to PropControl's static field. Any id
	/// other than 0 to 3, negatives included, maps to ZantingNum.
	/// </summary>
	static ref int FreeNum(int id)
	{
		switch (id) {
		case 0: return ref PropControl.CandanNum;
		case 1: return ref PropControl.DaoliuNum;
		case 2: return ref PropControl.JiguanNum;
		case 3: return ref PropControl.ZhadanNum;
		default: return ref PropControl.ZantingNum;
		}
	}

	//开始游戏
	IEnumerator StartGame()
	{
		// isStart blocks a second start while the first waits its one second.
		if (!isStart) {
			isStart = true;
			CloseShopBackDoor ();
			yield return new WaitForSeconds (1f);
			MoveToPosition (ShopPanel, PanelStart, 0.3f);
			DesAsset.LevelMenu.SetActive (false);
			DesAsset.DestroyAss ();
			GameObject UIGame = GameObject.Find ("MainMenu");
			UIGame.SendMessage ("AddAssest");
			MainBgControl.isLevelMen = false;
			isShop = false;
			OpenBackDoor ();
			isStart = false;
		}
	}

	void CloseShopBackDoor()
	{
		MoveToPosition (DoorLeft, DoorLeftEnd.transform.position, 0.5f);
		MoveToPosition (DoorRight, DoorRightEnd.transform.position, 0.5f);
	}

	void OpenBackDoor()
	{
		MoveToPosition (DoorLeft, LeftStart, 0.5f);
		MoveToPosition (DoorRight, RightStart, 0.5f);
	}

	void MoveToPosition(GameObject me, Vector3 target, float MoveTime)
	{
		Vector3[] path = new Vector3[3];
		path[0] = me.transform.position;
		// The middle point is the midpoint, so the path is one straight line. For example, a move
		// from (0, 0, 0) to (4, 0, 0) goes through (2, 0, 0).
		path[1] = (me.transform.position + target) / 2;
		path[2] = target;
		iTween.MoveTo(me, iTween.Hash("Time", MoveTime, "EaseType", iTween.EaseType.linear, "path", path));
	}
}
