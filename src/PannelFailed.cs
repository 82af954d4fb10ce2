/*
 * Shows the failure panel and its two buttons, kept as a single instance across scene loads: Awake
 * destroys any later copy. ShowFailed moves the panel on screen, closes the shop back door, waits
 * a second and fades the buttons in. ReStart and Quit fade the buttons out and reset game state,
 * open the door, then move the panel off screen to x 12.
 */
using UnityEngine;
using System.Collections;

public class PannelFailed : MonoBehaviour {
	public static GameObject FailedPanne = null;
	void Awake(){
		if(FailedPanne == null){
			FailedPanne = this.gameObject;
			DontDestroyOnLoad(this.gameObject);
		}else{
			Destroy(this.gameObject);
		}
	}
	void Start () {
	}
	
	bool isShow = false;
	bool isClear = false;
	float ColorA = 0;
	public tk2dSlicedSprite Bt1;
	public tk2dSlicedSprite Bt2;
	public GameObject Btn1;
	public GameObject Btn2;
	// Update is called once per frame
	void Update () {
		if(isShow){
			// Alpha rises 3 per second, so the fade-in takes about 0.33 s; the colliders are
			// enabled only at full alpha.
			ColorA+=Time.deltaTime * 3;
			if(ColorA>1f){
				Btn1.collider.enabled = true;
				Btn2.collider.enabled = true;
				ColorA = 1f;
				isShow=false;
			}
		}
		if(isClear){
			// Alpha is clamped to 0 only on the frame after it goes below 0.
			if(ColorA<0){
				ColorA=0;
				isClear=false;
			}
			ColorA-=Time.deltaTime * 3;
		}
		Bt1.color = new Color(1f,1f,1f,ColorA);
		Bt2.color = new Color(1f,1f,1f,ColorA);
	}
	private IEnumerator ShowFailed(){
		MainBgControl.GameNum++;
		transform.position = new Vector3(0,0,-2);
		CloseBg();  
		yield return new WaitForSeconds(1);
		isShow = true;
		ColorA = 0;
		// Every third failure shown calls showTableScreen; the banner closes on every failure.
		if(MainBgControl.GameNum%3==0){
			AndroidSdk.showTableScreen ();
		}
		AndroidSdk.closeBanner ();
	}
	private IEnumerator ReStart(){
		DesAsset.DestroyAss();
		GameObject UIGame = GameObject.Find ("MainMenu");
		UIGame.SendMessage ("AddAssest");
		DirectShow.isUseDirec = false;
		// Resets every prop count to 0 before the level restarts.
		PropControl.CandanNum = 0;
		PropControl.DaoliuNum = 0;
		PropControl.JiguanNum = 0;
		PropControl.ZantingNum = 0;
		PropControl.ZhadanNum = 0;
		ClearFailed();
		yield return new WaitForSeconds(0.4f);
		OpenBg();
		yield return new WaitForSeconds(1);
		transform.position = new Vector3(12, 0, 0);
	}
	private IEnumerator Quit(){
		MainBgControl.LevelNum++;
		DesAsset.ShowLevel();
		ClearFailed();
		yield return new WaitForSeconds(0.4f); 
		OpenBg();  
		yield return new WaitForSeconds(1); 
		transform.position = new Vector3(12, 0, 0); 
		MainBgControl.ShowDodingPackage();
		MainBgControl.isLevelMen = true;
		MainBgControl.isColse = false;
	}
	/// <summary>
	/// Colliders are disabled first so neither button can be pressed while fading out.
	/// </summary>
	void ClearFailed(){	
		Btn1.collider.enabled = false;
		Btn2.collider.enabled = false;
		ColorA = 1f;
		isClear = true; 
	}
	void OpenBg(){
		GameObject ShopOb = GameObject.Find ("Shop");
		ShopOb.SendMessage ("OpenBackDoor");
	}
	void CloseBg(){
		GameObject ShopOb = GameObject.Find ("Shop");
		ShopOb.SendMessage ("CloseShopBackDoor");
	}
}
