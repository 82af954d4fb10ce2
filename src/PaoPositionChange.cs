using UnityEngine;

public class PaoPositionChange : MonoBehaviour {
     public GameObject Pao;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Changeposition()
	{
		// Moves Pao onto this object's position.
		Pao.transform.position = this.transform.position;
	}
}
