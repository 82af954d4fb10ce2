/*
 * Carries a ball from where it stands to endObj along a spline spawned for the trip. initialize,
 * called once endObj is set, clones the splie prefab, gives its Splineroad the start and end
 * points and turns on isBegin 0.01 s later. Update then steps the ball along that spline each
 * frame, and Des removes the spline after 1.5 s.
 */
using UnityEngine;

public class BallCheckin : MonoBehaviour {

	int idr = 1;
	float tf;
	CurvySpline main;
	internal bool isBegin = false;//仅游戏开始 球入口处弹动时 控制其向指定方向移动

	public GameObject splie;
	GameObject go;
	Vector3 startPos;
	public GameObject endObj;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Without a target the ball has nowhere to go, so it removes itself.
		if(endObj == null)
		{
			Destroy(gameObject);
			return;
		}
		if(Totalcontrol.isGameOver)
		{
			transform.parent = endObj.transform;
			transform.localPosition = Vector3.zero;
		}

		if(gameObject.name == "qius")
		{
			transform.localEulerAngles = new Vector3(0,transform.localEulerAngles.y,0);
		}
		else{
			transform.localEulerAngles = new Vector3(0,90,transform.localEulerAngles.z);
		}

		// Keeps the spline's end on endObj in case the target moves.
		if(go != null)
		{
			go.GetComponent<Splineroad>().endP = endObj.transform.position;
		}

		if(isBegin)
		{
			// MoveBy advances tf and idr by reference, and Clamp holds the ball at the spline's
			// end. Each frame queues another Des, but the first one, 1.5 s in, clears isBegin and
			// so ends the queuing.
			transform.position = main.MoveBy(ref tf ,ref idr ,5*Time.deltaTime , CurvyClamping.Clamp);
			Invoke("Des",1.5f);
		}
	}

	internal void initialize()
	{
		startPos = transform.position;
		 go = (GameObject)Instantiate(splie,transform.position,transform.rotation);
		main = go.GetComponent<CurvySpline>();
		
		go.GetComponent<Splineroad>().startP = startPos;
		go.GetComponent<Splineroad>().endP = endObj.transform.position;		
		Invoke("OpenBigin",0.01f);

	}

	void OpenBigin()
	{
		isBegin = true;


	}

	void Des()
	{
		isBegin = false;	
		Destroy(go);
	}


}
