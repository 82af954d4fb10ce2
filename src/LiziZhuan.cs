/*
 * Spins and moves an object each frame, deactivating it once the static TimeCount, shared by all
 * instances and added to by each one's Update, exceeds 1 second.
 */
using UnityEngine;

public class LiziZhuan : MonoBehaviour {
    public float MoveSpeed;
    public float RotaSpeed;
    public static float TimeCount = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        TimeCount+=Time.deltaTime;
        if (TimeCount > 1)
        {
              gameObject.SetActive(false);
              
        }
        else
        {
            transform.Rotate(-Vector3.forward * Time.deltaTime * RotaSpeed);
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
        }
      
        
	}
}
