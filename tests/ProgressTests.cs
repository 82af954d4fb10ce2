/*
 * Covers the two-track level, the main-menu SDK calls and the gift offer, and progress that
 * survives into a second Play sharing one prefs file. It also covers the ball-pool XML tool on
 * keys A, B and C, the defaults of saved values, and how chain ids follow inserts and removals.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ATwoTrackLevelRunsAChainOnEachTrack()
	{
		using (var p = new Play())
		{
			// Setting MAXLEVEL unlocks level 3 without winning the levels before it.
			PlayerPrefs.SetInt("MAXLEVEL", 3);
			p.Run("wait 1.5", "click BtnGo", "wait 2.5", "click levelBtn_3", "wait 1.5", "click BtnStart", "wait 2");
			Assert.Equal(2, CreateBalls.DoorNum);
			Assert.Equal(2, Totalcontrol.RushTime);
			Assert.Equal(10, Totalcontrol.ListObjLong1.Count);
			// The second chain starts empty and fills to 10 balls within the next four seconds.
			Assert.Empty(Totalcontrol.ListObjLong2);
			p.Until(() => Totalcontrol.ListObjLong2.Count == 10, 4);
			Assert.True(CreateBalls.isGo1);
			p.Run("wait 4.5");
			Assert.True(Play.Field<float>(Totalcontrol.ListObjLong2[0].GetComponent<SpriteBall>(), "distanced") > 38);
			GameObject shot = Play.Loaded;
			// Takes a ball from the second chain that is not a Push ball as the target.
			GameObject target = Totalcontrol.Obj_long2.First(b => b.transform.position.x > 100.5f && b.name != "Push(Clone)");
			p.Run(Play.Shot(target.transform.position), "wait 1");
			// The shot either joined the second chain or cleared balls and scored, and in both
			// cases it stayed out of the first chain.
			Assert.True(Totalcontrol.ListObjLong2.Contains(shot) || Totalcontrol.GameScore > 0);
			Assert.DoesNotContain(shot, Totalcontrol.ListObjLong1);
			int second = Totalcontrol.ListObjLong2.Count;
			p.Until(() => Totalcontrol.OverNum1 == 4, 30);
			Assert.Equal(second - 1, Totalcontrol.ListObjLong2.Count);
			Assert.DoesNotContain("ERROR", p.Output);
		}
	}

	[Fact]
	public void TheMenusOfferTheGiftEveryThirdVisitAndReachTheSdk()
	{
		using (var p = new Play())
		{
			p.Run("wait 1.5", "key Escape");
			Assert.Contains("AndroidSdk.showExitAD", p.Output);
			for (int visit = 1; visit <= 3; visit++)
			{
				p.Run("click BtnGo", "wait 2.5");
				// The gift SDK call appears only on the third entry to the level menu.
				Assert.Equal(visit == 3, p.Output.Contains("AndroidSdk.showDodingPackage MainMenu"));
				p.Run("key Escape", "wait 2");
				Assert.True(MainBgControl.isMainMen);
				Assert.Equal(Play.Position("LeftEnd"), Play.Position("LeftBg"));
			}
			p.Run("click BtnShare", "click BtnGoogle", "click BtnBack");
			Assert.Contains("AndroidSdk.openShareGame MainMenu\nAndroidSdk.openReview MainMenu\nAndroidSdk.openBack MainMenu", p.Output.Replace("\r", ""));
		}
	}

	[Fact]
	public void ProgressIsReadBackByTheNextRun()
	{
		// Because the file is passed in, Play does not delete it on Dispose, so the second Play
		// reads the first one's progress; the test deletes it at the end.
		string prefs = Path.GetTempFileName();
		using (var p = new Play(prefs))
		{
			p.StartLevel(1, "click Item2", "key Q");
			p.WinWithLaser();
			Assert.True(Totalcontrol.isSucess);
		}
		using (var p = new Play(prefs))
		{
			string shown = p.Run("wait 1.5", "click BtnGo", "wait 2.5", "show Level");
			Assert.Contains("Star1 (-0.40, -2.00, -0.60) LevelStartOn", shown);
			Assert.Contains("Num (0.00, 0.00, -0.60) \"2\"", shown);
			// Traced as 200 default + 203 from key Q − 60 spent on Item2, the drop StartTests sees
			// from 200 to 140.
			Assert.Equal(343, DataBase.GetCoin());
			Assert.Equal(5, DataBase.GetDaoju(DataBase.JIGUANG_NUM));
			Assert.Equal(1, DataBase.GetStartNum(1));
			Assert.Equal(2, DataBase.GetMaxLevel());
			p.Run("click levelBtn_1", "wait 1.5");
			Assert.Equal("343", Play.Text("Coin"));
		}
		File.Delete(prefs);
	}

	[Fact]
	public void TheBallPoolToolMakesWritesAndReadsThePools()
	{
		string written = Path.Combine(Application.dataPath, "Resources", "GameBall.xml");
		// Deleting first ensures the contents read below were written by this run.
		File.Delete(written);
		using (var p = new Play())
		{
			p.Run("key A");
			Assert.All(new[] { TestcreateGame.RandomGameEasy, TestcreateGame.RandomGameMiddle, TestcreateGame.RandomGameHight }, l => Assert.InRange(l.Count, 100, 103));
			Assert.Contains("createXml OK!", p.Run("key B"));
			Assert.Contains("<Hight>" + string.Join(",", TestcreateGame.RandomGameHight) + "</Hight>", File.ReadAllText(written));
			string[] printed = p.Run("key C").Replace("\r", "").Split('\n');
			string shipped = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "BtnPosition", "GameBall.xml"));
			// The 6 skips the length of "<Easy>", and the text up to the next '<' is the Easy
			// list.
			string easy = shipped.Substring(shipped.IndexOf("<Easy>") + 6);
			Assert.Equal(easy.Substring(0, easy.IndexOf('<')).Split(',').Length.ToString(), printed[0]);
			Assert.Contains("<Middle>" + printed[1] + "</Middle>", shipped);
			Assert.Contains("<Hight>" + printed[2] + "</Hight>", shipped);
		}
		File.Delete(written);
	}

	[Fact]
	public void TheBallPoolToolWritesItsFileBeforeThePoolsAreMade()
	{
		string written = Path.Combine(Application.dataPath, "Resources", "GameBall.xml");
		File.Delete(written);
		using (var p = new Play())
		{
			Assert.Contains("createXml OK!", p.Run("key B"));
			// Key B writes the file even when key A has not filled the pools.
			Assert.Contains("<Easy>" + string.Join(",", TestcreateGame.RandomGameEasy) + "</Easy>", File.ReadAllText(written));
			Assert.DoesNotContain("ERROR", p.Output);
		}
		File.Delete(written);
	}

	[Fact]
	public void SavedValuesStartFromTheirDefaults()
	{
		using (var p = new Play())
		{
			// The defaults are music 1, sound 1, max level 1, no stars, 200 coins, no stock and
			// best score 0.
			Assert.Equal(new[] { 1, 1, 1, 0, 200, 0, 0 }, new[] { DataBase.GetMusic(), DataBase.GetSound(), DataBase.GetMaxLevel(), DataBase.GetStartNum(1), DataBase.GetCoin(), DataBase.GetDaoju(DataBase.ZHADAN_NUM), DataBase.GetBestScore() });
			DataBase.SetDaoju(4, 2);
			DataBase.SetDaoju(4, -1);
			// SetDaoju adds to the stock: 2 + (−1) = 1, and index 4 is ZANTING_NUM.
			Assert.Equal(1, DataBase.GetDaoju(DataBase.ZANTING_NUM));
		}
	}

	[Fact]
	public void ChainIdsFollowInsertAndRemoval()
	{
		using (var p = new Play())
		{
			p.StartLevel(1);
			GameObject extra = Totalcontrol.Obj_long1[4];
			Totalcontrol.RefreshLong1(extra);
			Totalcontrol.AddSprite1(extra, -1);
			Assert.Same(extra, Totalcontrol.Obj_long1[0]);
			Totalcontrol.RefreshLong1(Totalcontrol.Obj_long1[2]);
			Assert.Equal(Totalcontrol.ListObjLong1, Totalcontrol.Obj_long1);
			// After each removal and insert, every ball's private id equals its array index.
			for (int i = 0; i < Totalcontrol.Obj_long1.Length - 1; i++)
				Assert.Equal(i, Play.Field<int>(Totalcontrol.Obj_long1[i].GetComponent<SpriteBall>(), "id"));
		}
	}
}
