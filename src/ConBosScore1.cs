/*
 * Short combo popup that shows the count and "+" score. It slides back at 2 units per second,
 * grows by 0.3 per axis per second, fades by 0.6 alpha per second and is destroyed after 1.2 s.
 */
using UnityEngine;

public class ConBosScore1 : MonoBehaviour {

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

		if(lifeTime>1.2f)
		{
			Destroy(gameObject);
			
		}

		transform.Translate(Vector3.back*Time.deltaTime*2); 

		// Over the 1.2 s life a scale of 1 grows to about 1.36, and an alpha of 1 falls to about
		// 0.28.
		transform.localScale += new Vector3(Time.deltaTime*0.3f,Time.deltaTime*0.3f,Time.deltaTime*0.3f);

		tm1.color -= new Color(0,0,0,Time.deltaTime*0.6f);
		tm2.color -= new Color(0,0,0,Time.deltaTime*0.6f);
		tm3.color -= new Color(0,0,0,Time.deltaTime*0.6f);
		ts.color -= new Color(0,0,0,Time.deltaTime*0.6f);

	}
}
