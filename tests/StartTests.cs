/*
 * Checks Main right after a start on a fresh folder: the copied bundled database, per-attitude
 * doll totals, stars turning into badges, match-up levels, the permission step and loading each
 * scene. Saved values are read back from mixie.db or seen after restarts on the same folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsTheBundledDatabaseIntoAFreshFolder()
	{
		using (Play play = new Play())
		{
			Main main = Main.getInstnace();
			Assert.Equal(45, main.getMixieCollection().Count);
			Assert.Equal(9, main.getAttitudeData().Count(a => a != null));
			Assert.Equal("Pop and Swap", main.getText("popSwap"));
			Assert.True(main.getFirstRun());
			Assert.True(main.getShowTapAndHold());
			Assert.Equal(1f, main.getVolume());
			Assert.Equal(1, main._matchUpLevel);
		}
	}

	[Fact]
	public void DollCountsByAttitudeAreRunningTotals()
	{
		using (Play play = new Play())
		{
			Main main = Main.getInstnace();
			int[] counts = main.getDollCountByAttitude();
			// Entry attitude-1 counts the dolls with attitude_id up to attitude, so each total
			// includes those before it.
			for (int attitude = 1; attitude <= 8; attitude++)
				Assert.Equal(main.getMixieCollection().Count(m => m.attitude_id <= attitude), counts[attitude - 1]);
		}
	}

	[Fact]
	public void TheCopyIsMadeOnceSoSavedChangesSurviveARestartButAnEmptyCopyIsMadeAgain()
	{
		using (Play play = new Play())
		{
			Main.getInstnace().setFirstRun(false);
			// This marks doll "Dolly 3" as owned, so the restart shows whether the saved copy was
			// reused.
			Main.getInstnace().updateMixieCollection(1, 0, "Dolly 3");
			play.start();
			Assert.False(Main.getInstnace().getFirstRun());
			Assert.Equal(1, Main.getInstnace().getMixieCollection().First(m => m.name == "Dolly 3").haveIt);
			Assert.DoesNotContain("Database written", play.printed);
			// An empty database file is replaced by a fresh copy, bringing back all 45 dolls.
			File.WriteAllBytes(Path.Combine(play.folder, "mixie.db"), new byte[0]);
			play.start();
			Assert.Equal(45, Main.getInstnace().getMixieCollection().Count);
		}
	}

	[Fact]
	public void EveryThirdStarIsABadgeUpToNine()
	{
		using (Play play = new Play())
		{
			Main main = Main.getInstnace();
			// Three stars make one badge and set the flag that shows the new-badge screen.
			for (int i = 0; i < 3; i++) main.updateStarsAndBadges();
			Assert.Equal(1, main.getBadges());
			Assert.True(main._showNewBadgeScreen);
			Assert.Equal("3", play.value("stars"));
			Assert.Equal("1", play.value("badges"));
			// 43 stars would give 14 badges at one per three, but badges stop at 9.
			for (int i = 0; i < 40; i++) main.updateStarsAndBadges();
			Assert.Equal(9, main.getBadges());
			Assert.Equal("9", play.value("badges"));
		}
	}

	[Fact]
	public void MatchUpLevelOpensMediumAfterThreeWinsAndHardAfterFive()
	{
		using (Play play = new Play())
		{
			Main main = Main.getInstnace();
			// Three wins open level 2 and reset the saved levelCount to 0. Five more then open
			// level 3, which is saved.
			for (int i = 0; i < 3; i++) main.updateMatchUpLevel();
			Assert.Equal(2, main._matchUpLevel);
			Assert.Equal("0", play.value("levelCount"));
			for (int i = 0; i < 4; i++) main.updateMatchUpLevel();
			Assert.Equal("4", play.value("levelCount"));
			main.updateMatchUpLevel();
			Assert.Equal(3, main._matchUpLevel);
			Assert.Equal("3", play.value("matchUpLevel"));
		}
	}

	[Theory]
	[InlineData("answer yes, answer grant")]
	[InlineData("answer no")]
	[InlineData("answer yes, answer deny")]
	public void ThePermissionStepLeadsToTheIntroOrStays(string answers)
	{
		using (Play play = new Play())
		{
			play.toMenu(answers);
			Assert.Equal(1, Engine.currentScene);
			Assert.Contains("custom callback fired!!!!!!!!", play.printed);
			play.start();
			play.run("wait 5");
			// After a restart, only a granted permission reaches scene 1 again.
			Assert.Equal(answers.EndsWith("grant"), Engine.currentScene == 1);
		}
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void EachSceneLoadsAndStarts(int scene)
	{
		using (Play play = new Play().toMenu())
		{
			Main.getInstnace().setFirstRun(false);
			// Menu buttons 2 to 4 load the scene with the same index.
			play.run("send Menu onButtonPressed " + scene, "wait 1");
			Assert.Equal(scene, Engine.currentScene);
		}
	}
}
