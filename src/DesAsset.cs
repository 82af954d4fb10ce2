using UnityEngine;

public class DesAsset : MonoBehaviour {

	//Asset
	public GameObject GameAssests;
	//levelmenu
	public static GameObject LevelMenu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//销毁游戏资源
	public static void DestroyAss(){
        // Both objects are found by name, so the names set at instantiation must stay "Road" and
        // "GameAssest".
        GameObject go = GameObject.Find("Road");
		GameObject ass=GameObject.Find("GameAssest");
		Destroy(go);
		Destroy(ass);
		
	}
	//显示关卡
	public static void ShowLevel(){
		// LevelMenu is static and must be assigned elsewhere before this is called.
		LevelMenu.gameObject.SetActive(true);
	}
	void AddAssest(){
		GameObject go=(GameObject)Instantiate(GameAssests,new Vector3(100,0,0),transform.rotation);
		go.name="GameAssest";
	}	
}
