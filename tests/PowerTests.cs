/*
 * Exercises the in-level power items through the PropControl HUD. The tests cover the rainbow and
 * bomb balls, the laser, rewind and stop, the buy panel, the gift and coin callbacks, and the
 * order in which free items and stock are spent. Head reads the front ball's private "distanced"
 * field to measure how far the chain has moved along its track.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
	/// <summary>
	/// The lookup runs on every access, so it always finds the component in the scene the current
	/// Play built.
	/// </summary>
	static PropControl Hud { get { return GameObject.Find("Anchor (LowerCenter)").GetComponent<PropControl>(); } }
	static float Head { get { return Play.Field<float>(Totalcontrol.ListObjLong1[0].GetComponent<SpriteBall>(), "distanced"); } }

	[Fact]
	public void RainbowAndBombReplaceTheLoadedBallAndClear()
	{
		using (var p = new Play())
		{
			// Item0 and Item3 supply the rainbow and bomb balls that are fired below.
			p.StartLevel(1, "click Item0", "click Item3");
			p.Run("click BtnCaiDan", "wait 0.2");
			Assert.Equal("Caidan(Clone)", Play.Loaded.name);
			Assert.False(Hud.PropCaiDanOnce.activeSelf);
			// Default stock is 0, and once the free rainbow is used the counter shows "+" instead
			// of a number.
			Assert.Equal("+", Hud.CaiDanMesh.text);
			p.Run(Play.Shot(Totalcontrol.ListObjLong1[2].transform.position), "wait 1");
			Assert.True(Totalcontrol.GameScore >= 60);
			Assert.DoesNotContain(Totalcontrol.ListObjLong1, b => b.name == "Caidan(Clone)");

			p.Run("click BtnZhaDan", "wait 0.2");
			Assert.Equal("ZhaDan(Clone)", Play.Loaded.name);
			int before = Totalcontrol.ListObjLong1.Count, score = Totalcontrol.GameScore;
			p.Run(Play.Shot(Totalcontrol.ListObjLong1[1].transform.position), "wait 1");
			Assert.True(Totalcontrol.ListObjLong1.Count <= before - 2);
			Assert.True(Totalcontrol.GameScore > score);
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void TheLaserKillsBallsUnderTheHeldMouseUntilItsHitsRunOut()
	{
		using (var p = new Play())
		{
			PlayerPrefs.SetInt("MAXLEVEL", 2);
			p.StartLevel(2, "click Item2");
			p.Run("click BtnShanDian", "wait 1");
			Assert.True(GameObject.Find("DirctSprite").activeSelf);
			tk2dSlicedSprite sight = GameObject.Find("DirctSprite").GetComponent<tk2dSlicedSprite>();
			Assert.Equal("LightOff", sight.collection[sight.spriteId]);
			GameObject[] chain = Totalcontrol.ListObjLong1.ToArray();
			Assert.Equal(14, chain.Length);
			p.Run(Play.Shot(Play.OnTrack) + " 15");
			Assert.False(DirectShow.isLightHit);
			// Destroyed balls compare equal to null through Unity's == operator, while the array
			// copy keeps their references, so the nulls count the kills out of 14.
			Assert.InRange(chain.Count(b => b == null), 11, 12);
			Assert.Contains(chain, b => b != null && b.name != "Push(Clone)");
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void RewindAndStopHoldTheChainsForFiveSecondsAndExcludeEachOther()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			p.Run("key Q", "click BtnDaoLiu", "wait 1");
			float head = Head;
			// Stop clicked during a rewind is refused: isRunFardStop stays false and the stop
			// stock stays at 5.
			p.Run("click BtnZanTing", "wait 3");
			Assert.True(Head < head - 1);
			Assert.False(Totalcontrol.isRunFardStop);
			Assert.Equal(5, DataBase.GetDaoju(DataBase.ZANTING_NUM));
			// At about 5.2 seconds after the rewind began (1 + 3 + 1.2), the chain moves forward
			// again.
			p.Run("wait 1.2");
			head = Head;
			p.Run("wait 1");
			Assert.True(Head > head);
			p.Run("click BtnZanTing", "wait 0.2");
			head = Head;
			p.Run("wait 4.5");
			// While stop is on, the head drifts less than 0.3 over 4.5 seconds and moves again
			// about a second later.
			Assert.True(Head - head < 0.3f);
			p.Run("wait 1");
			Assert.True(Head > head);
			Assert.Equal("4", Hud.ZanTingMesh.text);
		}
	}

	[Fact]
	public void TheBuyPanelSellsThreeForCoinsOrAsksTheSdk()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			p.Run("click BtnDaoLiu", "wait 1.5");
			Assert.Equal(new Vector3(0, 0, -2), Play.Position("BuyItem_pannel"));
			Assert.Contains("Price (0.00, 0.00, -2.10) \"80\"", p.Run("show BuyItem_pannel"));
			Assert.True(Totalcontrol.isStop);
			p.Run("click BtnBuy", "wait 1.5");
			// With zero stock the click opens the buy panel, and buying takes the shown price of
			// 80 from the default 200 coins.
			Assert.Equal(120, DataBase.GetCoin());
			Assert.Equal(3, DataBase.GetDaoju(DataBase.DAOLIU_NUM));
			Assert.Equal("3", Hud.DaoLiuMesh.text);
			Assert.Equal(8, Play.Position("BuyItem_pannel").y);
			Assert.False(Totalcontrol.isStop);

			p.Run("click BtnShanDian", "wait 1.5", "click BtnBuy", "wait 1.5");
			// The laser purchase takes the remaining 120 coins down to 0.
			Assert.Equal(0, DataBase.GetCoin());
			p.Run("click BtnCaiDan", "wait 1.5", "click BtnBuy");
			// With 0 coins, BtnBuy calls the SDK payment instead, and the stock stays unchanged.
			Assert.Contains("AndroidSdk.showDodingPay BuyItem_pannel", p.Output);
			Assert.Equal(0, DataBase.GetDaoju(DataBase.CAIDAN_NUM));
			p.Run("click BtnClose", "wait 1.5");
			Assert.Equal(8, Play.Position("BuyItem_pannel").y);
			p.Run("click BtnZhaDan", "wait 1.5", "key Escape", "wait 1.5");
			Assert.Equal(8, Play.Position("BuyItem_pannel").y);
			Assert.False(Totalcontrol.isStop);
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void GiftAndCoinCallbacksAddItemsAndCoins()
	{
		using (var p = new Play())
		{
			p.Run("wait 2");
			// The five counts go to the items in the order the assert lists them, and the last
			// value is added to coins: 200 + 50 = 250.
			GameObject.Find("MainMenu").SendMessage("GetPackageResult", "1,2,3,4,5,50");
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { DataBase.CAIDAN_NUM, DataBase.DAOLIU_NUM, DataBase.JIGUANG_NUM, DataBase.ZHADAN_NUM, DataBase.ZANTING_NUM }.Select(DataBase.GetDaoju));
			Assert.Equal("250", Play.Text("Coin"));
			p.Run("key Q");
			Assert.Equal(6, DataBase.GetDaoju(DataBase.CAIDAN_NUM));
			// Key Q adds 5 rainbows (1 → 6) and 203 coins (250 → 453).
			Assert.Equal("453", Play.Text("Coin"));
			GameObject.Find("BuyItem_pannel").SendMessage("GetCoin", "100");
			Assert.Equal("553", Play.Text("Coin"));
		}
	}

	[Fact]
	public void AFreeItemGoesBeforeStockAndNoneIsUsedDuringTheLaser()
	{
		using (var p = new Play())
		{
			p.StartLevel(1, "click Item3", "click Item2", "key Q");
			// The 6 is the free bomb plus the stock of 5, and the click spends the free bomb
			// first, leaving the stock at 5.
			Assert.Equal("6", Hud.ZhaDanMesh.text);
			p.Run("click BtnZhaDan");
			Assert.Equal(0, PropControl.ZhadanNum);
			Assert.Equal(5, DataBase.GetDaoju(DataBase.ZHADAN_NUM));
			Assert.False(Hud.PropZhaDanOnce.activeSelf);
			Assert.Equal("5", Hud.ZhaDanMesh.text);
			p.Run("click BtnShanDian", "click BtnCaiDan", "wait 0.5");
			// While the laser is active, the rainbow click neither takes stock nor loads the
			// rainbow ball.
			Assert.Equal(5, DataBase.GetDaoju(DataBase.CAIDAN_NUM));
			Assert.NotEqual("Caidan(Clone)", Play.Loaded.name);
		}
	}
}
