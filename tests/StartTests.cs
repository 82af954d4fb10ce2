/*
 * Walks from launch through the level menu and shop into play. It checks the menu's slide-in and
 * its locked levels, what the shop charges, the level file's values under a comma-decimal culture,
 * the three-of-a-colour clear, and the loaded-ball swap and cannon move. Each test uses a fresh
 * Play, so only level 1 is open and coins start at 200.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchSlidesTheMenuInAndCreatesThePanels()
	{
		using (var p = new Play())
		{
			p.Run("wait 2");
			Assert.Contains("AndroidSdk.ShowAll", p.Output);
			// The third argument compares to three decimal places, which allows for small float
			// error in the slide animation.
			Assert.Equal(0, Play.Position("MenuPanel").z, 3);
			Assert.Equal(-1, Play.Position("BtnGo").y, 3);
			foreach (string panel in new[] { "Level", "Shop", "BuyItem_pannel", "Failed_pannel", "Sucesfull_pannel", "Pause_pannel" })
				Assert.NotNull(GameObject.Find(panel));
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void GoOpensTheLevelMenuWithOnlyTheFirstLevelOpen()
	{
		using (var p = new Play())
		{
			string shown = p.Run("wait 1.5", "click BtnGo", "wait 2.5", "show Level");
			Assert.Equal(-6, Play.Position("LeftBg").x, 3);
			Assert.Contains("Num (0.00, -1.50, -0.60) \"1\"", shown);
			Assert.Contains("levelBtn_2 (0.00, 0.00, -0.50) blank [locked]", shown);
			Assert.Contains("levelBtn_3 (0.00, 1.50, -0.50) blank [locked]", shown);
			// Clicking a locked level button only prints a message.
			Assert.Equal("levelBtn_3 is locked\n", p.Run("click levelBtn_3").Replace("\r", ""));
			Assert.Equal(Play.Position("levelBtn_1"), Play.Position("MaxLevel"));
		}
	}

	[Fact]
	public void TheShopSellsAnItemAndItsStartBeginsTheLevel()
	{
		using (var p = new Play())
		{
			p.Run("wait 1.5", "click BtnGo", "wait 2.5", "click levelBtn_1", "wait 1.5");
			Assert.Equal(new Vector3(0, 0, -2), Play.Position("ShopPanel"));
			p.Run("click Item2", "click Item2");
			// Two clicks on Item2 cost 60 coins in total (200 → 140) but still give a JiguanNum of
			// 1.
			Assert.Equal("140", Play.Text("Coin"));
			Assert.Equal(1, PropControl.JiguanNum);
			p.Run("click BtnStart", "wait 2");
			Assert.Null(GameObject.Find("Level"));
			Assert.Equal("1", Play.Text("LevelNum"));
			// A fresh level 1 chain has nine coloured balls, which with its Push ball makes the 10
			// checked in other tests.
			Assert.Equal(9, Totalcontrol.ListObjLong1.Count(b => b.name != "Push(Clone)"));
			p.Run("wait 3");
			Vector3 head = Totalcontrol.ListObjLong1[0].transform.position;
			p.Run("wait 1");
			Assert.True((Totalcontrol.ListObjLong1[0].transform.position - head).magnitude > 0.5f);
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void TheLevelFileReadsTheSameUnderACommaDecimalLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under de-DE, "1.5" would parse as fifteen if the level file were read with the current
		// culture, and the finally block restores the culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (var p = new Play())
			{
				p.StartLevel(1);
				Assert.Equal(new[] { 1.5f, 2, 13 }, new[] { CreateBalls.GameRunSpeed, Totalcontrol.RushTime, Play.Field<float>(GameObject.Find("Road").GetComponent<CreateBalls>(), "SpaceTime") });
			}
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void AShotJoinsTheChainAndThreeOfAColourClear()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			GameObject shot = Play.Loaded;
			int before = Totalcontrol.ListObjLong1.Count;
			p.Run(Play.ShotAtRun(Totalcontrol.Obj_long1), "wait 1");
			Assert.True(Totalcontrol.GameScore >= 60);
			Assert.Equal(Totalcontrol.GameScore.ToString(), Play.Text("ScoreNum"));
			Assert.True(Totalcontrol.ListObjLong1.Count <= before - 2);
			// The fired ball was destroyed in the clear, which Unity's == reports as null.
			Assert.True(shot == null);

			GameObject next = Play.Loaded;
			GameObject other = Totalcontrol.Obj_long1.First(b => b.name != next.name && b.name != "Push(Clone)");
			before = Totalcontrol.ListObjLong1.Count;
			// A shot at a ball of another colour cannot clear, so the loaded ball joins the chain
			// and its id matches its list index.
			p.Run(Play.Shot(other.transform.position), "wait 0.6");
			Assert.Contains(next, Totalcontrol.ListObjLong1);
			Assert.Equal(Totalcontrol.ListObjLong1.IndexOf(next), Play.Field<int>(next.GetComponent<SpriteBall>(), "id"));
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void TheLoadedBallSwapsAndTheCannonMoves()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			GameObject loaded = Play.Loaded, next = Play.Field<GameObject>(GameObject.Find("ShootBall").GetComponent<ShootBall>(), "gameball2");
			p.Run("click BtnChange", "wait 0.5");
			Assert.Same(next, Play.Loaded);
			Assert.Equal(Play.Position("First"), Play.Loaded.transform.position);
			// The swap moves gameball2 into the loaded slot and the old loaded ball into
			// gameball3.
			Assert.Same(loaded, Play.Field<GameObject>(GameObject.Find("ShootBall").GetComponent<ShootBall>(), "gameball3"));
			p.Run("click PaoPos1");
			Assert.Equal(Play.Position("PaoPos1"), Play.Position("Cannon"));
			GameObject shot = Play.Loaded;
			p.Run("shoot 98.2 12", "wait 0.1");
			// After the cannon moves to PaoPos1, the shot ball's x stays below 98.5 a tenth of a
			// second later.
			Assert.True(shot.transform.position.x < 98.5f);
		}
	}
}
