/*
 * Exercises the doll collection and gallery screens end to end. Each test builds a Play session,
 * drives it with script commands such as send, tap, hold, touch and wait, and then checks the
 * scene through Play lookups by object path, the Host object registry and the saved data in Main.
 * The page and doll counters read the live page layout, so the tests call them after a
 * displayDolls command and a wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// Object path of the page clone whose doll slots, named Doll 1, Doll 2 and so on, the tests
	/// read as Page + "/Doll N/...".
	/// </summary>
	const string Page = "Canvas/Collection/ScrollContent/Content/PagePrefab(Clone)";

	/// <summary>
	/// Opens a collection screen from past the tutorial, then shows filter 0 so each test starts
	/// from the first filter. The default menu button is 2, the full collection; the empty-gallery
	/// test passes 1, the entry these tests use for the gallery.
	/// </summary>
	static Play collection(int menuButton = 2)
	{
		Play play = new Play().toMenuPastTutorial();
		play.run("send Menu onButtonPressed " + menuButton, "wait 0.1", "send Collection onButtonPressed 1", "send Collection displayDolls 0", "wait 0.2");
		return play;
	}

	/// <summary>
	/// Counts pages as the children of the scroll content's first child, for example 6 when 45
	/// dolls are split into pages of eight.
	/// </summary>
	static int pages() { return Host.find<Collection>()._scrollContent.transform.GetChild(0).childCount; }

	/// <summary>
	/// Counts only direct children of the page clone. Page/Doll 2 has the clone as its parent and
	/// is counted, while Page/Doll 2/NameBanner has Doll 2 as its parent and is not.
	/// </summary>
	static int dollsOnPage() { return Host.all().Count(go => Host.path(go).StartsWith(Page + "/Doll ") && go.transform.parent.name.EndsWith("(Clone)")); }

	/// <summary>
	/// Looks a doll up in the saved collection by name; First throws if no doll carries that name,
	/// which fails the test.
	/// </summary>
	static Mixie doll(string name) { return Main.getInstnace().getMixieCollection().First(m => m.name == name); }

	[Fact]
	public void CollectionShowsAllDollsOnPagesOfEightAndFiltersByAttitude()
	{
		using (Play play = collection())
		{
			Assert.Equal("Collection", play.text("Collection/intorTitle"));
			Assert.Equal("Sporty", play.text("CollectionFilters/Filter 2/Text"));
			// With 45 dolls on pages of eight there are 5 full pages plus a last page of 5. That
			// gives 6 pages, with Dolly 9 opening page 2 and Dolly 41 opening page 6.
			Assert.Equal(6, pages());
			Assert.Equal("Dolly 2", play.text(Page + "/Doll 2/NameBanner/DollName"));
			Assert.Equal("banners/banner3", play.find(Page + "/Doll 2/NameBanner").GetComponent<Image>().sprite.name);
			// Previous on the first page leaves the view there, so the following next lands on
			// page 2.
			play.run("tap Canvas/Collection/previousBtn", "tap Canvas/Collection/nextBtn");
			Assert.Equal("Dolly 9", play.text(Page + "/Doll 1/NameBanner/DollName"));
			// Five more taps from page 2 would pass page 6; the assertions expect the view to stop
			// at the last page.
			for (int i = 0; i < 5; i++) play.run("tap Canvas/Collection/nextBtn");
			Assert.Equal(5, dollsOnPage());
			Assert.Equal("Dolly 41", play.text(Page + "/Doll 1/NameBanner/DollName"));
			// Filter 3 keeps 6 dolls, which fit on one page.
			play.run("send Collection displayDolls 3", "wait 0.1");
			Assert.Equal(1, pages());
			Assert.Equal(6, dollsOnPage());
			Assert.True(play.find("CollectionFilters/Filter 1").GetComponent<Button>().interactable);
			Assert.False(play.find("CollectionFilters/Filter 4").GetComponent<Button>().interactable);
		}
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(5, 1)]
	[InlineData(8, 1)]
	[InlineData(9, 2)]
	[InlineData(16, 2)]
	public void PageCountFollowsTheWantedDolls(int wanted, int expected)
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Marks the first wanted dolls as wanted before the gallery opens, so the Want it
			// filter (displayDolls 1) holds exactly that many.
			foreach (Mixie m in Main.getInstnace().getMixieCollection().Take(wanted)) m.wantIt = 1;
			play.run("send Menu onButtonPressed 1", "wait 0.1", "send Collection displayDolls 0", "send Collection displayDolls 1", "wait 0.2");
			// Pages are wanted divided by eight and rounded up, so 9 gives 2; with no wanted doll
			// the empty popup shows instead.
			Assert.Equal(expected, pages());
			Assert.Equal(wanted == 0, play.shown("goToCollectionPopUp"));
			// setCurrentScreen takes a zero-based index, so expected - 1 is the last page; there
			// is no page to jump to when nothing is wanted.
			if (wanted > 0) play.run("send HorizontalScrollSnap setCurrentScreen " + (expected - 1), "wait 0.1");
			// Dolls on the last page: 9 wanted gives 9 - 1*8 = 1, and 16 gives 16 - 8 = 8. Max
			// keeps the factor at zero for 0 wanted, so 0 dolls are expected.
			Assert.Equal(wanted - System.Math.Max(expected - 1, 0) * 8, dollsOnPage());
		}
	}

	[Fact]
	public void PressingTheSameFilterTwiceKeepsThePage()
	{
		using (Play play = collection())
		{
			// Screen 2 is the third page. Sending the filter already shown must not reset the view
			// to the first page, so Dolly 17 (2*8+1) still opens it.
			play.run("send HorizontalScrollSnap setCurrentScreen 2", "send Collection displayDolls 0", "wait 0.1");
			Assert.Equal(2, Host.find<UnityEngine.UI.Extensions.HorizontalScrollSnap>().CurrentScreen());
			Assert.Equal("Dolly 17", play.text(Page + "/Doll 1/NameBanner/DollName"));
		}
	}

	[Fact]
	public void BioMarksTheDollWantedHadOrNeitherAndReloadsOnThePage()
	{
		using (Play play = collection())
		{
			// Doll 3 on the second page is the eleventh doll, Dolly 11.
			play.run("send HorizontalScrollSnap setCurrentScreen 1", "tap " + Page + "/Doll 3");
			Assert.Equal("Dolly 11", play.text("DollBioYellow/DollNameText"));
			Assert.Equal("SPECIAL", play.text("DollBioYellow/BioLabel/TypeText"));
			Assert.True(play.shown("DollBioYellow/WantItButton") && play.shown("DollBioYellow/HaveItButton"));
			// As the test drives them, category 1 adds the doll to Want it, 2 to Have it, and 3
			// removes it from both. Each change shows as a marker on the doll's slot, without
			// leaving page 1.
			play.run("send Collection addDollToCategory 1", "wait 0.1");
			Assert.Equal(1, doll("Dolly 11").wantIt);
			Assert.Equal(1, Host.find<UnityEngine.UI.Extensions.HorizontalScrollSnap>().CurrentScreen());
			Assert.True(play.shown(Page + "/Doll 3/WantIt"));
			Assert.Equal("Dolly 11 was added to your gallery!", play.text("Collection/animationText"));
			play.run("tap " + Page + "/Doll 3");
			Assert.False(play.shown("DollBioYellow/WantItButton") || play.shown("DollBioYellow/HaveItButton") || play.shown("DollBioYellow/DontWantItButton"));
			play.run("send Collection addDollToCategory 2", "wait 0.1");
			Assert.True(play.shown(Page + "/Doll 3/HaveIt"));
			play.run("tap " + Page + "/Doll 3", "send Collection addDollToCategory 3", "wait 0.1");
			Assert.False(play.shown(Page + "/Doll 3/HaveIt"));
			// The removal must still hold after play.start(), with both counts at zero.
			play.start();
			Assert.Equal(0, doll("Dolly 11").haveIt + doll("Dolly 11").wantIt);
		}
	}

	[Fact]
	public void InformationTutorialShowsOnceOnly()
	{
		using (Play play = collection())
		{
			// The information overlay shows on the first visit; once the tutorial is hidden, the
			// saved flag stays off after play.start().
			Assert.True(play.shown("Collection/transparency"));
			play.run("send Collection showTutorial");
			Assert.Equal("Ultra special dolls are the rarest.", play.text("CollectionTutorial/InformationText 8"));
			play.run("send Collection hideTutorial");
			Assert.False(play.shown("CollectionTutorial"));
			play.start();
			Assert.False(Main.getInstnace().getShowCollectionInformation());
		}
	}

	[Theory]
	[InlineData(0, "No dolls in Have it yet. Add some from the collection.", 2)]
	[InlineData(1, "No dolls in Want it yet. Add some from the collection.", 2)]
	[InlineData(2, "No dolls made yet. Make one in Pop and Swap.", 3)]
	public void EmptyGalleryFiltersOfferTheWayToFillThem(int filter, string text, int scene)
	{
		using (Play play = collection(1))
		{
			play.run("send Collection displayDolls " + filter, "wait 0.1");
			Assert.Equal(text, play.text("goToCollectionPopUp/goToCollectionText"));
			// Button 4 on the empty popup leads to scene 2, the collection, for the Have it and
			// Want it filters, and to scene 3 for made dolls. Landing in the collection shows its
			// full 6 pages.
			play.run("send Collection onButtonPressed 4", "wait 0.1");
			Assert.Equal(scene, Engine.currentScene);
			if (scene == 2) Assert.Equal(Scene.Collections, Main.getInstnace().getCurrentScene());
			if (scene == 2) Assert.Equal(6, pages());
		}
	}

	[Fact]
	public void GalleryShowsHadAndMadeDollsWithTheirRemoval()
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// As the tests use it, updateMixieCollection takes the have count, then the want
			// count, then the doll name; here Dolly 5 is had and not wanted.
			Main.getInstnace().updateMixieCollection(1, 0, "Dolly 5");
			// A doll the player made. It is listed under filter 2 with its own parts and
			// personality rather than as a collection doll.
			Main.getInstnace().insertUserDoll(new Mixie { name = "Ann", attitude = "Brave", attitude_id = 6, hair_id = "dolls/hair_1", body_id = "dolls/body_2", outfit_id = "dolls/outfit_3" });
			play.run("send Menu onButtonPressed 1", "wait 0.1", "send Collection displayDolls 0", "wait 0.1", "send Collection showTutorial");
			Assert.Equal("Ultra special dolls are the rarest.", play.text("GalleryTutorial/InformationText 6"));
			play.run("send Collection hideTutorial", "tap " + Page + "/Doll 1");
			Assert.Equal("Don't have it", play.text("DollBioYellow/DontWantItButton/Text"));
			play.run("send Collection addDollToCategory 3", "wait 0.1");
			Assert.Equal(0, doll("Dolly 5").haveIt);
			// Removing the only had doll empties Have it, so the popup returns.
			Assert.True(play.shown("goToCollectionPopUp"));
			play.run("send Collection displayDolls 2", "wait 0.1");
			Assert.Equal("dolls/body_2", play.find(Page + "/Doll 1/UserDoll(Clone)/Body").GetComponent<Image>().sprite.name);
			Assert.Equal("Brave", play.text(Page + "/Doll 1/Personality"));
			Assert.Equal("Ann", play.text(Page + "/Doll 1/NameBanner/DollName"));
			play.run("tap " + Page + "/Doll 1");
			// Tapping a made doll opens no bio.
			Assert.False(play.shown("DollNameText"));
		}
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void HoldingAWantedDollAndDroppingItOnHaveItMovesIt(bool onHaveIt)
	{
		using (Play play = new Play().toMenuPastTutorial())
		{
			// Dolly 7 is only wanted, so it is the one doll on the Want it page.
			Main.getInstnace().updateMixieCollection(0, 1, "Dolly 7");
			play.run("send Menu onButtonPressed 1", "wait 0.1", "send Collection displayDolls 0", "send Collection displayDolls 1", "wait 0.1");
			// The first tap shows the tap-and-hold tutorial instead of the bio, with the
			// tapAndHold value still 0; the second tap opens the blue bio.
			play.run("tap " + Page + "/Doll 1");
			Assert.Equal("Tap and hold a doll, then drop it on Have it.", play.text("TapAndHoldTutorial/TutorialText"));
			Assert.Equal("0", play.value("tapAndHold"));
			play.run("send Collection hideDollBio", "tap " + Page + "/Doll 1");
			Assert.Equal("Don't want it", play.text("DollBioBlue/DontWantItButton/Text"));
			Assert.False(play.shown("DollBioBlue/HaveItButton"));
			// Holds the doll and keeps the touch still. The enter trigger stands for dragging it
			// over the Have it area, and releasing the touch moves the doll only in that case.
			play.run("send Collection hideDollBio", "hold " + Page + "/Doll 1", "touch stationary 100 100");
			if (onHaveIt) play.run("trigger Canvas/Collection/haveItHighlighted enter");
			Assert.Equal(onHaveIt, play.shown("haveItHighlighted/HaveItText"));
			play.run("touch ended 100 100", "wait 0.1");
			Assert.Equal(onHaveIt ? 1 : 0, doll("Dolly 7").haveIt);
			// Moving the only wanted doll empties Want it, so the popup shows just when the doll
			// moved.
			Assert.Equal(onHaveIt, play.shown("goToCollectionPopUp"));
		}
	}

	[Fact]
	public void BackLeavesForTheMenuUnlessTheBadgesScreenIsOpen()
	{
		using (Play play = collection())
		{
			// Button 3 opens the badges screen. Escape while it is open keeps scene 2; after a 0.3
			// s wait, a second escape returns to scene 1, the menu.
			play.run("send Collection onButtonPressed 3", "key escape", "wait 0.1");
			Assert.Equal(2, Engine.currentScene);
			play.run("wait 0.3", "key escape", "wait 0.1");
			Assert.Equal(1, Engine.currentScene);
		}
	}
}
