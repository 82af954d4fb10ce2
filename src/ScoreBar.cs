using UnityEngine;

public class ScoreBar : MonoBehaviour {
	public tk2dTextMesh LevelText;
	public tk2dTextMesh ScoreText;
	// Use this for initialization
	void Start () 
	{
		LevelText.text = Shop.LevelId.ToString ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rewritten every frame so score changes show at once.
		ScoreText.text = Totalcontrol.GameScore + "";
	
	}
}
