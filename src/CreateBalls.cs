/*
 * Spawns chains of balls along one or two CurvySpline paths from XML level data, and moves a
 * marker object along each path. Start reads the colour pools (ReadZuma), waits for each spline to
 * initialise, places a marker 36 units along it, then ReadData loads the level and spawns the
 * first chain or chains. Update runs a spawn timer per path; when one passes SpaceTime and chains
 * remain, CreateRole1/2 picks the next chain's size and pool and starts initialiseRole1/2. Those
 * coroutines instantiate the balls, register them in Totalcontrol's lists and arrays, then raise
 * isGo1/isGo2 and Totalcontrol.isBegin after delays. Public statics such as isBack, isStopMove and
 * isShowOverScore are read once by Update and reset there.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
public class CreateBalls : MonoBehaviour {
	//This array is binding balls prehab
	public Transform[] Cube;
	//Binding this game objec
	public GameObject balDire;
	//Binding this game objec
	public GameObject BalOver;
	//Binding spline to generate snake
	public CurvySpline Spline1;
	/// <summary>
	/// Optional; when it is null only path 1 gets a marker, and Update skips the path 2 marker.
	/// </summary>
	public CurvySpline Spline2;
	//Binding position to generate snake
	private Transform[] AllBalls;
	/// <summary>
	/// Spawned balls are parented to this object's parent, not to the object itself.
	/// </summary>
	public GameObject Partents;
	//This parma is used to control the game begin time
	private bool isCreateLong1=false;
	private bool isCreateLong2=false;
	/// <summary>
	/// Seconds accumulated toward the next spawn on path 1; reset to 0 on each spawn, lowered by
	/// isBack and isStopMove, and forced to 120 when path 1's list is empty.
	/// </summary>
	public static float CountTime1=0;
	public static float CountTime2=0;

	/// <summary>
	/// Set to 2.5 each time a chain starts spawning and to 0 once Totalcontrol.isGameOver is set.
	/// </summary>
	public static float GameRushSpeed;
	public static float GameRunSpeed=0f;
	/// <summary>
	/// Spawn timers in Update only advance while this is false; initialiseRole1/2 set it back to
	/// false.
	/// </summary>
	public static bool isGameing=false;
	/// <summary>
	/// One direction value is passed by ref to MoveBy for both markers.
	/// </summary>
	private int dir_dire;
	/// <summary>
	/// Overwritten by each initialiseRole call with the TF of every ball in the chain being built.
	/// </summary>
	private float[] tf;
	private float DireTf1;
	private float DireTf2;
	private float DireSpeed;
	private GameObject Dirego1;
	private GameObject Dirego2;
	public static bool isShowOverScore=false;
	public static float LastDis;
	/// <summary>
	/// Number of paths read from the level; above 1 enables path 2's timer and spawns.
	/// </summary>
	public static int DoorNum; 
	/// <summary>
	/// The longAmount.Indicate that the current area of production of how many snakes
	/// longSize indicates that the current snake contains the number of Balls
	/// isLong1First and isLong2First are the identification of the first create snake
	/// ZumaNumLong is save snake number
	/// ZumaState is save ball state
	/// EasyState,MiddleState,HightState is from xml read ball state(level)
	/// </summary> 
	public static int LongAmount=1;
	/// <summary>
	/// Total chain count from the level; IniternalLA - LongAmount is the index of the next chain,
	/// e.g. with 3 chains the first spawn uses index 0, and after LongAmount drops to 2 the next
	/// uses index 1.
	/// </summary>
	private int IniternalLA;
	private int LongSize;
	/// <summary>
	/// Per-chain ball counts as strings; ZumaState holds each chain's pool choice (1 easy, 2
	/// middle, 3 high), both indexed in spawn order.
	/// </summary>
	public string[] ZumaNumLong;
	public string[] ZumaState;
	private int[] EasyState;
	private int[] MiddleState;
	private int[] HightState;
	//This parma is anti-collision
	private bool isLong1First=true;
	private bool isLong2First=true;
	//Determines the frequency of the birth of the snake
	private float SpaceTime=13f;
	/// <summary>
	/// Update takes 10 + RushTime*16 seconds off path 1's timer and clears this; with RushTime 0
	/// the next spawn is 10 s later.
	/// </summary>
	public static bool isBack;
	/// <summary>
	/// Same as isBack with a smaller delay: 5 + RushTime*8 seconds.
	/// </summary>
	public static bool isStopMove;
	public static float RushTime;
	//The bool is used to control snake front and back buf
	public static bool isGo1;
	public static bool isGo2;
	//The position of the static logo is mainly for snake random generation
	private int[] guanka={
		0,0,1,1,2,2,1,1,0,0,2,1,2,4,4,1,1,1,1,3,3,3,2,2,2,
		1,1,0,0,0,0,0,0,0,4,3,3,3,2,2,2,0,0,0,0,5
	};
	private GameObject[] TemporaryObj1;
	private GameObject[] TemporaryObj2;

	/// <summary>
	/// Reads the ball pools first, because ReadData spawns chains that need EasyState, MiddleState
	/// and HightState to be filled.
	/// </summary>
	private IEnumerator Start () {
		// Reset so the first chain on each path gets the longer 3.3 s lead-in.
		isLong1First = true;
		isLong2First = true;
		ReadZuma ();
		yield return new WaitForSeconds (0.05f);
		isShowOverScore = false;
		// ReadData, and so the first chains, run only inside this branch.
		if (Spline1 && balDire){
			DireSpeed=10f;
			while (!Spline1.IsInitialized) yield return null;
			dir_dire=1;
			Dirego1=(GameObject)Object.Instantiate (balDire);
			// DistanceToTF turns 36 world units along the spline into a TF value, the same start
			// distance used for a chain's head ball.
			DireTf1 = Spline1.DistanceToTF(36f);
			Dirego1.transform.position = Spline1.Interpolate(DireTf1);	
			isBack = false;
			isStopMove = false;
			RushTime = 0;
			ReadData ();
		}
		// Path 2 only gets its marker here; ReadData has already spawned its chain if the level
		// calls for it.
		if (Spline2 && balDire){
			DireSpeed=10f;
			while (!Spline2.IsInitialized) yield return null;
			dir_dire=1;
			Dirego2=(GameObject)Object.Instantiate (balDire);
			DireTf2 = Spline2.DistanceToTF(36f);
			Dirego2.transform.position = Spline2.Interpolate(DireTf2);
			isBack = false;
			isStopMove = false;
			RushTime = 0;
		}
	}	
	
	// Update is called once per frame
	void Update () {
		// Swaps each marker for the BalOver object placed LastDis units along its spline; Spline1
		// must be set.
		if(isShowOverScore){
			dir_dire=1;
			Destroy(Dirego1);
			Dirego1=(GameObject)Object.Instantiate (BalOver);
			DireSpeed=10f;
			DireTf1 = Spline1.DistanceToTF(LastDis);
			Dirego1.transform.position = Spline1.Interpolate(DireTf1);
			isShowOverScore = false;
			if(Spline2){
				Destroy(Dirego2);
				Dirego2=(GameObject)Object.Instantiate (BalOver);
				DireTf2 = Spline2.DistanceToTF(LastDis);
				Dirego2.transform.position = Spline2.Interpolate(DireTf2);
				isShowOverScore = false;
			}
		}
		if(isBack){
			CountTime1-=(10 + RushTime*16); 
			isBack = false;
		}
		if(isStopMove){
			CountTime1-=(5 + RushTime*8); 
			isStopMove = false;
		}
		// Spawning waits while a chain is active, the game is over or the game is stopped.
		if(!CreateBalls.isGameing && !Totalcontrol.isGameOver && !Totalcontrol.isStop){
			CountTime1+=Time.deltaTime;
			// With SpaceTime 13, a chain spawns once 13 s have built up, if LongAmount shows
			// chains left; the timer resets either way.
			if(CountTime1>SpaceTime){
				if(CreateBalls.LongAmount>0)CreateRole1 ();
				CountTime1 = 0;
			}
			if(DoorNum>1){
				CountTime2+=Time.deltaTime;
				if(CountTime2>SpaceTime){
					if(CreateBalls.LongAmount>0)CreateRole2 ();
					CountTime2 = 0;
				}
			}
			// Once a chain has spawned since ReadData and play has begun, an empty path list sets
			// its timer to 120, so the next frame spawns at once for any SpaceTime below 120.
			if(LongAmount!=IniternalLA && Totalcontrol.isBegin){
				if(Totalcontrol.ListObjLong1.Count==0)CountTime1 = 120;
				if(DoorNum>1&&Totalcontrol.ListObjLong2.Count==0)CountTime2 = 120;
			}
		}
		if(Totalcontrol.isGameOver){
			GameRushSpeed = 0f;	
		}
		
		// Moves the marker by DireSpeed*deltaTime world units, looping at the spline's end; at 10
		// units/s and 60 fps that is about 0.17 units per frame.
		if(Dirego1 != null && Spline1.IsInitialized) {
			Dirego1.transform.position = Spline1.MoveBy(ref DireTf1, ref dir_dire, DireSpeed * Time.deltaTime, CurvyClamping.Loop);
			// Consider the Object heading into it's forward direction
			Dirego1.transform.rotation = Spline1.GetOrientationFast(DireTf1); 
		}
		if(Dirego2 != null && Spline2.IsInitialized) {
			Dirego2.transform.position = Spline2.MoveBy(ref DireTf2, ref dir_dire, DireSpeed * Time.deltaTime, CurvyClamping.Loop);
			// Consider the Object heading into it's forward direction
			Dirego2.transform.rotation = Spline2.GetOrientationFast(DireTf2); 
		}
	}
	
	//读取配置文件，（合并）读取游戏进行的信息
	private void ReadZuma(){
		// Root "Balls" must hold at least three children whose text is comma-separated integers:
		// the easy, middle and high pools; an empty entry, such as one left by a trailing comma,
		// makes int.Parse throw.
		string text = Resources.Load ("BtnPosition/GameBall").ToString();
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(text);
		XmlNodeList List = xml.SelectSingleNode("Balls").ChildNodes;		
		string[] Easy = List[0].InnerText.Split(','); 
		string[] Middle = List[1].InnerText.Split(',');
		string[] Hight = List[2].InnerText.Split(',');
		EasyState = new int[Easy.Length];
		MiddleState = new int[Middle.Length];
		HightState = new int [Hight.Length];
		for(int i=0;i<EasyState.Length;i++){	
			EasyState[i]= int.Parse(Easy[i]); 
		}
		for(int i=0;i<MiddleState.Length;i++){	
			MiddleState[i] = int.Parse(Middle[i]); 
		}
		for(int i=0;i<HightState.Length;i++){	
			HightState[i] = int.Parse(Hight[i]); 
		}
	}	
	public void ReadData(){
		int isFirst = 0;
		// Children of "Balls" are read by position: run speed, door count, a chain list (each
		// chain holding ball count then pool choice), the isFirst flag, rush time and spawn
		// interval.
		string text = Resources.Load ("Level/level_"+Shop.LevelId).ToString();
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(text);
		XmlNodeList List = xml.SelectSingleNode("Balls").ChildNodes;		
		// Float fields use the invariant culture, so a '.' decimal point parses on any device
		// locale.
		GameRunSpeed = float.Parse(List[0].InnerText, System.Globalization.CultureInfo.InvariantCulture);
		DoorNum = int.Parse(List[1].InnerText);
		LongAmount=List[2].ChildNodes.Count; 
		isFirst = int.Parse(List[3].InnerText);
		Totalcontrol.RushTime = float.Parse(List[4].InnerText, System.Globalization.CultureInfo.InvariantCulture);
		SpaceTime = float.Parse(List[5].InnerText, System.Globalization.CultureInfo.InvariantCulture);
		IniternalLA=LongAmount;
		ZumaNumLong = new string[LongAmount];
		ZumaState = new string[LongAmount];
		for(int i=0;i<List[2].ChildNodes.Count;i++){
			ZumaNumLong[i]=List[2].ChildNodes[i].ChildNodes[0].InnerText;
			ZumaState[i]=List[2].ChildNodes[i].ChildNodes[1].InnerText;
		}
		if(DoorNum>1){
			// With two paths, isFirst 1 spawns on both at once, consuming chains 0 and 1;
			// otherwise this object sits in ListObjLong2 as a placeholder and only path 1 spawns.
			if(isFirst == 1){
					CreateRole1 ();
					CreateRole2 ();
			}else{
				Totalcontrol.ListObjLong2.Add (this.gameObject);
				CreateRole1 ();
				StartCoroutine (FirstIniternal());
			}
		}else{
			CreateRole1 ();
		}
	}
	/// <summary>
	/// Clears the whole of ListObjLong2 after 0.5 s, not just the placeholder.
	/// </summary>
	public IEnumerator FirstIniternal(){
		yield return new WaitForSeconds(0.5f);
		Totalcontrol.ListObjLong2.Clear ();		
	}
	//Bianry to separate the data, and distributed to the background table
	private void CreateRole1(){
		// Reads the next chain by IniternalLA - LongAmount; a pool choice other than 1–3 starts no
		// coroutine but still adds its balls to IniternalBallNum and uses up the chain.
		LongSize = int.Parse(ZumaNumLong[IniternalLA - LongAmount]);
		Totalcontrol.IniternalBallNum += int.Parse(ZumaNumLong[IniternalLA - LongAmount]);
		switch (int.Parse(ZumaState[IniternalLA - LongAmount])){
				case 1:
					StartCoroutine(initialiseRole1 (LongSize,EasyState));
					break;
				case 2:
				StartCoroutine(initialiseRole1 (LongSize,MiddleState));
						break;
				case 3:
				StartCoroutine(initialiseRole1 (LongSize,HightState));
						break;
		}
		LongAmount--; 
	}
	/// <summary>
	/// Shares LongAmount with CreateRole1, so both paths take chains from one list in the order
	/// they spawn.
	/// </summary>
	private void CreateRole2(){
		LongSize = int.Parse(ZumaNumLong[IniternalLA - LongAmount]);
		Totalcontrol.IniternalBallNum += int.Parse(ZumaNumLong[IniternalLA - LongAmount]);
		switch (int.Parse(ZumaState[IniternalLA - LongAmount])){
		case 1:
			StartCoroutine(initialiseRole2 (LongSize,EasyState));
			break;
		case 2:
			StartCoroutine(initialiseRole2 (LongSize,MiddleState));
			break;
		case 3:
			StartCoroutine(initialiseRole2 (LongSize,HightState));
			break;
		}
		LongAmount--; 
	}

	private IEnumerator initialiseRole1(int Size,int[] ZumaState){
		// Random.Range with ints excludes the upper bound, so BeginBall runs from 0 to pool length
		// - Size - 1; e.g. pool 30 and Size 20 give 0–9, and balls use pool entries BeginBall to
		// BeginBall+18.
		int BeginBall=UnityEngine.Random.Range(0,(ZumaState.Length - Size));
		isGo1 =false;
		GameRushSpeed = 2.5f;
		isGameing = false;
		if(Spline1){
		while(!Spline1.IsInitialized) 
				yield return null;
		}
		tf = new float[Size];
		AllBalls = new Transform[Size];
		int lastLth = 0;
		// Obj_long1 is reallocated Size slots longer than before and refilled from ListObjLong1
		// below; ids continue from lastLth.
		if(Totalcontrol.Obj_long1!=null)lastLth = Totalcontrol.Obj_long1.Length;
		Totalcontrol.Obj_long1 = new GameObject[Size+lastLth];	
		for(int i=0;i<Size;i++){
			// Ball i sits 36 - 0.42*i units along the spline, so the head is at 36 and ball 2 at
			// 35.16.
			tf[i] = Spline1.DistanceToTF(36f - i * 0.42f);
			if(i==Size - 1){
				AllBalls[i] = (Transform)Transform.Instantiate(Cube[5]); 
				AllBalls[i].GetComponent<PushBall>().main = Spline1;
				AllBalls[i].GetComponent<PushBall>().tf = Spline1.DistanceToTF (36f - i * 0.42f);
				AllBalls[i].GetComponent<PushBall>().isSprint = true;
				AllBalls[i].GetComponent<PushBall>().LongNum = 1;
			}else{
				AllBalls[i] = (Transform)Transform.Instantiate(Cube[ZumaState[i+BeginBall]]);
				AllBalls[i].GetComponent<SpriteBall>().main = Spline1;
				AllBalls[i].GetComponent<SpriteBall>().tf = Spline1.DistanceToTF (36f - i * 0.42f);	
				AllBalls[i].GetComponent<SpriteBall>().isBusy=true;
				AllBalls[i].GetComponent<SpriteBall>().id = i+lastLth;
				AllBalls[i].GetComponent<SpriteBall>().LongNum = 1;
				AllBalls[i].GetComponent<SpriteBall>().isSprint = true;
				if(!Totalcontrol.RandomObj_id.Contains(ZumaState[i+BeginBall]))Totalcontrol.RandomObj_id.Add(ZumaState[i+BeginBall]);//保存游戏存在的颜色种类
			}
			Totalcontrol.ListObjLong1.Add(AllBalls[i].gameObject);
			AllBalls[i].parent = Partents.transform.parent;
			AllBalls[i].position = Spline1.Interpolate(tf[i]);
			AllBalls[i].rotation = Spline1.GetOrientationFast(tf[i]);  //rotation the balls
		}
		// Copies the whole list into the array, so the list's count must not exceed Size +
		// lastLth.
		for(int i=0;i<Totalcontrol.ListObjLong1.Count;i++){
			Totalcontrol.Obj_long1[i] = Totalcontrol.ListObjLong1[i];  //save the num of Balls
		}
		Totalcontrol.isexecuted = true;
		// The first chain on a path waits 4.0 s in total before SetBegin (3.3 + 0.7), later chains
		// 1.2 s (0.5 + 0.7).
		if(isLong1First){
			//play the front position buf1
			isLong1First = false;
			yield return new WaitForSeconds(3.3f);
		}else yield return new WaitForSeconds(0.5f);
		isGo1 = true;
		yield return new WaitForSeconds(0.7f);
		SetBegin ();
	}
	/// <summary>
	/// Mirrors initialiseRole1 for path 2, using ListObjLong2, Obj_long2 and LongNum 2.
	/// </summary>
	private IEnumerator initialiseRole2(int Size,int[] ZumaState){
		int BeginBall=UnityEngine.Random.Range(0,(ZumaState.Length - Size));
		isGo2 = false;
		GameRushSpeed = 2.5f;
		isGameing = false;
		if(Spline2){
			while(!Spline2.IsInitialized) 
				yield return null;
		}
		tf = new float[Size];
		AllBalls = new Transform[Size];
		int lastLth = 0;
		if(Totalcontrol.Obj_long2!=null) lastLth = Totalcontrol.Obj_long2.Length;
		Totalcontrol.Obj_long2 = new GameObject[Size+lastLth];	
		for(int i=0;i<Size;i++){
			tf[i] = Spline2.DistanceToTF(36f - i * 0.42f);
			if(i==Size - 1){
				AllBalls[i] = (Transform)Transform.Instantiate(Cube[5]); 
				AllBalls[i].GetComponent<PushBall>().main = Spline2;
				AllBalls[i].GetComponent<PushBall>().tf = Spline2.DistanceToTF (36f - i * 0.42f);
				AllBalls[i].GetComponent<PushBall>().isSprint = true;
				AllBalls[i].GetComponent<PushBall>().LongNum = 2;
			}else{
				AllBalls[i] = (Transform)Transform.Instantiate(Cube[ZumaState[i+BeginBall]]);
				AllBalls[i].GetComponent<SpriteBall>().main = Spline2;
				AllBalls[i].GetComponent<SpriteBall>().tf = Spline2.DistanceToTF (36f - i * 0.42f);	
				AllBalls[i].GetComponent<SpriteBall>().isBusy=true;
				AllBalls[i].GetComponent<SpriteBall>().id = i+lastLth;
				AllBalls[i].GetComponent<SpriteBall>().LongNum = 2;
				AllBalls[i].GetComponent<SpriteBall>().isSprint = true;
				if(!Totalcontrol.RandomObj_id.Contains(ZumaState[i+BeginBall]))Totalcontrol.RandomObj_id.Add(ZumaState[i+BeginBall]);//保存游戏存在的颜色种类
			}	
			Totalcontrol.ListObjLong2.Add(AllBalls[i].gameObject);
			AllBalls[i].parent = Partents.transform.parent;
			AllBalls[i].position = Spline2.Interpolate(tf[i]);
			AllBalls[i].rotation = Spline2.GetOrientationFast(tf[i]);	//rotation the balls
		}
		for(int i=0;i<Totalcontrol.ListObjLong2.Count;i++){
			Totalcontrol.Obj_long2[i] = Totalcontrol.ListObjLong2[i];	//save the num of Balls
		}
		Totalcontrol.isexecuted = true;
		if(isLong2First){
			//play the front position buf2
			isLong2First = false;
			yield return new WaitForSeconds(3.3f);
		}else yield return new WaitForSeconds(0.5f);
		isGo2 = true;
		yield return new WaitForSeconds(0.7f);
		SetBegin ();
	}
	

	/// <summary>
	/// Totalcontrol.isBegin enables Update's empty-path spawn shortcut.
	/// </summary>
	private void SetBegin(){
		//save is touch to begin
		Totalcontrol.isBegin=true;
	}
	private Transform getCube(){
		int ID=0;
		ID=UnityEngine.Random.Range(0,Cube.Length-1);
		return (Transform)Transform.Instantiate(Cube[ID]);
	}
}
