using UnityEngine;

/// <summary>
/// Holds only angle values; this script does not apply them.
/// </summary>
public class Rotation : MonoBehaviour {
	public float z;
	public float x=270;
	public float y=45;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
