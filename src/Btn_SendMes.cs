using UnityEngine;

public class Btn_SendMes : MonoBehaviour {

	public string TarName;
	public string FuncName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only forwards the message while a round is in progress, so buttons are inert after a win or
	/// loss.
	/// </summary>
	void SendMessageBtn()
	{
			if(!Totalcontrol.isSucess && !Totalcontrol.isGameOver)
			{

			GameObject target = GameObject.Find(TarName);
			// Find returns null if TarName matches no active object, and SendMessage on it throws.
			target.SendMessage(FuncName);
		}




	}
}
