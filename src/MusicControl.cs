using UnityEngine;

/// <summary>
/// isControl inverts the rule: with music on, controlled items have their UI sound off and others
/// on; with music off it is the reverse.
/// </summary>
public class MusicControl : MonoBehaviour {

	public bool isControl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame so a settings change takes effect at once without a notification.
		if(DataBase.GetMusic() == 1)
		{
			if(isControl)
			{
				GetComponent<tk2dUISoundItem>().enabled = false;
			}
			else{
				GetComponent<tk2dUISoundItem>().enabled = true;
			}
		}
		else{
			if(isControl)
			{
				GetComponent<tk2dUISoundItem>().enabled = true;
			}
			else{
				GetComponent<tk2dUISoundItem>().enabled = false;
			}
		}

	}
}
