/*
 * Keeps startObj and endObj pinned to startP and endP on every frame, then destroys its own
 * GameObject 2.7 s after Start.
 */
using UnityEngine;

public class Splineroad : MonoBehaviour {
	
	public GameObject startObj;
	public GameObject endObj;
	
	[HideInInspector]
	internal  Vector3 startP;
	[HideInInspector]
	internal  Vector3 endP;
	
	void Start () {
		startObj.transform.position = startP;
		// Both start at startP, and the first Update moves endObj to endP.
		endObj.transform.position = startP;
		
		Invoke("Des",2.7f);
	}
	
	void Update () {
		startObj.transform.position = startP;
		
		endObj.transform.position = endP;
	}
	
	void Des(){
		Destroy(gameObject);
	}
}
