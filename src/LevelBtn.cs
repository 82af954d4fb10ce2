/*
 * Drives one level-select button: it reads its level number from its own object name, shows it as
 * unlocked or locked against DataBase.GetMaxLevel(), draws 0 to 3 stars from DataBase.GetStartNum,
 * and brightens a highlight while held. Update reapplies that state every frame, so changes to
 * saved progress show without reloading. The button at the highest reached level moves the shared
 * "MaxLevel" marker onto itself and, in Start, scrolls "Content" toward itself. GoToShop plays an
 * effect and then asks the "Shop" object to show this level, guarded by Shop.isShop.
 */
using UnityEngine;
using System.Collections;

public class LevelBtn : MonoBehaviour {
    private int levelId;
    public tk2dSlicedSprite MyState;
    public tk2dTextMesh LeveNum;
    public tk2dSlicedSprite Start1, Start2, Start3;
    private bool isDown = false;
    public int a;
    public float y;
    public tk2dSlicedSprite LightBgClone;
	// Use this for initialization
	void Start () {
        LightBgClone.color = new Color(1, 1, 1, 0);
        y = transform.position.y;
        // The name must be "levelBtn_" followed by an integer, e.g. "levelBtn_7" gives 7; any
        // other suffix makes int.Parse throw.
        levelId = int.Parse(gameObject.name.Replace("levelBtn_", string.Empty));
        if (DataBase.GetMaxLevel() == levelId)
        {
            GameObject go1 = GameObject.Find("MaxLevel");
            go1.transform.position = transform.position;
            if (y > 0)
            {
                GameObject go = GameObject.Find("Content");
                // Only buttons above the origin scroll the list, and the offset is capped at 43.3,
                // so y = 20 gives 20 and y = 50 gives 43.3.
                if (y < 43.3)
                {
                    go.transform.localPosition = new Vector3(0, y, 0);
                }
                else
                {
                    go.transform.localPosition = new Vector3(0, 43.3f, 0);
                	}
        	}

    	}		
	}
	
	// Update is called once per frame
	void Update () {
        if (isDown)
        {
           
            // Alpha rises 0.02 per frame while held, so from OnUp's reset to 0 it reaches full
            // opacity after about 50 frames.
            LightBgClone.color += new Color(0, 0, 0, 0.02f);
        }
        IniternialStart();
	}
    void OnDown()
    {
        // Presses are ignored while a shop is open, so the highlight never starts then.
        if (!Shop.isShop)
        {
            isDown=true;
            
        }
    }
    void OnUp()
    {
        isDown = false;
        LightBgClone.color = new Color(1, 1, 1, 0);
    }
     
    IEnumerator GoToShop()
    {
        if (!Shop.isShop)
        {
            MainBgControl.isColse = true;
            Shop.isShop = true;
            GameObject prefab1 = Resources.Load("Other/flare 24") as GameObject;
            Instantiate(prefab1, transform.position, transform.rotation);
            // The shop is shown 0.7 s after the effect and isColse is cleared 1.7 s later;
            // Shop.isShop is left true here.
            yield return new WaitForSeconds(0.7f);
            GameObject go = GameObject.Find("Shop");
            go.SendMessage("ShowShop", levelId);
            yield return new WaitForSeconds(1.7f);
            MainBgControl.isColse = false;
            
        }
       
    }
    private void IniternialStart()
    {

        if (DataBase.GetMaxLevel() == levelId)
        {
            GameObject go1 = GameObject.Find("MaxLevel");
            go1.transform.position = transform.position;
        }
        
        if (DataBase.GetMaxLevel() >= levelId)
        {

            MyState.spriteId = MyState.GetSpriteIdByName("LevelStateOn");
            LeveNum.text = levelId.ToString();
            collider.enabled = true;
        }
        else
        {
            LeveNum.text = string.Empty;
            collider.enabled = false;
            MyState.spriteId = MyState.GetSpriteIdByName("LevelStateOff");
        }

        // Star count: 0 hides all three, 1 to 3 lights that many from the left, and any other
        // value keeps the previous sprites.
        a = DataBase.GetStartNum(levelId);

        switch (a)
        {
            case 0:
                Start1.gameObject.SetActive(false);
                Start2.gameObject.SetActive(false);
                Start3.gameObject.SetActive(false);
                break;
            case 1:
                Start1.gameObject.SetActive(true);
                Start2.gameObject.SetActive(true);
                Start3.gameObject.SetActive(true);
                Start1.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                Start2.spriteId = Start1.GetSpriteIdByName("LevelStartOff");
                Start3.spriteId = Start1.GetSpriteIdByName("LevelStartOff");
                break;
            case 2:
                Start1.gameObject.SetActive(true);
                Start2.gameObject.SetActive(true);
                Start3.gameObject.SetActive(true);
                Start1.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                Start2.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                Start3.spriteId = Start1.GetSpriteIdByName("LevelStartOff");
                break;
            case 3:
                Start1.gameObject.SetActive(true);
                Start2.gameObject.SetActive(true);
                Start3.gameObject.SetActive(true);
                Start1.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                Start2.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                Start3.spriteId = Start1.GetSpriteIdByName("LevelStartOn");
                break;
            default:
                
                break;
        }
    }
    
}
