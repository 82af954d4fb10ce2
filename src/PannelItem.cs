/*
 * Runs the item purchase panel. ShowBuyPannel shows the icon and price for the static ItemId,
 * closes the shop back door, then slides the panel in. BuyItem either spends coins and closes the
 * panel or opens the coin purchase. CloseBuyPannel reverses the slide and reopens the door. The
 * static isBuyItem and the private isOver together decide when Escape may close the panel.
 */
using UnityEngine;
using System.Collections;

public class PannelItem : MonoBehaviour {
	public tk2dSlicedSprite ItemIcon;
	public tk2dTextMesh ConstMes;
	/// <summary>
	/// Indexes both ItemName and ConstNum. PropControl.ShowBuyDaoju sets it to an id from 0 to 4
	/// before sending ShowBuyPannel, so both arrays need at least five entries.
	/// </summary>
	public static int ItemId;
	public int[] ConstNum;
	public string[] ItemName;
	public static bool isBuyItem;

	/// <summary>
	/// Stays false while a slide is running, so Escape only acts once the panel has fully arrived.
	/// </summary>
	private bool isOver = false;
	// Use this for initialization
	void Start () {
		isBuyItem = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isBuyItem && isOver)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				StartCoroutine(CloseBuyPannel());
			}
		}
	}

	IEnumerator ShowBuyPannel()
	{
		isOver = false;
		isBuyItem = true;
		Totalcontrol.isStop = true;
		// Parks the panel at y = 8 before it moves. After the one-second wait for the back door,
		// it slides to (0, 0, -2) over 0.3 s.
		transform.position = new Vector3 (0, 8f, 0);
		ItemIcon.spriteId=ItemIcon.GetSpriteIdByName(ItemName[ItemId]);
		ConstMes.text = ConstNum [ItemId].ToString ();
		CloseBg ();
		yield return new WaitForSeconds (1f);
		MoveToPosition (this.gameObject, new Vector3 (0f, 0f, -2f), 0.3f, iTween.EaseType.linear);
		yield return new WaitForSeconds (0.3f);
		isOver = true;
	}

	IEnumerator CloseBuyPannel()
	{
		// Clearing this first blocks a second Escape during the 1.3 s close. Totalcontrol.isStop
		// is released only after the door has reopened.
		isOver = false;
		
		MoveToPosition (this.gameObject, new Vector3 (0, 8f, 0f), 0.3f, iTween.EaseType.linear);
		yield return new WaitForSeconds (0.3f);
		OpenBg ();
		yield return new WaitForSeconds (1f);
		Totalcontrol.isStop = false;
		isOver = true;
		isBuyItem = false;

	}

	void BuyItem()
	{
		// The purchase goes ahead when the price equals the coin total. For example, a price of 50
		// with 50 coins buys the item.
		if (ConstNum [ItemId] <= DataBase.GetCoin ()) 
		{
			DataBase.ConstCoin(ConstNum [ItemId]);
			DataBase.SetDaoju(ItemId,3);
			// ShowNumber is sent by name to the object "Anchor (LowerCenter)" so the prop counters
			// there redraw with the new amount.
			GameObject BottomCon=GameObject.Find("Anchor (LowerCenter)");
			BottomCon.SendMessage("ShowNumber");
			
			StartCoroutine(CloseBuyPannel());
		} else 
		{
			BuyCoin();
		}
	}

	void MoveToPosition(GameObject me, Vector3 target,float MoveTime, iTween.EaseType easeType)
	{
		Vector3 startPos = me.transform.position;
		Vector3[] path = new Vector3[3];
		path[0] = startPos;
		// The middle point of the path is the midpoint of start and target, so the three-point
		// path is a straight line.
		path[1] = (startPos + target) / 2;
		path[2] = target;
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

	//调用多宝SDK的购币按钮
	void BuyCoin()
	{
		AndroidSdk.showDodingPay(this.gameObject.name);
	}

	//多宝SDK的购币回调
	void GetCoin(string CoinNum)
	{
		// int.Parse throws on a string that is not a plain integer, so coins are added only when
		// the callback passes digits.
		DataBase.AddCoin (int.Parse (CoinNum));
		LeveData.ld.ShowTotalCoin ();
	
	}
	
}
