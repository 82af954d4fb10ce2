/*
 * Runs a three-slot launcher queue: it aims the cannon at the point where the pointer ray hits an
 * object named "Touch", fires the front ball on release, and moves the other balls forward with
 * tweens. Each queued ball is a prefab from AllBall, picked through a random entry of
 * Totalcontrol.RandomObj_id, parented under this transform, with its collider off until fired.
 * Shoot moves slots 2 and 3 forward and empties slot 3. After 0.3 s MoveOnCompleted sets isShoot,
 * so the next Update refills slot 3. While isShooting is true, aiming and firing are blocked.
 */
using UnityEngine;
using System.Collections;

public class ShootBall : MonoBehaviour {
	
	public GameObject pao; //大炮
	public GameObject LightBg;
	public GameObject First_Obj; //第一个小球的指向
	public GameObject Second_Obj; //第二个小球的指向
	public GameObject Third_Obj;
	public GameObject CamerObj; //相机
	
	public GameObject[] AllBall; //所有的小球
	public GameObject[] DaojuM;
	public GameObject ShootObj; //发炮指示物
	private Vector3 world; //鼠标点击的位置	
	public static float Shootspeed = 0;
	public static bool isShoot = false; //是否射击过
	public bool isShooting = false; //当前是否号炮还在运动
	private GameObject gameball1; //玩家即将发射的小球
	private GameObject gameball2; //玩家即将进行下一步发射的小球
	private GameObject gameball3; //玩家随机抓取盘面上小球出现的位置
	/// <summary>
	/// Update sets this to 2 on every frame.
	/// </summary>
	public static float RotaSpeed; //炮筒转动的速度
	//========射击前的动画的参数=======
	public static bool isCaiDan = false;
	public static bool isZhaDan = false;
	private Vector3 second;
	
	ItweenPlugin Ip =new ItweenPlugin();

	public GameObject GuangliPos;
	public GameObject Guangli;
	public static bool isCheckColor = false;
	
	
	/// <summary>
	/// isShooting stays true until CreateBall runs 0.5 s later, so input is ignored until the queue
	/// exists.
	/// </summary>
	void Start(){
		isCheckColor = false;
		isShooting = true;
		second = new Vector3(0.2f,0.2f,0.2f);
		isCaiDan = false;
		Invoke("CreateBall",0.5f);

	}
	
	/// <summary>
	/// Slot 2 is created first and slot 3 last, because CreateNewBall3 snaps slots 1 and 2 back to
	/// their anchors. CreateNewBall1 and CreateNewBall2 index RandomObj_id without a check, so it
	/// must hold at least one id here.
	/// </summary>
	void CreateBall(){
		CreateNewBall2();
		CreateNewBall1();
		CreateNewBall3();
		isShoot = false;
		isShooting = false;
	}
	
	
	
