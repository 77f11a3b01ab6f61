/*
 * Drives the menu scene through Play, which starts the game on a fresh save folder and feeds it
 * script lines such as send, key, wait, tap and pointer. Each test then checks objects, texts,
 * animator bools and the gameData values saved in mixie.db. Objects are looked up by the end of
 * their hierarchy path, so shown is true whenever any object listed by Host.all() has a path
 * ending that way. All tests but the first start from toMenuPastTutorial; the first walks the
 * tutorial itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Button 1 first shows the collection tutorial; only once the tutorial has ended does it load
	/// the Gallery scene.
	/// </summary>
	[Fact]
	public void FirstPressShowsTheTutorialThenTheButtonsLoadTheirScenes()
	{
		using (Play play = new Play().toMenu())
		{
			play.run("send Menu onButtonPressed 1");
			Assert.Equal("The collection shows every doll.", play.text("Menu/collectionTutorialText"));
			// Play.value reads mixie.db directly, so this checks that firstRun was written to disk
			// after one press, not just changed in memory.
			Assert.Equal("0", play.value("firstRun"));
			play.run("send Menu onButtonPressed 1", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9");
			Assert.True(Host.find<Menu>().GetComponent<Animator>().bools["TutMatchupEnd"]);
			// Clearing the recorded bools makes the next assertion depend only on the second press
			// sequence; without it, the true left by the first sequence would pass it anyway.
			Host.find<Menu>().GetComponent<Animator>().bools.Clear();
			// A second route, starting with button 8, also ends the tutorial.
			play.run("send Menu onButtonPressed 8", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9", "send Menu onButtonPressed 9");
			Assert.True(Host.find<Menu>().GetComponent<Animator>().bools["TutMatchupEnd"]);
			// The wait lets the scene load run before the scene index and Main's current scene are
			// compared.
			play.run("send Menu onButtonPressed 1", "wait 0.1");
			Assert.Equal(2, Engine.currentScene);
			Assert.Equal(Scene.Gallery, Main.getInstnace().getCurrentScene());
			Assert.Equal("Gallery", play.text("Collection/intorTitle"));
		}
	}

	/// <summary>
	/// Escape closes open panels innermost first; only when nothing is open does it show the quit
	/// pop-up, and pressing it again hides that pop-up.
	/// </summary>
	[Fact]
	public void EscapeClosesWhatIsOpenInOrderThenAsksToQuit()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Settings are activated directly so that the parental gate is not needed here.
			Host.find<Menu>()._settings.SetActive(true);
			play.run("send Menu onButtonPressed 11", "send Menu onButtonPressed 12", "key escape");
			Assert.False(play.shown("settings/eula"));
			Assert.True(play.shown("settings/privacy"));
			// The first escape closes the privacy page and the second closes settings.
			play.run("key escape", "key escape");
			Assert.False(play.shown("Menu/settings"));
			play.run("key escape");
			Assert.True(play.shown("Menu/quitPopUp"));
			// The Yes text has the pink colour that the pointer test further down shows as the
			// unhighlighted state.
			Assert.Equal(new Color(230f / 255f, 3f / 255f, 90f / 255f, 1), play.find("YesButton/yesBtnText").GetComponent<Text>().color);
			play.run("key escape");
			Assert.False(play.shown("Menu/quitPopUp"));
			// Button 16 confirms quitting, and the wait lets the quit run before Engine.quit is
			// read.
			play.run("key escape", "send Menu onButtonPressed 16", "wait 0.5");
			Assert.True(Engine.quit);
		}
	}

	[Fact]
	public void SettingsOpenBehindTheParentalGate()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			play.run("send Menu onButtonPressed 6");
			string first = play.text("ParentalGate(Clone)/textToEnter");
			play.run("send ParentalGate onNumberPressed 1");
			// Each number press appends the digit plus a space.
			Assert.Equal("1 ", play.text("ParentalGate(Clone)/userText"));
			play.run("send ParentalGate onButtonPressed 2");
			Assert.Equal("", play.text("ParentalGate(Clone)/userText"));
			// answerGate(false) enters number % 8 + 1 for each word, so every digit is wrong (8
			// becomes 1, 3 becomes 4). The gate stays open and its entry is cleared.
			play.answerGate(false);
			Assert.False(play.shown("Menu/settings"));
			Assert.Equal("", play.text("ParentalGate(Clone)/userText"));
			play.answerGate();
			Assert.True(play.shown("Menu/settings"));
			Assert.False(play.shown("ParentalGate(Clone)"));
			// Menu button 10 closes settings.
			play.run("send Menu onButtonPressed 10");
			Assert.False(play.shown("Menu/settings"));
			// Gate button 3 closes the gate without an answer.
			play.run("send Menu onButtonPressed 6", "send ParentalGate onButtonPressed 3", "wait 0.5");
			Assert.False(play.shown("ParentalGate(Clone)"));
		}
	}

	[Fact]
	public void SettingsStillOpenAfterAnOldMenuIsCollected()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Visits the collection screen and sends its button 2, then waits, before the menu is
			// used again.
			play.run("send Menu onButtonPressed 2", "wait 0.1", "send Collection onButtonPressed 2", "wait 0.1");
			// Collecting and running pending finalizers removes unreferenced objects, so opening
			// settings next must not depend on anything the earlier visit left only weakly held.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			play.run("send Menu onButtonPressed 6");
			play.answerGate();
			Assert.True(play.shown("Menu/settings"));
		}
	}

	[Fact]
	public void VolumeIsSavedAcrossARestart()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			play.run("send Menu onButtonPressed 6");
			play.answerGate();
			// The slider sets the music volume at once and saves it as the string "0.4".
			play.run("set Canvas/Menu/settings/volumeSlider 0.4");
			Assert.Equal(0.4f, Main.getInstnace().GetComponent<AudioSource>().volume);
			Assert.Equal("0.4", play.value("volume"));
			// start builds a new Host on the same folder, so the volume that the menu music gets
			// after toMenu can only come from the saved value.
			play.start();
			play.toMenu();
			Assert.Equal(0.4f, Main.getInstnace().getVolume());
			Assert.Equal(0.4f, Host.find<Menu>()._bgMusic.GetComponent<AudioSource>().volume);
		}
	}

	[Fact]
	public void TermsPagesTurnWithinTheirBounds()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			Host.find<Menu>()._settings.SetActive(true);
			play.run("send Menu onButtonPressed 12");
			// Pages and their text parts are indexed from zero, so page 1, part 8 lives in Terms
			// 0/Text 8.
			Assert.Equal("Terms page 1, part 8.", play.find("Terms 0/Text 8").GetComponent<TMPro.TextMeshProUGUI>().text);
			// Turning back (1) on the first page stays on Terms 0.
			play.run("send EULAScrollerController changePage 1");
			Assert.True(play.shown("Scroller/Terms 0"));
			// 25 forward turns (2) stop on Terms 22, the last of 23 pages.
			for (int i = 0; i < 25; i++) play.run("send EULAScrollerController changePage 2");
			Assert.True(play.shown("Scroller/Terms 22"));
			Assert.Equal("Terms page 23, part 5.", play.find("Terms 22/Text 5").GetComponent<TMPro.TextMeshProUGUI>().text);
			play.run("send EULAScrollerController changePage 1");
			Assert.True(play.shown("Scroller/Terms 21"));
			// changePage 0 jumps straight to the first page.
			play.run("send EULAScrollerController changePage 0");
			Assert.True(play.shown("Scroller/Terms 0"));
			play.run("send Menu onButtonPressed 13");
			Assert.False(play.shown("settings/eula"));
		}
	}

	[Fact]
	public void LinksOpenTheirAddressBehindTheGateButLinkSevenTurnsToTheFirstPage()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			Host.find<Menu>()._settings.SetActive(true);
			play.run("send Menu onButtonPressed 12");
			// 22 forward turns reach Terms 22.
			for (int i = 0; i < 22; i++) play.run("send EULAScrollerController changePage 2");
			// Link 7 turns back to the first page and opens no gate.
			play.run("tap Canvas/Menu/settings/eula/EULAScrollerController/Scroller/Terms 22/Link 7");
			Assert.True(play.shown("Scroller/Terms 0"));
			Assert.False(play.shown("ParentalGate(Clone)"));
			play.run("send Menu onButtonPressed 13", "send Menu onButtonPressed 11", "tap Canvas/Menu/settings/privacy/Link 6");
			// The gate is parented to the root canvas and not to the privacy page.
			Assert.Same(CanvasReference._canvas.transform, play.find("ParentalGate(Clone)").transform.parent);
			play.answerGate();
			// The address is opened only after the gate has been answered.
			Assert.Contains("open url: http://corporate.example/privacy-statement.aspx", play.printed);
		}
	}

	/// <summary>
	/// Each row gives saved stars and badges, then the expected lit star count, unlocked badge
	/// count and main badge art. For example, 10 stars with 4 badges shows 1 lit star, 3 unlocked
	/// badges and badge_4.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 0, 0, "badge_main")]
	[InlineData(10, 4, 1, 3, "badge_4")]
	[InlineData(27, 7, 3, 6, "badge_8")]
	public void BadgesScreenFollowsStarsAndBadges(int stars, int badges, int lit, int unlocked, string art)
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Reflection writes the private counters directly, without going through
			// updateStarsAndBadges.
			typeof(Main).GetField("_stars", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Main.getInstnace(), stars);
			typeof(Main).GetField("_badges", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Main.getInstnace(), badges);
			play.run("send Menu onButtonPressed 5", "send Menu onButtonPressed 15", "send Menu openBadges");
			Assert.Equal(badges.ToString(), play.text("Badges(Clone)/Text 2"));
			Assert.Equal(lit, Host.all().Count(go => go.name.StartsWith("Star ")));
			// There are eight badge slots, so the locked count is 8 minus the unlocked ones.
			Assert.Equal(8 - unlocked, Host.all().Count(go => go.name == "Lock"));
			Assert.Equal("badges/" + art, play.find("Badges(Clone)/mainBadgeImage").GetComponent<Image>().sprite.name);
			// With the badges screen open, escape closes it instead of opening the quit pop-up;
			// the 0.3 wait covers its closing.
			play.run("key escape");
			Assert.False(play.shown("Menu/quitPopUp"));
			play.run("wait 0.3");
			Assert.False(play.shown("Badges(Clone)"));
			// Badges button 2 also closes the screen, and the menu scene (1) stays loaded.
			play.run("send Menu openBadges", "send Menu onButtonPressed 5", "send Menu onButtonPressed 15", "send Menu openBadges", "send Badges onButtonPressed 2", "wait 0.3");
			Assert.False(play.shown("Badges(Clone)"));
			Assert.Equal(1, Engine.currentScene);
		}
	}

	[Fact]
	public void SmallPartsHighlightFadeAndKeepPages()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Pressing down on No turns its text white; leaving restores the pink, and entering
			// whitens it again.
			play.run("key escape", "pointer Canvas/Menu/quitPopUp/NoButton down");
			Text no = play.find("NoButton/noBtnText").GetComponent<Text>();
			Assert.Equal(new Color(1, 1, 1, 1), no.color);
			play.run("pointer Canvas/Menu/quitPopUp/NoButton exit");
			Assert.Equal(new Color(230f / 255f, 3f / 255f, 90f / 255f, 1), no.color);
			play.run("pointer Canvas/Menu/quitPopUp/NoButton enter");
			Assert.Equal(new Color(1, 1, 1, 1), no.color);

			Host.find<Menu>()._settings.SetActive(true);
			play.run("send Menu onButtonPressed 11");
			// FadeIn raises the CanvasGroup alpha over about half a second, then removes itself
			// once alpha reaches 1.
			CanvasGroup group = play.find("settings/privacy").GetComponent<CanvasGroup>();
			float before = group.alpha;
			play.run("wait 0.1");
			Assert.True(group.alpha > before);
			play.run("wait 0.5");
			Assert.Equal(1f, group.alpha);
			Assert.Null(play.find("settings/privacy").GetComponent<FadeIn>());

			play.run("send Menu onButtonPressed 12");
			Eula eula = Host.find<Eula>();
			// After a page is moved, its text container follows the page's x position by the next
			// wait.
			eula._pages[1].transform.localPosition = new Vector3(5, 6, 0);
			play.run("wait 0.1");
			Assert.Equal(eula._pages[1].transform.position.x, eula._textContainers[1].transform.position.x);
		}
	}
}
