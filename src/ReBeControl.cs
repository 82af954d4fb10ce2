/*
 * Pulses the sprite's alpha. During the first half of Alltime it fades at speed per second, during
 * the second half it rises again, and at the end it resets to opaque white.
 */
using UnityEngine;

public class ReBeControl : MonoBehaviour {

	public tk2dSlicedSprite my;
	private float timeCount;
	public float Alltime;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeCount += Time.deltaTime;
		if (timeCount > Alltime) 
		{
			timeCount=0;
			my.color=new Color(1,1,1,1);	
		}
		else if (timeCount > Alltime/2) 
		{
			my.color+=new Color(0,0,0,Time.deltaTime*speed);	
		}else
		{
			my.color-=new Color(0,0,0,Time.deltaTime*speed);	
		}
	}
}
