using UnityEngine;

/// <summary>
/// Destroys itself on touching an object tagged "die".
/// </summary>
public class DestoryDie : MonoBehaviour {
	// Use this for initialization
	void Start () {}	
	// Update is called once per frame
	void Update () {}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag =="die"){
			Destroy(this.gameObject);
		}
	}
}
