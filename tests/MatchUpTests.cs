/*
 * Exercises the match-up game, where the player memorizes a doll and rebuilds it from three reels
 * of hair, body and outfit. Each test opens level selection with the saved level and win count
 * written straight into Main, then drives rounds with script commands. Reel scrolling is shared by
 * the round helpers, and the index of the doll to match is read by reflection, so assertions can
 * compare against that collection entry. Further tests cover level progress, the ad and parental
 * gate flow, and badge buttons in each scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchUpTests
{
	/// <summary>
	/// Path prefix of the three reels; playRound appends a reel name to scroll it.
	/// </summary>
	const string Reels = "Canvas/MatchUp/levelSelection/createDollParentObject/Reels/";

	/// <summary>
	/// Starts from the menu with the first-run flag cleared and presets the level and count. It
	/// then opens level selection through menu button 4.
	/// </summary>
	static Play levels(int level = 1, int count = 0)
	{
		Play play = new Play().toMenu();
		Main.getInstnace().setFirstRun(false);
		Main.getInstnace()._matchUpLevel = level;
		Main.getInstnace()._matchUpLevelCount = count;
		play.run("send Menu onButtonPressed 4", "wait 0.1", "send MatchUp onButtonPressed 1", "send MatchUp showLevelSelection");
		return play;
	}

	/// <summary>
	/// Reads the private _dollShownId of the live MatchUp by reflection; the tests use it as an
	/// index into getMixieCollection to get the doll the round expects.
	/// </summary>
	static int target() { return (int)typeof(MatchUp).GetField("_dollShownId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Host.find<MatchUp>()); }

	/// <summary>Memorizes, then turns each reel to the target's part (its cell 0) or past it, and checks the doll.</summary>
	static void playRound(Play play, int level, bool[] right)
	{
		// Cells per reel by level: Easy 5, Medium 10, Hard 15, so level must be 1 to 3.
		int count = new[] { 5, 10, 15 }[level - 1];
		play.run("send MatchUp setDifficult " + level, "send MatchUp onButtonPressed 6", "wait 0.6");
		string[] reels = { "HairScroller", "BodyScroller", "OutfitScroller" };
		// Scroll distance of one cell on each reel, in the order of reels.
		float[] sizes = { 260, 280, 210 };
		// Level 1 example: the right hair scrolls (5 - 1) * 260 = 1040, and a wrong one 1 * 260 =
		// 260.
		for (int i = 0; i < 3; i++) play.run("scroll " + Reels + reels[i] + " " + (right[i] ? count - 1 : 1) * sizes[i]);
		play.run("send MatchUp onButtonPressed 7", "wait 0.6", "send MatchUp onButtonPressed 5");
	}

	static void win(Play play, int level = 1) { playRound(play, level, new[] { true, true, true }); }

	[Theory]
	[InlineData(1, 0, "Win Easy 3 more times to open Medium.", false)]
	[InlineData(1, 2, "Win Easy 1 more time to open Medium.", false)]
	[InlineData(2, 1, "Win Medium 4 more times to open Hard.", true)]
	[InlineData(3, 0, null, true)]
	public void LevelSelectionOpensLevelsByTheSavedProgress(int level, int count, string text, bool mediumOpen)
	{
		// Medium opens after three Easy wins, so a count of 0 needs 3 more and 2 needs 1, with
		// time in the singular. Hard needs five Medium wins, so a count of 1 leaves 4. Level 3 has
		// everything open and no progress panel.
		using (Play play = levels(level, count))
		{
			Assert.True(play.find("levelBtns/easyButton").GetComponent<Button>().interactable);
			Assert.Equal(mediumOpen, play.find("levelBtns/mediumButton").GetComponent<Button>().interactable);
			Assert.Equal(level == 3, play.find("levelBtns/hardButton").GetComponent<Button>().interactable);
			Assert.Equal(text != null, play.shown("levelProgressionPanel"));
			if (text != null) Assert.Equal(text, play.text("levelProgressionPanel/levelProgressionText"));
			// Tapping Medium starts a round, shown by the timer, only when that button is open.
			play.run("tap Canvas/MatchUp/levelSelection/levelBtns/mediumButton");
			Assert.Equal(mediumOpen, play.shown("MatchUp/timer"));
		}
	}

	[Fact]
	public void ARoundCountsDownThroughMemorizingAndComposing()
	{
		using (Play play = levels())
		{
			play.run("send MatchUp setDifficult 1");
			Assert.Equal(":60", play.text("timer/timerText"));
			Assert.Equal("Memorize this doll!", play.text("MatchUp/messageText"));
			string memorized = play.find("dollToMemorizeParentObject/composeDollHair").GetComponent<Image>().sprite.name;
			Assert.Equal(Main.getInstnace().getMixieCollection()[target()].hair_id, memorized);
			// The timer stays at :60 through five seconds after button 4.
			play.run("send MatchUp onButtonPressed 4", "wait 5");
			Assert.Equal(":60", play.text("timer/timerText"));
			// After escape, the 60 s memorizing time ends and the reels appear; Easy gives 5 cells
			// on each reel.
			play.run("key escape", "wait 0.5", "wait 60");
			Assert.Equal("Match the pieces!", play.text("MatchUp/messageText"));
			Assert.True(play.shown(Reels + "HairScroller"));
			MatchUpScrollController reels = Host.find<MatchUpScrollController>();
			Assert.Equal(5, reels.GetNumberOfCells(reels._outfitScroller));
			// When the 60 s compose time runs out, the game asks All set?. Button 3 then starts
			// over at memorizing, and pressed again it returns to level selection.
			play.run("wait 61");
			Assert.Equal("All set?", play.text("MatchUp/messageText"));
			play.run("send MatchUp onButtonPressed 3");
			Assert.Equal(":60", play.text("timer/timerText"));
			Assert.Equal("Memorize this doll!", play.text("MatchUp/messageText"));
			play.run("send MatchUp onButtonPressed 3");
			Assert.True(play.shown("levelSelection/levelBtns"));
			Assert.False(play.shown("MatchUp/timer"));
		}
	}

	[Fact]
	public void AWinCountsTowardTheNextLevelAndItsBioGivesAStar()
	{
		using (Play play = levels())
		{
			win(play);
			string name = Main.getInstnace().getMixieCollection()[target()].name;
			Assert.Equal("You got it! " + name, play.text("MatchUp/dollMatchedText"));
			// The win lifts the saved Easy count to 1, so the panel later reports 2 more.
			Assert.Equal("1", play.value("levelCount"));
			play.run("send MatchUp showDollBio");
			Assert.Contains(Host.all(), go => go.name == "DollNameText" && go.GetComponent<Text>().text == name);
			// Button 9 from the bio marks the doll as had and awards one star.
			play.run("send MatchUp onButtonPressed 9");
			Assert.Equal(1, Main.getInstnace().getMixieCollection()[target()].haveIt);
			Assert.Equal("1", play.value("stars"));
			play.run("wait 1.5", "send MatchUp loadBadgePrefab");
			Assert.Equal("Win Easy 2 more times to open Medium.", play.text("levelProgressionPanel/levelProgressionText"));
			Assert.True(play.shown("Canvas/Badges(Clone)"));
			// Opening the badges screen after a win shows an interstitial ad, as the printed log
			// records.
			Assert.Contains("ad: interstitial shown", play.printed);
		}
	}

	[Fact]
	public void AWinBelowTheSavedLevelIsNotCounted()
	{
		using (Play play = levels(2, 1))
		{
			// Saved level 2: an Easy win still shows the doll but leaves the count at 1.
			win(play);
			Assert.StartsWith("You got it!", play.text("MatchUp/dollMatchedText"));
			Assert.Equal(1, Main.getInstnace()._matchUpLevelCount);
		}
	}

	[Theory]
	[InlineData(false, true, true)]
	[InlineData(true, false, true)]
	[InlineData(true, true, false)]
	public void AnyWrongPartIsSoCloseWithTheRightDoll(bool hair, bool body, bool outfit)
	{
		using (Play play = levels())
		{
			// One wrong reel is enough to lose. The outfit dummy still shows the right doll's
			// outfit, and the count stays 0.
			playRound(play, 1, new[] { hair, body, outfit });
			Mixie right = Main.getInstnace().getMixieCollection()[target()];
			Assert.Equal("So close! It was " + right.name + ".", play.text("MatchUp/dollMatchedText"));
			Assert.Equal(right.outfit_id, play.find("MatchUp/composeDollOutfitDummy").GetComponent<Image>().sprite.name);
			Assert.Equal("0", play.value("levelCount"));
			play.run("send MatchUp onButtonPressed 11");
			Assert.True(play.shown("levelSelection/levelBtns"));
		}
	}

	[Fact]
	public void EscapeFromAWrongMatchThenFromLevelSelectionStartsNoRound()
	{
		using (Play play = levels())
		{
			playRound(play, 1, new[] { false, true, true });
			// The first escape leaves the wrong match and the second leaves level selection; two
			// seconds later no round has started.
			play.run("key escape", "key escape", "wait 2");
			Assert.True(play.shown("levelSelection/levelBtns"));
			Assert.False(play.shown("MatchUp/timer"));
		}
	}

	[Fact]
	public void AdClickedAfterTheBadgesScreenWaitsForTheGate()
	{
		using (Play play = levels())
		{
			// An ad click after the badges screen is held for a parental gate placed under the
			// same parent as MatchUp. Answering the gate passes the click on, while button 3 on
			// the gate closes it without going on.
			play.run("send MatchUp loadBadgePrefab", "adclick");
			Assert.Contains("ad: click paused for confirmation", play.printed);
			Assert.Same(Host.find<MatchUp>().transform.parent, play.find("ParentalGate(Clone)").transform.parent);
			play.answerGate();
			Assert.Contains("ad: age gate passed, continues to the advertiser", play.printed);
			play.run("send MatchUp loadBadgePrefab", "adclick", "send ParentalGate onButtonPressed 3", "wait 0.5");
			Assert.Contains("ad: age gate not passed, closed", play.printed);
		}
	}

	[Fact]
	public void AnAdsGateStillReachesTheAdServiceAfterALinksGate()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Menu button 6 opens a gate for links; after answering it, an ad gate must still lead
			// to the ad service.
			play.run("send Menu onButtonPressed 6");
			play.answerGate();
			play.run("send Menu onButtonPressed 4", "wait 0.1", "send MatchUp loadBadgePrefab", "adclick");
			play.answerGate();
			Assert.Contains("ad: age gate passed, continues to the advertiser", play.printed);
		}
	}

	[Theory]
	[InlineData(1, "badges/badge1")]
	[InlineData(4, "badges/badge2")]
	[InlineData(7, "badges/badge3")]
	public void BadgeButtonsFollowTheBadgesInEveryScene(int badges, string art)
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Sets the private badge count directly: 1 gives badge1 art, 4 gives badge2, 7 gives
			// badge3.
			typeof(Main).GetField("_badges", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Main.getInstnace(), badges);
			foreach (int button in new[] { 7, 2, 3, 4 })
			{
				// Menu button 7 is pressed without the wait used for the scene buttons 2, 3 and 4.
				if (button != 7) play.run("send Menu onButtonPressed " + button, "wait 0.1");
				else play.run("send Menu onButtonPressed 7");
				Assert.Equal(badges.ToString(), play.text("/badgesBtnText"));
				Assert.Equal(art, play.find("/badgeBtnImage").GetComponent<Image>().sprite.name);
				// Returns to the main menu before the next button.
				Main.getInstnace().loadScene(Scene.MainMenu);
				play.run("wait 0.1");
			}
		}
	}
}
