using UnityEngine;

public class DestroyScore : MonoBehaviour {
	float DelayTime=0f;
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {
			// Makes the score text drift upward and fade out. Alpha goes down at 1 per second, so
			// the text is almost clear when it is destroyed after 1 s.
			DelayTime+=Time.deltaTime;
			//If it has lived for more than 1s, destroy it
			if(DelayTime>1f){
				Destroy(this.gameObject);
			}
			transform.Translate(Vector3.up*Time.deltaTime*0.6f);
			GetComponent<tk2dTextMesh>().color-=new Color(0,0,0,Time.deltaTime);
	}
}