	void Update () {
		// The target's y is replaced by -10 before the cannon turns to face it.
		pao.transform.LookAt(new Vector3(ShootObj.transform.position.x,-10f,ShootObj.transform.position.z));
		
		LightBg.transform.eulerAngles = new Vector3(pao.transform.eulerAngles.x, pao.transform.eulerAngles.y, pao.transform.eulerAngles.z);
		
		// The light background and this transform copy the cannon's rotation, so the balls
		// parented here turn with it.
		transform.eulerAngles = new Vector3(pao.transform.eulerAngles.x, pao.transform.eulerAngles.y, pao.transform.eulerAngles.z);
		RotaSpeed = 2f;
		
		// MoveOnCompleted raises isShoot after a shot, and it is consumed here to fill the empty
		// third slot.
		if(isShoot){
			isShoot = false;
			CreateNewBall3();
		}
		// A nil third slot is refilled every frame; CreateNewBall3 does nothing while RandomObj_id
		// is empty.
		if(gameball3 == null){
			CreateNewBall3();
			isShoot = false;
		}
		if(!isShooting){
			if(!Totalcontrol.isStop){
				if(!Totalcontrol.isGameOver&&!Totalcontrol.isSucess){
					//让炮口指向鼠标的点击位置
					Ray ray  = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;

					// The ray only counts hits within 15 units, and only on an object named
					// "Touch".
					if (Physics.Raycast(ray,out hit,15)&&hit.transform.gameObject.name =="Touch"){

						if(Input.GetKey(KeyCode.Mouse0)){
							ShootObj.transform.position = hit.point;
							DirectShow.isTouch = true;

						}
						if(Input.touchCount >0)
						{
							// On touch, every phase except Began moves the indicator, so a tap
							// does not jump the aim before the finger moves.
							if(Input.GetTouch(0).phase != TouchPhase.Began)
							{
								ShootObj.transform.position = hit.point;
								DirectShow.isTouch = true;
							}
						}
						//========点击了某个区域发射==============
						if(Input.GetKeyUp(KeyCode.Mouse0) || (Input.touchCount >0 && Input.GetTouch(0).phase == TouchPhase.Ended )){
							DirectShow.isTouch = false;

							if(!DirectShow.isLightHit && !isShoot ){
								Shoot();
								// When Shoot has run, MoveOnCompleted clears this 0.3 s later.
								isShooting = true;
							}
						}
					}
					
					if(!Totalcontrol.isStop){
						// Caidan wins if both flags are set: slot 1 becomes DaojuM[0], otherwise
						// DaojuM[1] for zhadan, and only the flag that was used is cleared.
						if(isCaiDan){
							Change_Caidan(0);
							isCaiDan = false;
						}
						else if (isZhaDan){
							Change_Caidan(1);
							isZhaDan = false;
						}
					}
				}
			}
		}
		
		// Any queued ball whose ColorId is no longer in RandomObj_id is rebuilt from the current
		// ids. The flag is cleared only after the check runs, so it waits while the list is empty
		// or the game has ended.
		if(isCheckColor){
            if (!Totalcontrol.isGameOver && !Totalcontrol.isSucess && Totalcontrol.RandomObj_id.Count > 0)
            {
                if (!Totalcontrol.RandomObj_id.Contains(gameball1.GetComponent<SpriteBall>().ColorId))
                {
                    Destroy(gameball1);
                    CreateNewBall1();
                }
                if (!Totalcontrol.RandomObj_id.Contains(gameball2.GetComponent<SpriteBall>().ColorId))
                {
                    Destroy(gameball2);
                    CreateNewBall2();
                }
                if (gameball3 != null)
                {
                    if (!Totalcontrol.RandomObj_id.Contains(gameball3.GetComponent<SpriteBall>().ColorId))
                    {
                        Destroy(gameball3);
                        CreateNewBall3();
                    }
                }
			
                isCheckColor = false;
            }
		}
		
		
	}
	
	#region 创建球的方法
	
	void CreateNewBall3(){
		if(gameball3 == null && Totalcontrol.RandomObj_id.Count>0){
			// Example: with RandomObj_id = [2,5,7], Random.Range(0,3) gives 0, 1 or 2, since the
			// int maximum is exclusive. An index of 1 maps to id 5 and spawns AllBall[5].
			int random = Random.Range(0,Totalcontrol.RandomObj_id.Count);
			random = Totalcontrol.RandomObj_id[random];
			
			gameball3 = (GameObject)Instantiate(AllBall[random],Third_Obj.transform.position,transform.rotation);
			
			gameball3.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
			
			gameball3.transform.parent = transform;
			gameball3.GetComponent<SpriteBall>().isBusy = false;
			gameball3.transform.tag="shootball";
			gameball3.gameObject.collider.enabled = false;
			
			// Slots 1 and 2 snap to their anchors in case a tween left them short.
			if(gameball1){
				gameball1.transform.localPosition = First_Obj.transform.localPosition;
			}
			if(gameball2){
				gameball2.transform.localPosition = Second_Obj.transform.localPosition;
			}
			
			
		}
	}
	
	void CreateNewBall2(){
		
		//2处创建第二个球
		int random2 = Random.Range(0,Totalcontrol.RandomObj_id.Count);
		random2 = Totalcontrol.RandomObj_id[random2];
		gameball2 = (GameObject)Instantiate(AllBall[random2],Second_Obj.transform.position,transform.rotation);
		gameball2.transform.localScale = second;
		gameball2.transform.parent = transform;
		gameball2.GetComponent<SpriteBall>().isBusy = false;
		gameball2.transform.tag="shootball";
		gameball2.gameObject.collider.enabled = false;
	}
	
	
	public void CreateNewBall1(){
		//1处创建第一个球
		int random3 = Random.Range(0,Totalcontrol.RandomObj_id.Count);
		random3 = Totalcontrol.RandomObj_id[random3];
		gameball1 = (GameObject)Instantiate(AllBall[random3],First_Obj.transform.position,transform.rotation);
		// The front ball is scaled to 0.4, twice the 0.2 used for slots 2 and 3.
		gameball1.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
		gameball1.transform.parent = transform;
		gameball1.GetComponent<SpriteBall>().isBusy = false;
		gameball1.transform.tag="shootball";
		gameball1.gameObject.collider.enabled = false;
	}
	
#endregion
	
	
	/// <summary>
	/// Does nothing while slot 3 is empty, so a shot waits until the queue is full. Otherwise the
	/// front ball gets its collider, faces the same target as the cannon, and is handed to its own
	/// SpriteBall.Shoot.
	/// </summary>
	public void Shoot(){
		if(gameball3){
            Totalcontrol.Instance.PlayAudioShoot();
            gameball1.gameObject.collider.enabled = true;
            gameball1.transform.LookAt(new Vector3(ShootObj.transform.position.x, -10f, ShootObj.transform.position.z));
            gameball1.GetComponent<SpriteBall>().Shoot();
            
			
			// The fired ball's reference is dropped here. From now on the ball is driven only by
			// its SpriteBall.
			gameball1 = gameball2;
			gameball2 = gameball3;
			gameball2.transform.localScale = second;
			gameball1.transform.localScale = new Vector3(0.4f,0.4f,0.4f);

            TweenPtP(gameball1, First_Obj, 0.3f,1);     //0.3
            TweenPtP(gameball2, Second_Obj, 0.3f,0);    //0.3
            Invoke("MoveOnCompleted", 0.3f);            //0.3
            
			// Spawns the Guangli effect at GuangliPos, scaled down to 30 percent.
			GameObject gl = (GameObject)Instantiate(Guangli, GuangliPos.transform.position, transform.rotation);
			gl.transform.localScale*=0.3f;
			
			gameball3 = null;
		}
	}

