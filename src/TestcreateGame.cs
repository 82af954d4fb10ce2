/*
 * Builds ball colour sequences. Key A fills three static lists, B also writes them to GameBall.xml
 * under the Resources folder, and C reads a GameBall asset back and prints its parts. The lists
 * are static and never cleared, so once filled they are reused by later presses.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class TestcreateGame : MonoBehaviour {


	public GameObject[] balls;	
	public static List<int> RandomGameEasy = new List<int>();
	public static List<int> RandomGameMiddle = new List<int>();
	public static List<int> RandomGameHight = new List<int>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.A))
		{
			CreateTxt();
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
			CreateXml();
		}
		if(Input.GetKeyDown(KeyCode.C))
		{
			GetXml();
		}
	}

	void CreateTxt()
	{

	 // Adds runs of one colour index (0 to 4) until at least 100 entries exist. Integer
	 // Random.Range excludes its max, so Easy runs are 1 to 4 long, Middle runs 1 to 2 and High
	 // runs always 1. Easy can reach 103 entries.
	 while(RandomGameEasy.Count<100)
		{
			int runLength = UnityEngine.Random.Range(1,5);
			int dexnum = UnityEngine.Random.Range(0,5);
			for(int i = 0 ; i <runLength ;i++)
			{
				RandomGameEasy.Add(dexnum); 
			}
		}
		while(RandomGameMiddle.Count<100)
		{
			int runLength = UnityEngine.Random.Range(1,3);
			int  dexnum = UnityEngine.Random.Range(0,5);
			for(int i = 0 ; i<runLength ; i++)
			{
				RandomGameMiddle.Add(dexnum);
			}
		}
		while(RandomGameHight.Count<100)
		{
			int runLength = UnityEngine.Random.Range(1,2);
			int dexnum = UnityEngine.Random.Range(0,5);
			for(int i = 0 ; i<runLength ; i++)
			{
				RandomGameHight.Add(dexnum);
			}
		}
	}
	

	//在工作文件夹中创建工作表
	void CreateXml()
	{
		CreateTxt();
		string writePath = Application.dataPath + "/Resources/" + "GameBall.xml";
		 // An existing file is never overwritten; delete it to write new lists.
		 if(!System.IO.File.Exists(writePath))
         {
		
			XmlDocument writer = new XmlDocument();
			XmlElement root = writer.CreateElement("Balls");
			
			XmlElement EasyParent = writer.CreateElement("Easy");
			XmlElement MiddleParent = writer.CreateElement("Middle");
			XmlElement HightParent = writer.CreateElement("Hight");
			
			// Each list becomes one comma-joined string: runs of 3, then 1, then 4 give "3,3,1,4".
			EasyParent.InnerText =RandomGameEasy[0].ToString();
			for(int i = 1 ; i <RandomGameEasy.Count ; i++)
			{
				EasyParent.InnerText = EasyParent.InnerText+","+RandomGameEasy[i].ToString();
			}
			MiddleParent.InnerText = RandomGameMiddle[0].ToString();
			for(int i = 1 ; i <RandomGameMiddle.Count ; i++)
			{
				MiddleParent.InnerText = MiddleParent.InnerText+","+RandomGameMiddle[i].ToString();
			}
			HightParent.InnerText =RandomGameHight[0].ToString();
			for(int i = 1 ; i <RandomGameHight.Count ; i++)
			{
				HightParent.InnerText =HightParent.InnerText+","+RandomGameHight[i].ToString();
			}
			
			root.AppendChild(EasyParent);
			root.AppendChild(MiddleParent);
			root.AppendChild(HightParent);
			writer.AppendChild(root);
			writer.Save(writePath);
			
			Debug.Log("createXml OK!");
		 }
	}
	


	public void GetXml()
	{
		// Reads the text asset BtnPosition/GameBall through Resources, and ToString yields its
		// text.
		string strXML = Resources.Load ("BtnPosition/GameBall").ToString();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(strXML);
		
		XmlNodeList Ballnodelist = doc.SelectSingleNode("Balls").    /// 首先读取根名
			ChildNodes; 	    /// 读取根名下的全部子名

		// Children are read by position, in the order CreateXml appends them: Easy, Middle, Hight.
		string mesEasy = Ballnodelist[0].InnerText;

			string[] subMesEasy = mesEasy.Split(',');    /// 这个数组记录每一个关卡下的数据

		// Prints the number of Easy entries, which is at least 100 for a file written by
		// CreateXml.
		print(subMesEasy.Length);
		
		string mesMiddle = Ballnodelist[1].InnerText;

		print(mesMiddle);
		string mesHight = Ballnodelist[2].InnerText;
		print(mesHight);
	}


}
