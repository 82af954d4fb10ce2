/*
 * Drives the aiming sight and the light-beam effect. Update first chooses sprites and visibility
 * from isUseDirec, isLightHit and isTouch, then casts a ray along transform.up. While light mode
 * is on and the player is pressing, the first live SpriteBall hit is marked dead and removed from
 * its chain through Totalcontrol. It ends by scaling the sight to the smoothed hit distance.
 */
using UnityEngine;
public class DirectShow : MonoBehaviour {
	public GameObject balls; 
	public tk2dSlicedSprite LightBg;  
	public tk2dSlicedSprite DirctSprite;       
	float distanceToGround;
	/// <summary>
	/// Chooses the "On" or "Off" variants of every sight and light sprite.
	/// </summary>
	public static bool isTouch=false;
	public static bool isUseDirec=false;
	public static bool isLightHit;
	/// <summary>
	/// Light mode switches off and this resets to 0 once it exceeds 10.
	/// </summary>
	public static int LightHitNum;
	string DirecState = "";            //Indicates the state of the current sight
	float timeCount = 0;               //used to display more than one sight
	void Start () {
		LightHitNum = 0;
		isLightHit = false;		
	}
	float lastDis = 0;
	void Update () {		
		if(isUseDirec){//判断是否使用了瞄准线
			if(Totalcontrol.isBegin)
				DirctSprite.gameObject.SetActive(true); 
			else DirctSprite.gameObject.SetActive(false);
			if(isLightHit){		//判断是否使用了光
				// Hides the balls object by shrinking it to 0.0001 rather than deactivating it.
				balls.transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);
				LightBg.gameObject.SetActive(true);
				if(isTouch){
					DirctSprite.spriteId = DirctSprite.GetSpriteIdByName("LIghtOn");
					LightBg.spriteId = LightBg.GetSpriteIdByName("LightOn_star");
				}else{
					LightBg.spriteId = LightBg.GetSpriteIdByName("Lightoff_star");
					DirctSprite.spriteId = DirctSprite.GetSpriteIdByName("LightOff");
				}
			}else{
				balls.transform.localScale = Vector3.one;
				LightBg.gameObject.SetActive(false);
				// Cycles frames 0, 1, 2 every 0.6 s, e.g. timeCount 0.25 gives frame 1 and sprite
				// "DirectOn1" or "DirectOff1".
				int frame = 0;
				timeCount+=Time.deltaTime;
				if(timeCount>0.6f){
					timeCount = 0;
				}else if(timeCount>0.4f){
					frame = 2;
				}else if(timeCount>0.2f){
					frame = 1;
				}else if(timeCount>0f){
					frame = 0;
				}
				if(isTouch)DirecState = "DirectOn"+frame;
				else DirecState = "DirectOff"+frame;
				DirctSprite.spriteId = DirctSprite.GetSpriteIdByName(DirecState);
			}
		}else if(isLightHit){
			balls.transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);
			LightBg.gameObject.SetActive(true);
			if(isTouch){
				LightBg.spriteId = LightBg.GetSpriteIdByName("LightOn_star");
				DirctSprite.spriteId = DirctSprite.GetSpriteIdByName("LIghtOn");
			}else{
				LightBg.spriteId = LightBg.GetSpriteIdByName("Lightoff_star");
				DirctSprite.spriteId = DirctSprite.GetSpriteIdByName("LightOff");
			}
			DirctSprite.gameObject.SetActive(true);
		}else{
			balls.transform.localScale = Vector3.one;
			LightBg.gameObject.SetActive(false);
			DirctSprite.gameObject.SetActive(false);
		}
		float EffeDis = 0;
		//Call a distance function to determine the actual distance
		RaycastHit hitInfo;
		if(Physics.Raycast(this.transform.position, this.transform.up, out hitInfo)){
			distanceToGround = hitInfo.distance;
			//if getted light bool than eareing it.
			if(isLightHit){
				if(LightHitNum > 10){
					isLightHit = false;
					LightHitNum = 0;
				}
				// A ball already marked isDie is skipped, so holding the press takes one ball per
				// frame only as new ones enter the ray.
				if(hitInfo.transform.gameObject.GetComponent<SpriteBall>() && !hitInfo.transform.gameObject.GetComponent<SpriteBall>().isDie){//判断静态
					if(Input.touchCount>0||Input.GetKey(KeyCode.Mouse0)){
						hitInfo.transform.gameObject.GetComponent<SpriteBall>().isDie = true;
						hitInfo.transform.gameObject.GetComponent<SpriteBall>().isLightHit = true;
						// LongNum 1 means path 1's chain is refreshed and rechecked, any other
						// value path 2's.
						if(hitInfo.transform.gameObject.GetComponent<SpriteBall>().LongNum==1){
							Totalcontrol.RefreshLong1(hitInfo.transform.gameObject);
							Totalcontrol.CheckConnect1();
						}else{
							Totalcontrol.RefreshLong2(hitInfo.transform.gameObject);
							Totalcontrol.CheckConnect2();
						}
						Totalcontrol.Instance.PlayAudioLightHit();
					}
				}
			}
		}
		
		
		// Changes under 0.15 keep the previous distance to stop jitter, e.g. last 4.0 and new 4.1
		// stay 4.0; a missed ray leaves distanceToGround unchanged.
		if(Mathf.Abs(lastDis - distanceToGround)<0.15f){
			EffeDis = lastDis;
		}else{
			lastDis = distanceToGround;
			EffeDis = distanceToGround;
		}
		// Light mode sets height to 0.3 times distance, at least 0.5 (distance 10 gives 3);
		// otherwise below 0.5 scale is 0.6x0.5, up to 1 it is uniform, above that 0.9x1.
		if(isLightHit){
			if(EffeDis*0.3f<0.5){
				this.transform.localScale = new Vector3(1f,0.5f,0f);
			}else this.transform.localScale = new Vector3(1f,EffeDis*0.3f,0f);
		}else{
			if(EffeDis*0.3f<0.5){
				this.transform.localScale = new Vector3(0.6f,0.5f,0f);
			}else if(EffeDis*0.3f<1){
				this.transform.localScale = new Vector3(EffeDis*0.3f,EffeDis*0.3f,0f);
			}else{
				this.transform.localScale = new Vector3(0.9f,1f,0f);
			}
		}
	}
}
