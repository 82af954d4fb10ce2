using UnityEngine;

public class LeveData : MonoBehaviour {

 //读取总硬币数量    
    public tk2dTextMesh TotalCoin;
    //单例化
    public static LeveData ld;
    // Use this for initialization
    void Start()
    {
        // Assigned in Start, so other scripts can use ld only after this object has started.
        ld = this;
        ShowTotalCoin();
    }

    public void ShowTotalCoin()
    {
        TotalCoin.text = DataBase.GetCoin().ToString();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
