/*
 * Gives a particle object a random yaw and a random spin direction, then each frame spins it about
 * its local forward axis and moves it up locally. After desTime seconds its emitter stops
 * emitting.
 */
using UnityEngine;

public class ParticlControl : MonoBehaviour {

	// Use this for initialization

	public float desTime = 2;
	public float MoveSpeed = 1;
	public float RotationSpeed = 1;
	int SpeedDir =1;
	void Start () {
		transform.eulerAngles = new Vector3(0,Random.Range(0,360),0);

		if(Random.Range(0,2)>=1)
		{
			SpeedDir =-1;
		}

		Invoke("des",desTime);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward*Time.deltaTime*RotationSpeed*SpeedDir);
		transform.Translate(Vector3.up*Time.deltaTime*MoveSpeed);

	}

	void des()
	{
		transform.particleEmitter.emit= false;
	}

}