    /// <summary>
    /// Moves go along a three-point path (start, midpoint, target) over the given time with
    /// easeOutCubic. Example: start (0,0,0) and end (2,0,4) give a midpoint of (1,0,2). Callers
    /// match the duration with an Invoke to finish the move.
    /// </summary>
    public void TweenPtP(GameObject go, GameObject target, float times, int dex)
    {
        Vector3 startP = go.transform.position;
        Vector3 endP = target.transform.position;

        Vector3[] NewVec = new Vector3[3];

        NewVec[0] = startP;
        NewVec[1] = (startP + endP) / 2;
        NewVec[2] = endP;

        Hashtable Dic = new Hashtable();

        Dic.Add("Time",times);
        Dic.Add("Delay",0);
        Dic.Add("LoopType", iTween.LoopType.none);
        Dic.Add("EaseType", iTween.EaseType.easeOutCubic);
        Dic.Add("OnCompleteTarget",gameObject);
        Dic.Add("OnCompleteParams", go);
        Dic.Add("path", NewVec);
        iTween.MoveTo(go, Dic);
    }
	
	/// <summary>
	/// Snaps both balls exactly onto their anchors after the tween. Setting isShoot makes Update
	/// refill slot 3.
	/// </summary>
	void MoveOnCompleted(){
		isShooting = false;
		isShoot = true;
		gameball1.transform.localPosition = First_Obj.transform.localPosition;
		gameball2.transform.localPosition = Second_Obj.transform.localPosition;
	}

    /// <summary>
    /// Same as MoveOnCompleted but without isShoot, because Change keeps all three balls.
    /// </summary>
    void MoveOnCompletedEx()
    {
        isShooting = false;
        gameball1.transform.localPosition = First_Obj.transform.localPosition;
        gameball2.transform.localPosition = Second_Obj.transform.localPosition;
    }
	
	/// <summary>
	/// Rotates the queue: slot 2 moves to front, slot 3 to second, and the old front ball jumps
	/// straight to slot 3. All three slots must hold a ball.
	/// </summary>
	void Change(){
		if(!isShooting && !Totalcontrol.isGameOver){
			
			isShooting = true;
			GameObject a = gameball1;
			gameball1 = gameball2;
			gameball2 = gameball3;
			gameball3 = a;
			
			gameball3.transform.position = Third_Obj.transform.position;

            TweenPtP(gameball1, First_Obj, 0.3f, 2);
            TweenPtP(gameball2, Second_Obj, 0.3f, 0);
            Invoke("MoveOnCompletedEx", 0.3f);
			

			gameball2.transform.localScale = second;
			gameball1.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
			gameball3.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
			
		}
	}
	
	/// <summary>
	/// dex picks the prop prefab in DaojuM. The front ball is destroyed and replaced, and slots 2
	/// and 3 are left as they are.
	/// </summary>
	public void Change_Caidan(int dex){//数组为道具的个数
		if(!isShooting && !Totalcontrol.isGameOver){
			Destroy(gameball1);
			
			gameball1 = (GameObject)Instantiate(DaojuM[dex],First_Obj.transform.position,transform.rotation);
			gameball1.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
			gameball1.transform.parent = transform;
			gameball1.GetComponent<SpriteBall>().isBusy = false;
			gameball1.transform.tag="shootball";
			gameball1.gameObject.collider.enabled = false;
		}
	}
}
