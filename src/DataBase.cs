/*
 * Static helpers that keep settings and progress in PlayerPrefs: music and sound flags, highest
 * level, per-level START values, coins, item stocks and best score. Each getter returns a fixed
 * default when its key is absent. The setters for level, START and best score only ever raise the
 * stored value.
 */
using UnityEngine;

public class DataBase : MonoBehaviour {

	public DataBase()
	{
		
	}

	public static string TOTALCOINNAME = "TOTALCOIN";
	/// <summary>
	/// Coin balance assumed while TOTALCOINNAME has never been written.
	/// </summary>
	public static int InitainCoin = 200;

	public static string CAIDAN_NUM = "CAIDANNUM";
	public static string DAOLIU_NUM = "DAOLIUNUM";
	public static string JIGUANG_NUM = "JIGUANG";
	public static string ZHADAN_NUM = "ZHADANNUM";
	public static string ZANTING_NUM = "ZANTINGNUM";



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//音乐开关状态
	public static  int GetMusic()
	{
		// Defaults to 1, so music counts as on until it is switched.
		return PlayerPrefs.GetInt("MusicState",1);
	}
	public static  void SetMusic(int dex)
	{
		PlayerPrefs.SetInt("MusicState",dex);
	}

	//声音开关状态
	public static  int GetSound()
	{
		return PlayerPrefs.GetInt("SoundState",1);
	}
	public static  void SetSound(int dex)
	{
		PlayerPrefs.SetInt("SoundState",dex);
	}

	//关卡保存
	public static  int GetMaxLevel()
	{
		return PlayerPrefs.GetInt("MAXLEVEL",1);
	}
	public static  void SetMaxLevel(int dex)
	{
		// Only a higher level overwrites the stored one, so SetMaxLevel(3) after 5 leaves 5.
		int g = PlayerPrefs.GetInt("MAXLEVEL",1);
		if(dex>g)
		{
			PlayerPrefs.SetInt("MAXLEVEL",dex);
		}
	}

	//map
	public static  int GetStartNum(int dex)
	{
		return PlayerPrefs.GetInt("START"+dex,0);
	}
	public static  void SetStartNum(int levelDex ,int num)
	{
		int b= PlayerPrefs.GetInt("START"+levelDex,0);
		if(b<num)
		{
			PlayerPrefs.SetInt("START"+levelDex,num);
		}
	}

	//钱管理
	public static  int GetCoin()
	{
		return PlayerPrefs.GetInt(TOTALCOINNAME,InitainCoin);
	}
	public static  void AddCoin(int dex)
	{
		int Num = PlayerPrefs.GetInt(TOTALCOINNAME,InitainCoin);
		PlayerPrefs.SetInt(TOTALCOINNAME,Num+dex);
	}
	public static  void ConstCoin(int dex)
	{
		int Num = PlayerPrefs.GetInt(TOTALCOINNAME,InitainCoin);
		PlayerPrefs.SetInt(TOTALCOINNAME,Num-dex);
	}

	//道具信息管理
	public static  int GetDaoju(string mes)
	{
		return PlayerPrefs.GetInt(mes,0);

	}
	public static  void SetDaoju(int Itemid ,int num)
	{
		string key = string.Empty;

		// Maps the item id to its stock key: 0 CAIDAN_NUM, 1 DAOLIU_NUM, 2 JIGUANG_NUM, 3
		// ZHADAN_NUM, 4 ZANTING_NUM.
		switch(Itemid)
		{
			case 0://彩弹
			{
				key = CAIDAN_NUM;
			}break;
			case 2://激光
			{
				key = JIGUANG_NUM;
			}break;
			case 1://导流
			{
				key = DAOLIU_NUM;
			}break;
			case 3://炸弹
			{
				key = ZHADAN_NUM;
			}break;
			case 4://暂停
			{
				key = ZANTING_NUM;
			}break;
		}
		int dex = PlayerPrefs.GetInt(key,0);
		// Adds to the current stock: id 2 with num 5 over a stored 3 leaves 8.
		PlayerPrefs.SetInt(key,(num+dex));
	}
	public static  void ConstDaoju(string mes)
	{
		int b= PlayerPrefs.GetInt(mes,0);
		// Uses up one item of the given key.
		PlayerPrefs.SetInt(mes,b-1);
	}

	//最高记录
	public static  int GetBestScore()
	{
		return PlayerPrefs.GetInt("BESTSCORE",0);
	}
	public static  void SetBestScore(int score)
	{
		int g = PlayerPrefs.GetInt("BESTSCORE",0);
		if(score>g)
		{
			PlayerPrefs.SetInt("BESTSCORE",score);
		}
	}

}
