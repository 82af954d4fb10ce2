/*
 * Drives the end-of-level flow through Play: the win panel, the fail panel, the pause panel and
 * the Escape key. It also checks what a win saves through DataBase, which is stars per level, the
 * highest unlocked level and the best score. Each test builds a new Play with its own temporary
 * prefs file, so saved values start from their defaults. Play disables test parallelization for
 * the assembly, which matters because the tests share static flags such as Totalcontrol.isSucess
 * and Shop.LevelId.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests
{
	[Fact]
	public void WinningShowsTheScoreSavesProgressAndGoesHome()
	{
		using (var p = new Play())
		{
			// Item2 is the shop item that WinWithLaser relies on, since the laser button needs a
			// charge.
			p.StartLevel(1, "click Item2");
			p.WinWithLaser();
			Assert.True(Totalcontrol.isSucess);
			Assert.Equal(Play.Position("Title_End"), Play.Position("SuccessTitle"));
			Assert.Equal(Totalcontrol.GameScore.ToString(), Play.Text("Score"));
			Assert.Equal(DataBase.GetBestScore().ToString(), Play.Text("Best"));
			Assert.Equal(1, DataBase.GetStartNum(1));
			Assert.Equal(2, DataBase.GetMaxLevel());
			Assert.Equal(Play.Position("End1"), Play.Position("UpDoor"));
			p.Run("click Home", "wait 1.5");
			Assert.True(MainBgControl.isLevelMen);
			// The "\r" characters are stripped so the expected "\n" matches whatever newline the
			// console writes.
			Assert.Contains("levelBtn_2 (0.00, 0.00, -0.50) blank\n", p.Run("show Level").Replace("\r", ""));
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void AWinScoringBetweenTheTiersGetsTwoStars()
	{
		// The seed 5 sets the ball colours, and ShotAtRun returns null when no two neighbouring
		// balls share the loaded colour, so these shots depend on this seed.
		using (var p = new Play(null, 5))
		{
			p.StartLevel(1, "click Item2");
			p.Run(Play.ShotAtRun(Totalcontrol.Obj_long1), "wait 1");
			p.Run(Play.ShotAtRun(Totalcontrol.Obj_long1), "wait 1");
			p.WinWithLaser();
			// A range is asserted rather than an exact score, so the test pins only the star tier
			// and not the scoring arithmetic.
			Assert.InRange(Totalcontrol.GameScore, 200, 299);
			Assert.Equal(2, DataBase.GetStartNum(1));
		}
	}

	[Fact]
	public void RestartPlaysTheLevelAgainAndContinueOpensTheNextShop()
	{
		using (var p = new Play())
		{
			p.StartLevel(1, "click Item2");
			p.WinWithLaser();
			p.Run("click SuccessRestart", "wait 5");
			Assert.False(Totalcontrol.isSucess);
			// After a restart the chain holds 10 balls again, the same count a fresh level 1
			// starts with.
			Assert.Equal(10, Totalcontrol.ListObjLong1.Count);
			Assert.Equal(Play.Position("Home_Start"), Play.Position("Home"));
			// Key Q adds item stock, which gives the second WinWithLaser a charge after the first
			// win used the bought one.
			p.Run("key Q");
			p.WinWithLaser();
			p.Run("click Continue", "wait 1");
			Assert.Equal(2, Shop.LevelId);
			Assert.True(Shop.isShop);
			Assert.Equal(new Vector3(0, 0, -2), Play.Position("ShopPanel"));
			p.Run("click BtnStart", "wait 2");
			Assert.Equal("2", Play.Text("LevelNum"));
		}
	}

	[Fact]
	public void ContinueAfterTheLastLevelLeavesTheLevelMenu()
	{
		using (var p = new Play())
		{
			p.Run("wait 2");
			// Level 3 is the highest level button in the menu, so Continue from it takes the
			// branch that shows the level menu instead of a shop.
			Shop.LevelId = 3;
			GameObject.Find("Shop").SendMessage("ShowShopCoutinue");
			p.Run("wait 1");
			Assert.False(Shop.isShop);
			Assert.True(MainBgControl.isLevelMen);
			Assert.Equal(12, Play.Position("ShopPanel").x);
		}
	}

	[Fact]
	public void LosingShowsTheFailedPanelWhoseButtonsRestartAndQuit()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			p.Until(() => Totalcontrol.OverNum == 1, 40);
			// OverNum reaching 1 comes before the game-over flag, which is set within the next
			// five seconds.
			Assert.False(Totalcontrol.isGameOver);
			p.Until(() => Totalcontrol.isGameOver, 5);
			Assert.Equal(0, Totalcontrol.OverNum);
			Assert.Equal(5, Totalcontrol.OverNum1);
			// The restart button stays locked while the chain drains, so the click only prints the
			// lock message.
			Assert.Equal("FailedRestart is locked\n", p.Run("click FailedRestart").Replace("\r", ""));
			p.Until(() => Totalcontrol.ListObjLong1.Count == 1, 10);
			p.Run("wait 1.5");
			// The collider is enabled about 1.5 seconds after one ball remains, and from then on
			// the button accepts clicks.
			Assert.True(GameObject.Find("FailedRestart").collider.enabled);
			p.Run("click FailedRestart", "wait 5");
			Assert.False(Totalcontrol.isGameOver);
			Assert.Equal(10, Totalcontrol.ListObjLong1.Count);
			Assert.Equal(12, Play.Position("Failed_pannel").x);
			// The quit button unlocks only after the restarted level fails again, so the wait
			// allows up to 50 seconds.
			p.Until(() => GameObject.Find("FailedQuit").collider.enabled, 50);
			p.Run("click FailedQuit", "wait 1.5");
			Assert.NotNull(GameObject.Find("Level"));
			Assert.True(MainBgControl.isLevelMen);
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void PauseFreezesTheBallsUntilResumeAndOffersRestartAndQuit()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			p.Run("key Escape", "wait 1.5");
			Assert.Equal(Play.Position("ResumeEnd"), Play.Position("Resume"));
			Vector3 head = Totalcontrol.ListObjLong1[0].transform.position;
			p.Run("wait 1");
			// An unchanged head position after a further second shows that the pause freezes the
			// chain.
			Assert.Equal(head, Totalcontrol.ListObjLong1[0].transform.position);
			p.Run("key Escape", "wait 1");
			// isStop stays true for a short while after the resume, then clears within half a
			// second.
			Assert.True(Totalcontrol.isStop);
			p.Run("wait 0.5");
			Assert.False(Totalcontrol.isStop);
			p.Run("click BtnPause", "wait 1.5", "click PauseRestart", "wait 5");
			Assert.False(Totalcontrol.isStop);
			Assert.Equal(10, Totalcontrol.ListObjLong1.Count);
			// Neither the first Escape pause nor the BtnPause pause printed this SDK call; only
			// the Escape after the restart does.
			Assert.DoesNotContain("showTableScreen", p.Output);
			p.Run("key Escape", "wait 1.5");
			Assert.Contains("AndroidSdk.showTableScreen", p.Output);
			p.Run("click PauseQuit", "wait 1.5");
			Assert.NotNull(GameObject.Find("Level"));
			Assert.Equal(Play.Position("QuitStart"), Play.Position("PauseQuit"));
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void EscapeClosesTheBuyPanelBeforeItPausesAndDoesNothingAfterAWin()
	{
		using (var p = new Play())
		{
			p.StartLevel(1, "click Item2");
			p.Run("click BtnCaiDan", "wait 1.5", "key Escape", "wait 1.5");
			Assert.Equal(0, MainBgControl.PauseNum);
			// A y of 8 is the buy panel's off-screen rest, so Escape closed the panel and did not
			// open the pause.
			Assert.Equal(8, Play.Position("BuyItem_pannel").y);
			Assert.False(Totalcontrol.isStop);
			p.WinWithLaser();
			p.Run("key Escape", "wait 1.5");
			Assert.Equal(0, MainBgControl.PauseNum);
		}
	}

	[Fact]
	public void StarsUnlockAndBestScoreOnlyRise()
	{
		using (var p = new Play())
		{
			p.Run("wait 2");
			// Sending ShowSucessful directly, with LevelId, ball count and score set by hand,
			// tests the saving rules without playing a level.
			GameObject panel = GameObject.Find("Sucesfull_pannel");
			Shop.LevelId = 2;
			Totalcontrol.IniternalBallNum = 23;
			Totalcontrol.GameScore = 600;
			panel.SendMessage("ShowSucessful");
			Assert.Equal(3, DataBase.GetStartNum(2));
			Assert.Equal(3, DataBase.GetMaxLevel());
			Shop.LevelId = 1;
			Totalcontrol.GameScore = 399;
			panel.SendMessage("ShowSucessful");
			// A score of 399 on level 1 saves one star, while the maximum level stays at 3 and the
			// best score stays at 600.
			Assert.Equal(1, DataBase.GetStartNum(1));
			Assert.Equal(3, DataBase.GetMaxLevel());
			Assert.Equal(600, DataBase.GetBestScore());
			Shop.LevelId = 2;
			panel.SendMessage("ShowSucessful");
			// Replaying level 2 with the lower score keeps its three stars, so a saved star count
			// never falls.
			Assert.Equal(3, DataBase.GetStartNum(2));
		}
	}
}
