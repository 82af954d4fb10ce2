using UnityEngine;

public class ChoiceDaoJu : MonoBehaviour {

	//关联道具ID
	public int DaoJuId;
	
	public GameObject Shoppanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//购买道具
	void BuyDaoJu(){
		// The shop panel needs a BuyDaoju method that takes this item id.
		Shoppanel.SendMessage("BuyDaoju",DaoJuId);
	}
	
}
