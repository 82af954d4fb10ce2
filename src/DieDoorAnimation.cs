/*
 * Opens two door halves toward End1 and End2 while Totalcontrol.isSucess is set, and moves them
 * back to star1 and star2 otherwise. isOpenDooring makes each move start only once per change of
 * state, and closing is checked only every tenth frame.
 */
using UnityEngine;

public class DieDoorAnimation : MonoBehaviour {
	
	bool isOpenDooring =false;
	public GameObject UpDoor;
	public GameObject DownDoor;
	public Transform End1;
	public Transform End2;
	public Transform star1;
	public Transform star2;
	bool isOpen = false; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Totalcontrol.isSucess)
			OpenDieDoor();
		else{ 
			if(Time.frameCount%10==0)
				CloseDieDoor();
		}
	}
	private void OpenDieDoor(){
		if(!isOpenDooring){
			isOpenDooring = true;
			MoveToPosition(UpDoor,End1);
			MoveToPosition(DownDoor,End2);        
		}
	}
	private void CloseDieDoor(){
		if(isOpenDooring){
			isOpenDooring = false;
			MoveToPosition(UpDoor,star1);
			MoveToPosition(DownDoor,star2);
		}
	}
	/// <summary>
	/// Builds a straight three-point path through the midpoint and hands it to iTween at speed 3
	/// with linear easing.
	/// </summary>
	private void MoveToPosition(GameObject me,Transform tf){
		Vector3 Start = me.transform.position;
		Vector3 End = tf.position;  
		Vector3[] path = new Vector3[3];
		path[0] = Start;
		path[1] = (Start + End)/2;				
		path[2] = End;
		iTween.MoveTo (me, iTween.Hash("speed",3,"LoopType", iTween.LoopType.none,
			                                                    "EaseType", iTween.EaseType.linear,
			                                                    "OnCompleteTarget", this.gameObject,
			                                                    "OnCompleteParams",me,
			                                                    "path",path));  
	}
}
