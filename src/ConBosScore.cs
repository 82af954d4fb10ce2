/*
 * Floating combo popup that shows ComBosNum and "+" ComBosScore each frame. It rises at 5 units
 * per second, fades all four meshes by 0.2 alpha per second and destroys itself after 4 s.
 */
using UnityEngine;

public class ConBosScore : MonoBehaviour {

	float lifeTime;

	public tk2dTextMesh tm1;
	public tk2dTextMesh tm2;
	public tk2dTextMesh tm3;
	public tk2dSlicedSprite ts;
	internal int ComBosNum;
	internal int ComBosScore;
	// Use this for initialization
	void Start () {
		lifeTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		tm1.text = ComBosNum.ToString();
		tm2.text ="+"+ ComBosScore.ToString();
		lifeTime+=Time.deltaTime;

		if(lifeTime>4)
		{
			Destroy(gameObject);

		}
		// Drifts back at 1.6 for the first 0.5 s, then forward at 3.6.
		if(lifeTime<0.5f)
		{
			transform.Translate(Vector3.back*Time.deltaTime*1.6f); 

		}
		else{
			transform.Translate(Vector3.forward*Time.deltaTime*3.6f); 
		}
		 
		transform.Translate(Vector3.up*Time.deltaTime*5); 

		tm1.color -= new Color(0,0,0,Time.deltaTime*0.2f);
		tm2.color -= new Color(0,0,0,Time.deltaTime*0.2f);
		tm3.color -= new Color(0,0,0,Time.deltaTime*0.2f);
		ts.color -= new Color(0,0,0,Time.deltaTime*0.2f);

	}
}
