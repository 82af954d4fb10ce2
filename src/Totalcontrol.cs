/*
 * Runs one level of a ball-chain shooter: Start reads the level's XML, spawns the "Road" map
 * prefab and resets the static game state, and Update watches the two ball tubes for pause, win
 * and loss. Each tube is kept twice, as a List (ListObjLong1/2) and an array copy (Obj_long1/2)
 * that AddSprite and RefreshLong rebuild together and renumber. Elements named "Push(Clone)" carry
 * a PushBall and split a tube into segments; the rest carry a SpriteBall. After a tube changes,
 * CheckConnect finds gaps, RefConnect and RefConnectAll set ball states, and ChoicesObj gathers
 * the colours still present.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
public class Totalcontrol : MonoBehaviour {
        public static bool isPausePannel=false;//是否进入暂停面板
        public static bool isGameOver = false;
        public static bool isSucess = false;
        public static bool isBegin = false;//小球是否开始运动
        public static bool isStop = false;//场景里小球是否静止
        public static bool isRunFardStop = false;
        public static bool isAllRunBack = false;//场景里小球是否全部静止状态
        public static bool isexecuted=false; //小球是否超前
	    public GameObject Failed_Pannel;
        public GameObject Sucessful_Pannel;
        public string testaaa;
        public static List<int> RandomObj_id = new List<int>();//存储场景里在play的所有小球ID
        public static GameObject[] Obj_long1 = new GameObject[0];//存储所场景里Play的所有小球
        public static List<GameObject> ListObjLong1 = new List<GameObject>();
        public static GameObject[] Obj_long2 = new GameObject[0];//存储所场景里Play的所有小球
        public static List<GameObject> ListObjLong2 = new List<GameObject>();
        public static int OverNum = 0;//游戏剩余子弹数量
        public static int OverNum1 = 0;//游戏剩余子弹数量
        public static int GameScore = 0;
        public static int ConBosCount = 0;//Boss爆炸计数
        public static float RushTime=3;//爆裂小球倒计时	
	    public GameObject Pause_Pannel;
	    public static int IniternalBallNum =0;
	    public AudioClip AudioClipCollider,AudioClipDesTroy,AudioClipShoot,AudioClipCombos1,AudioClipCombos2,AudioClipCombos3,AudioClipBomb,AudioClipLightHit;
        private int Voicedex = 0;
        /// <summary>
        /// Set in Awake, before any Start runs in the scene, so other scripts can reach the
        /// controller through Instance from their own Start.
        /// </summary>
        private static Totalcontrol instance = null;
        private string Mapid = "1";
        public static Totalcontrol Instance
        {
            get
            {
                return instance;
            }
        }

        public void PlayAudioCollider()
        {
            // Voicedex is the volume scale: 1 when the saved music setting is above 0, else 0,
            // which silences every clip played here.
            audio.PlayOneShot(AudioClipCollider, Voicedex);
        }

        public void PlayAudioDesTroy()
        {
            audio.PlayOneShot(AudioClipDesTroy, Voicedex);
        }

        public void PlayAudioShoot()
        {
            audio.PlayOneShot(AudioClipShoot, Voicedex);
        }

        public void PlayAudioCombos1()
        {
            audio.PlayOneShot(AudioClipCombos1, Voicedex);
        }

        public void PlayAudioCombos2()
        {
            audio.PlayOneShot(AudioClipCombos2, Voicedex);
        }

        public void PlayAudioCombos3()
        {
            audio.PlayOneShot(AudioClipCombos3, Voicedex);
        }

        public void PlayAudioBomb()
        {
            audio.PlayOneShot(AudioClipBomb, Voicedex);
        }
        public void PlayAudioLightHit()
        {
            audio.PlayOneShot(AudioClipLightHit, Voicedex);
        }
        
	    void Awake() { 
		    instance = this;
	    }
     
	    // Use this for initialization
	    void Start () {
            //读取XMl文件
            string datastr = Resources.Load("Level/level_" + Shop.LevelId).ToString();
            // The InnerText of child 6 under "Balls" picks the road prefab, e.g. text 3 loads
            // "Map/Road_3"; the instance is named "Road" so DesAsset.DestroyAss can find it.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(datastr);
            XmlNodeList nodelist = xmlDoc.SelectSingleNode("Balls").ChildNodes;
            Mapid = nodelist[6].InnerText;
            UnityEngine.Object prefab = Resources.Load("Map/Road_" + Mapid) as GameObject;
            GameObject go = (GameObject)Instantiate(prefab, new Vector3(100, -10, 10), transform.rotation);
            go.name = "Road";
		
		    if(DataBase.GetMusic()>0){
			    Voicedex=1;
		    }else{
                Voicedex = 0;
		    }
		
		    // These fields are static and outlive a scene, so each level start must reset them
		    // here and in Initialization.
		    RandomObj_id.Clear();
		    IniternalBallNum = 0;
		    ConBosCount=0;
		    GameScore=0;
		    Initialization();
		    //显示横幅广告
            AndroidSdk.showBanner();
	    }

	    void CreateMap(){
		
	    }
	
	    //数据初始
	    void Initialization(){
		    // Both remaining-shot counters start at 5, and both tubes are emptied in list and
		    // array form.
		    OverNum1 =5;
		    OverNum=5;
		    isBegin=false;
		    isPausePannel=false;
		    isGameOver=false;
		    isSucess=false;
		    isStop=false;
		    isRunFardStop=false;
		    isAllRunBack=false;
		    Obj_long1 = new GameObject[0];
		    Obj_long2 = new GameObject[0];
		    ListObjLong1.Clear();
		    ListObjLong2.Clear();
	    }
	
	    // Update is called once per frame
	    void Update () {
		    //关卡游戏进行状态
		    if(!isGameOver){// 是否暂停
			    // Escape toggles the pause panel via SendMessage, but not after a win, and opening
			    // is skipped while PannelItem.isBuyItem is set.
			    if(!isSucess&&Input.GetKeyDown(KeyCode.Escape)){
				    if(isPausePannel){
					    GameObject pause_pannel=GameObject.Find("Pause_pannel");
					    pause_pannel.SendMessage("Resume");
				    }else{//道具按钮是否禁用
						    if(!PannelItem.isBuyItem){
							    GameObject pause_pannel=GameObject.Find("Pause_pannel");
							    pause_pannel.SendMessage("ShowPausePannel");
						    }					
				    }
			    }
			    //判断顶端是否是缩小的小球，如果是底部有推杆将其推进。
			    if(Obj_long1.Length>0){
				    // A push element at index 0 of tube 1 is flagged isDie, removed, and
				    // CheckConnect1 reruns; the same runs for tube 2 below.
				    if(Obj_long1[0].gameObject.name=="Push(Clone)"){
					    Obj_long1[0].GetComponent<PushBall>().isDie=true;//如果是缩小小球
					    RefreshLong1(Obj_long1[0].gameObject);//刷新球管列表
					    CheckConnect1();
				    }
			    }
			
			    if(Obj_long1.Length>1){
				    // When the last two elements are both pushes, the last one is removed, leaving
				    // a single push at the end.
				    if(Obj_long1[Obj_long1.Length-1].gameObject.name=="Push(Clone)"){
					    if(Obj_long1[Obj_long1.Length-2].gameObject.name=="Push(Clone)"){
						    Obj_long1[Obj_long1.Length-1].GetComponent<PushBall>().isDie=true;//如果是缩小小球
						    RefreshLong1(Obj_long1[Obj_long1.Length-1].gameObject);//刷新球管列表
						    CheckConnect1();
					    }
				    }
			    }
			    //判断顶端是否是缩小的小球，如果是底部有推杆将其推进。2
			
			    if(Obj_long2.Length>0){
				    if(Obj_long2[0].gameObject.name=="Push(Clone)"){
					    Obj_long2[0].GetComponent<PushBall>().isDie=true;//如果是缩小小球
					    RefreshLong2(Obj_long2[0].gameObject);//刷新球管列表
					    CheckConnect2();
				    }
			    }
			    if(Obj_long2.Length>1){
				    if(Obj_long2[Obj_long2.Length-1].gameObject.name=="Push(Clone)"){
					    if(Obj_long2[Obj_long2.Length-2].gameObject.name=="Push(Clone)"){
						    Obj_long2[Obj_long2.Length-1].GetComponent<PushBall>().isDie=true;//如果是缩小小球
						    RefreshLong2(Obj_long2[Obj_long2.Length-1].gameObject);//刷新球管列表
						    CheckConnect2();
					    }
				    }
			    }
			    //判断是否过关
			    if(isBegin&&ListObjLong1.Count==0&&CreateBalls.LongAmount==0&&ListObjLong2.Count==0){
                    // The win holds once play has begun, both tubes are empty and
                    // CreateBalls.LongAmount is 0.
                    isSucess = true;//进入过关界面
                    CreateBalls.isShowOverScore = true;
                    GameObject Sucessful_pannel = GameObject.Find("Sucesfull_pannel");
                    Sucessful_pannel.SendMessage("ShowSucessful");
				
				
				    // Adding this object makes ListObjLong1 non-empty, so the win check fails on
				    // later frames and the panel is sent only once; the failure branch does the
				    // same. Obj_long1 is not rebuilt, so the tube loops above still see it empty.
				    ListObjLong1.Add(gameObject);

			    }
	
		    }else{//失败判断
                // After game over the failure panel opens only once both tubes have emptied.
                if (ListObjLong1.Count == 0 && ListObjLong2.Count == 0)
                {
                    GameObject Failed_pannel = GameObject.Find("Failed_pannel");
                    Failed_pannel.SendMessage("ShowFailed");
				
				
				    ListObjLong1.Add(gameObject);
                }
		    }
	    }
	
	    //判断连接球效果1
	    public static void CheckConnect1(){
                // exe lets only the first gap found in a segment call RefConnect1; it is reset to
                // true at each push, as the loop walks from the end toward index 1.
                bool exe = true;
		// Every ball's isRunBack is cleared first, so only gaps found in this pass mark balls.
		for(int i=Obj_long1.Length-1;i>=0;i--){   
			if(Obj_long1[i].gameObject.name!="Push(Clone)"){
			    SpriteBall sb=Obj_long1[i].GetComponent<SpriteBall>();
			    sb.isRunBack=false;
			}
		}
		for(int i=Obj_long1.Length-1;i>0;i--){
			if(Obj_long1[i].gameObject.name=="Push(Clone)"){
                            exe = true; //小球是否超前
				// A gap is a distanced difference above 0.5 between neighbours i-1 and i, e.g. 3.2
				// - 2.5 = 0.7 counts, 2.9 - 2.5 = 0.4 does not. Balls after the gap go Farward,
				// those at and before it Still, and ball i-1 is marked isRunBack.
				if(Obj_long1[i-1].gameObject.name!="Push(Clone)"&&(Obj_long1[i-1].GetComponent<SpriteBall>().distanced-Obj_long1[i].GetComponent<PushBall>().distanced)>0.5f){
					if(exe){
						exe=false;
						RefConnect1(i-1);
					}
						
						
					Obj_long1[i-1].GetComponent<SpriteBall>().isRunBack=true;
				}else{
					// When the push at index 1 has a ball at index 0 with no gap, that ball is set
					// Farward.
					if(i==1&&Obj_long1[0].gameObject.name!="Push(Clone)"){
						Obj_long1[0].GetComponent<SpriteBall>().state=SpriteBall.BunState.Farward;
					}
				}	
                    } else
                    {//如果是小球
				    if(Obj_long1[i-1].gameObject.name!="Push(Clone)"){
					    if((Obj_long1[i-1].GetComponent<SpriteBall>().distanced-Obj_long1[i].GetComponent<SpriteBall>().distanced)>0.5f){
						    if(exe){
							    exe=false;
							    RefConnect1(i-1);
						    }
							
							
						    Obj_long1[i-1].GetComponent<SpriteBall>().isRunBack=true;
					    }
					    // Reaching index 1 with no gap found, the segment from index 0 up to the
					    // next push is set Farward.
					    if(i==1){
						    if(exe){
							    RefConnectAll1(i-1);
						    }
					    }
				
                    }else if (exe)
                    {
					    // A ball directly after a push, with no gap found yet, starts its segment
					    // moving Farward up to the next push.
					    RefConnectAll1(i);
				    }
				
			    }
			    // Runs on each pass and expects the last element to carry a PushBall; a
			    // one-element tube skips the loop and leaves isExe untouched.
			    Obj_long1[Obj_long1.Length-1].GetComponent<PushBall>().isExe=false;
		}
		ChoicesObj();
	    }

	    //判断连接球效果2
	    public static void CheckConnect2(){
            // Same checks as CheckConnect1, applied to tube 2.
            bool exe = true;
		for(int i=Obj_long2.Length-1;i>=0;i--){   
			if(Obj_long2[i].gameObject.name!="Push(Clone)"){
			    SpriteBall sb=Obj_long2[i].GetComponent<SpriteBall>();
			    sb.isRunBack=false;
			}
		}
		for(int i=Obj_long2.Length-1;i>0;i--){
			if(Obj_long2[i].gameObject.name=="Push(Clone)"){
                            exe = true; //小球是否超前
				if(Obj_long2[i-1].gameObject.name!="Push(Clone)"&&(Obj_long2[i-1].GetComponent<SpriteBall>().distanced-Obj_long2[i].GetComponent<PushBall>().distanced)>0.5f){
                        if (exe)
                        {
                            exe = false;
						    RefConnect2(i-1);
					    }
						
						
					    Obj_long2[i-1].GetComponent<SpriteBall>().isRunBack=true;
				    }else{
					    if(i==1&&Obj_long2[0].gameObject.name!="Push(Clone)"){
						    Obj_long2[0].GetComponent<SpriteBall>().state=SpriteBall.BunState.Farward;
					    }
                    }
                } else
                {//如果是小球
				    if(Obj_long2[i-1].gameObject.name!="Push(Clone)"){
					    if((Obj_long2[i-1].GetComponent<SpriteBall>().distanced-Obj_long2[i].GetComponent<SpriteBall>().distanced)>0.5f){
						    if(exe){
							    exe=false;
							    RefConnect2(i-1);
						    }
							
							
						    Obj_long2[i-1].GetComponent<SpriteBall>().isRunBack=true;
					    }
					    if(i==1){
						    if(exe){
							    RefConnectAll2(i-1);
						    }
					    }
				
                    }else if (exe)
                    {
					    RefConnectAll2(i);
				    }
				
			    }
			    Obj_long2[Obj_long2.Length-1].GetComponent<PushBall>().isExe=false;
		}
		ChoicesObj();
	    }

	    //筛选球带的种类
	    public static void ChoicesObj(){

		    // Collects each distinct ColorId of the balls in both tubes in first-seen order,
		    // skipping push and "Caidan(Clone)" elements, e.g. colours 2,1,2,3 give [2,1,3], then
		    // sets ShootBall.isCheckColor.
		    RandomObj_id.Clear();
		
		    for(var i=0;i<Obj_long1.Length;i++){
			    if(Obj_long1[i].gameObject.name!="Push(Clone)"&&Obj_long1[i].gameObject.name!="Caidan(Clone)"){
				    SpriteBall sb=Obj_long1[i].GetComponent<SpriteBall>();
				    if(!RandomObj_id.Contains(sb.ColorId)){
					    RandomObj_id.Add(sb.ColorId);
				    }
			    }
		    }
		    for(var i=0;i<Obj_long2.Length;i++){
			    if(Obj_long2[i].gameObject.name!="Push(Clone)"&&Obj_long2[i].gameObject.name!="Caidan(Clone)"){
				    SpriteBall sb=Obj_long2[i].GetComponent<SpriteBall>();
				    if(!RandomObj_id.Contains(sb.ColorId)){
					    RandomObj_id.Add(sb.ColorId);
				    }
			    }
		    }
		    ShootBall.isCheckColor=true;
	    }

        //让连接球没被击中的往后退
	public static void RefConnect1(int dex){    
            
            
		    // Setting i past the end (or to -1 below) stops the walk at the first push, so only
		    // the segment holding dex changes. For [B0,B1,P2,B3,B4,P5] and dex 3: B4 goes Farward,
		    // B3 goes Still, the rest are untouched.
		    for(int i=dex+1;i<Obj_long1.Length;i++){
			    if(Obj_long1[i].gameObject.name!="Push(Clone)"){
				    SpriteBall sb=Obj_long1[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Farward;

				
			    }else{
				    i=Obj_long1.Length;
			    }
		
		    }          
		
		
		    for(int i=dex;i>=0;i--){  
			    if(Obj_long1[i].gameObject.name!="Push(Clone)"){
				    SpriteBall sb=Obj_long1[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Still;
				
			    }else{
				    i=-1;
			    }
		
		    } 		
		
	    }

      //让连接球没被击中的往后退
	public static void RefConnect2(int dex){    
            
            
		    for(int i=dex+1;i<Obj_long2.Length;i++){
			    
			if(Obj_long2[i].gameObject.name!="Push(Clone)"){
				    SpriteBall sb=Obj_long2[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Farward;
				
			}else{
				i=Obj_long2.Length;
			}
		
		    }          
		
		
		    for(int i=dex;i>=0;i--){ 
			    
			    if(Obj_long2[i].gameObject.name!="Push(Clone)"){
				    SpriteBall sb=Obj_long2[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Still;
				
			    }else{
				    i=-1;
			    }
		
		    } 		
		
	    }		

	public static void RefConnectAll1(int dex){                  
		 // From dex inclusive up to the next push, every ball is set Farward; a push at dex
		 // changes nothing.
		 for(var i = dex ; i < Obj_long1.Length;i++){                   
                    if (Obj_long1[i].gameObject.name != "Push(Clone)")
                    {
				    SpriteBall sb=Obj_long1[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Farward;
                     }else{
				    i=Obj_long1.Length;
				}
		
		    }  
				
									
	    }	
	public static void RefConnectAll2(int dex){                  
		 for(var i = dex ; i < Obj_long2.Length; i++){                   
			if(Obj_long2[i].gameObject.name != "Push(Clone)"){
				    SpriteBall sb=Obj_long2[i].GetComponent<SpriteBall>();
				    sb.state = SpriteBall.BunState.Farward;
			}else{
				i=Obj_long2.Length;
				}
		
		    }  

									
	    }			
	
	//刷新球管
	    public static void RefreshLong1(GameObject go){
		    // Removes the first match, if any, then rebuilds the array from the list and sets each
		    // ball's id to its new index, e.g. removing B1 from [B0,B1,B2] gives B2 id 1.
		    ListObjLong1.Remove(go);//列表突出游戏物体
		    Obj_long1=new GameObject[ListObjLong1.Count];//建立新的静态数组
		
		    //给球管重新赋值
		    for(var i=0;i<Obj_long1.Length;i++){
			    Obj_long1[i]=ListObjLong1[i];
			    if(Obj_long1[i].gameObject.name!="Push(Clone)"){
				    Obj_long1[i].GetComponent<SpriteBall>().id=i;
			    }
		    }

	    }
	public static void RefreshLong2(GameObject go){
		    // Tube 2 counterpart of RefreshLong1.
		    ListObjLong2.Remove(go);//列表突出游戏物体
		    Obj_long2=new GameObject[ListObjLong2.Count];//建立新的静态数组
		
		    //给球管重新赋值
		    for(var i=0;i<Obj_long2.Length;i++){
			    Obj_long2[i]=ListObjLong2[i];
			    if(Obj_long2[i].gameObject.name!="Push(Clone)"){
				    Obj_long2[i].GetComponent<SpriteBall>().id=i;
			    }
		    }

	    }   
		
	//在球管中添加物体1
	    public static void AddSprite1(GameObject target,int dex_id){  //临时编写运动球位置替换
		
		    // Inserts target at dex_id + 1, so dex_id must be -1 to Count - 1. For [A,B,C] and
		    // dex_id 0 the result is [A,target,B,C]; -1 puts it first and Count - 1 last.
		    GameObject[] temporary=new GameObject[ListObjLong1.Count+1];
		
		    temporary[dex_id+1]=target;
		
		
		    for(int i=dex_id;i>=0;i--){
			    temporary[i]=ListObjLong1[i];
		    }
		    for(int i=dex_id+2;i<temporary.Length;i++){
			    temporary[i]=ListObjLong1[i-1];
		    }
		
		    // List and array are rebuilt together and every ball is renumbered, keeping id equal
		    // to its index.
		    ListObjLong1.Clear();
		    Obj_long1=new GameObject[temporary.Length];
		    for(int i=0;i<temporary.Length;i++){
			    ListObjLong1.Add(temporary[i]);
			    Obj_long1[i]=temporary[i];
			    if(Obj_long1[i].gameObject.name!="Push(Clone)"){
				    Obj_long1[i].GetComponent<SpriteBall>().id=i;
			    }
		    }	
	    }
      //在球管中添加物体2
	    public static void AddSprite2(GameObject target,int dex_id){  //临时编写运动球位置替换
		
		    // Tube 2 counterpart of AddSprite1, with the same index range.
		    GameObject[] temporary=new GameObject[ListObjLong2.Count+1];
		
		    temporary[dex_id+1]=target;
		
		
		    for(int i=dex_id;i>=0;i--){
			    temporary[i]=ListObjLong2[i];
		    }
		    for(int i=dex_id+2;i<temporary.Length;i++){
			    temporary[i]=ListObjLong2[i-1];
		    }
		
		    ListObjLong2.Clear();
		    Obj_long2=new GameObject[temporary.Length];
		    for(int i=0;i<temporary.Length;i++){
			    ListObjLong2.Add(temporary[i]);
			    Obj_long2[i]=temporary[i];
			    if(Obj_long2[i].gameObject.name!="Push(Clone)"){
				    Obj_long2[i].GetComponent<SpriteBall>().id=i;
			    }
		    }	
	    }	
            		
}
