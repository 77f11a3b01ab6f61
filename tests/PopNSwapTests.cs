/*
 * Drives the doll maker through its whole flow: reels looping over 45 dolls, an attitude filter,
 * checking out, naming, choosing a personality, adding to the gallery, and a selfie that can be
 * moved, turned, scaled and saved. maker reaches the creation screen with the tutorial switched
 * off. makeDoll runs creation up to adding the doll, so the selfie tests start after it, and
 * setStars seeds the private star count. Results are checked in Main, in the scene's texts and
 * animator, in the saved database and gallery folder, and in printed lines. Restarts show what was
 * stored.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopNSwapTests
{
	/// <summary>
	/// Hierarchy prefix for the reel scrollers, used by the scroll and tap lines.
	/// </summary>
	const string Reels = "Canvas/PopNSwap/createDollParentObject/Reels/";

	/// <summary>
	/// setFirstRun(false) keeps the tutorial away. Menu button 3 loads the maker, and PopNSwap
	/// button 1 plus showDollCreation open the reels; the waits let the load and the opening play
	/// out.
	/// </summary>
	static Play maker(string answers = "answer yes, answer grant")
	{
		Play play = new Play().toMenu(answers);
		Main.getInstnace().setFirstRun(false);
		play.run("send Menu onButtonPressed 3", "wait 0.1", "send PopNSwap onButtonPressed 1", "send PopNSwap showDollCreation", "wait 1");
		return play;
	}

	/// <summary>Checks out the reels' doll, names it Ann, makes it Brainy and adds it to the gallery.</summary>
	static void makeDoll(Play play)
	{
		// The 2.5 and 3.5 waits let the timed creation steps finish. After the first, "Add to your
		// gallery?" is showing.
		play.run("send PopNSwap onButtonPressed 5", "send PopNSwap onButtonPressed 8", "set Canvas/PopNSwap/nameInputField Ann", "send PopNSwap setDollName",
			"send PopNSwap updateDollCreation 2", "send PopNSwap setDollPeronality 3", "send PopNSwap updateDollCreation 3", "wait 2.5", "send PopNSwap onButtonPressed 8", "wait 3.5");
	}

	/// <summary>
	/// Looked up on each call, so it always reads the scroller currently in the scene.
	/// </summary>
	static ScrollerController reels() { return Host.find<ScrollerController>(); }

	static void setStars(int stars)
	{
		typeof(Main).GetField("_stars", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Main.getInstnace(), stars);
	}

	[Fact]
	public void ReelsLoopOverAllDollsAndShowTheCurrentAttitude()
	{
		using (Play play = maker())
		{
			Assert.Equal(45, reels().GetNumberOfCells(reels()._outfitScroller));
			// The outfit filter shows its doll's attitude, except that attitude_id 1 shows
			// "Sporty".
			Assert.Equal(Main.getInstnace().getMixieCollection()[reels()._currentOutfit].attitude_id == 1 ? "Sporty" : Main.getInstnace().getMixieCollection()[reels()._currentOutfit].attitude, reels()._outfitFilterText.text);
			// Hair cells are 260 units apart, and an offset of 10 cells lands on index 11. The
			// cell at offset k is therefore (k + 1) mod 45: 44 gives 0 and 45 gives 1, so the reel
			// loops over every doll.
			play.run("scroll " + Reels + "HairScroller " + (10 * 260));
			Assert.Equal(11, reels()._currentHair);
			Assert.Equal(Main.getInstnace().getMixieCollection()[11].attitude, reels()._hairFilterText.text);
			play.run("scroll " + Reels + "HairScroller " + (44 * 260));
			Assert.Equal(0, reels()._currentHair);
			Assert.Equal("Sporty", reels()._hairFilterText.text);
			play.run("scroll " + Reels + "HairScroller " + (45 * 260));
			Assert.Equal(1, reels()._currentHair);
		}
	}

	/// <summary>
	/// Filter cell n jumps to the first doll whose attitude_id is n + 1. For example, cell 1 goes
	/// to doll 6 and cell 4 to doll 24.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 6)]
	[InlineData(4, 24)]
	public void FilterListJumpsTheReelToTheAttitudesFirstDoll(int cell, int firstDoll)
	{
		using (Play play = maker())
		{
			// Button 3 opens the filter list; tapping a cell selects it and hides the transparancy
			// overlay.
			play.run("send PopNSwap onButtonPressed 3", "tap " + Reels + "BodyFilterScroller/TextCellView " + cell, "wait 0.5");
			Assert.Equal(firstDoll, reels()._currentBody);
			Assert.Equal(cell + 1, Main.getInstnace().getMixieCollection()[reels()._currentBody].attitude_id);
			Assert.False(play.shown("PopNSwap/transparancy"));
			// Body cells are 280 units apart with the same offset of one, so 20 cells gives 21.
			// Opening and closing the list without a tap leaves the reel there.
			play.run("scroll " + Reels + "BodyScroller " + (20 * 280), "send PopNSwap onButtonPressed 3", "send PopNSwap onButtonPressed 3", "wait 0.5");
			Assert.Equal(21, reels()._currentBody);
		}
	}

	[Fact]
	public void MakingADollSavesItWithAStarAndAsksForASelfie()
	{
		using (Play play = maker())
		{
			// Three hair cells pick the doll whose hair is composed into the checked-out doll and
			// later saved.
			play.run("scroll " + Reels + "HairScroller " + (3 * 260), "send PopNSwap onButtonPressed 5");
			Assert.Equal("Love it?", play.text("questionTextPanel/questionText"));
			Assert.Equal("dolls/hair_5", play.find("ComposeDoll/composeDollHair").GetComponent<Image>().sprite.name);
			play.run("send PopNSwap onButtonPressed 8", "set Canvas/PopNSwap/nameInputField Ann");
			Assert.True(play.shown("PopNSwap/nameConfirmBtn"));
			// The confirm button shows only while the name field is not empty.
			play.run("set Canvas/PopNSwap/nameInputField \"\"");
			Assert.False(play.shown("PopNSwap/nameConfirmBtn"));
			// Personality 3 shows as Brainy, and the saved doll's attitude_id becomes 3.
			play.run("set Canvas/PopNSwap/nameInputField Ann", "send PopNSwap setDollName", "send PopNSwap updateDollCreation 2", "send PopNSwap setDollPeronality 3", "send PopNSwap updateDollCreation 3");
			Assert.Equal("Ann created!", play.text("PopNSwap/dollCreatedText"));
			Assert.Equal("Brainy", play.text("dollPersonalityTextPanel/dollPersonalityText"));
			play.run("wait 2.5");
			Assert.Equal("Add to your gallery?", play.text("addToGalleryTextPanel/addToGalleryText"));
			play.run("send PopNSwap onButtonPressed 8", "wait 3.5", "send PopNSwap takeSelfieScreen");
			Assert.Equal("Take a selfie ?", play.text("addToGalleryTextPanel/addToGalleryText"));
			// Making the doll adds one star, saved at once.
			Assert.Equal("1", play.value("stars"));
			// The restart reloads the collection from disk, so the single user doll proves that
			// name, hair and attitude were stored.
			play.start();
			userMixie doll = Main.getInstnace().getUserCollection().Single();
			Assert.Equal("Ann", doll.name);
			Assert.Equal("dolls/hair_5", doll.hair_id);
			Assert.Equal(3, doll.attitude_id);
		}
	}

	[Fact]
	public void TheThirdStarEarnsABadgeWithItsText()
	{
		using (Play play = maker())
		{
			// Starting at two stars, the doll's star is the third, which earns badge 1, sets the
			// EarnBadge1 animator bool and shows Level 1.
			setStars(2);
			makeDoll(play);
			Assert.Equal(1, Main.getInstnace().getBadges());
			Assert.True(Host.find<PopNSwap>().GetComponent<Animator>().bools["EarnBadge1"]);
			Assert.Equal("Level 1", play.text("badgeLevelTextPanel/badgeLevelText"));
			play.run("send PopNSwap updateBadgeText");
			Assert.Equal("You got a new badge!", play.text("PopNSwap/newStarText"));
			Assert.Equal("1", play.text("PopNSwap/badgesBtnText"));
		}
	}

	/// <summary>
	/// The step number counts how far the flow gets before back (button 7): 1 checkout, 2 naming, 4
	/// personality, 5 selfie screen, 6 one step into the selfie. Back from naming keeps the typed
	/// name in its field, while every other step returns to the reels.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void BackReturnsToTheMakerFromEachStep(int step)
	{
		using (Play play = maker())
		{
			play.run("send PopNSwap onButtonPressed 5", "send PopNSwap onButtonPressed 8");
			if (step >= 2) play.run("set Canvas/PopNSwap/nameInputField Ann", "send PopNSwap setDollName", "send PopNSwap updateDollCreation 2");
			if (step >= 4) play.run("send PopNSwap setDollPeronality 3", "send PopNSwap updateDollCreation 3", "wait 2.5");
			if (step >= 5) play.run("send PopNSwap onButtonPressed 8", "wait 3.5", "send PopNSwap takeSelfieScreen");
			if (step >= 6) play.run("send PopNSwap onButtonPressed 8");
			play.run("send PopNSwap onButtonPressed 7");
			if (step == 2)
			{
				Assert.True(play.shown("PopNSwap/nameInputField"));
				Assert.Equal("Ann", Host.find<PopNSwap>().GetComponentInChildren<InputField>().text);
				return;
			}
			Assert.True(play.shown("PopNSwap/createDollParentObject"));
			Assert.False(play.shown("PopNSwap/checkOutDollParentObject"));
			Assert.False(play.shown("PopNSwap/selfieParentObject"));
		}
	}

	/// <summary>
	/// Each row pairs a photo size with the texture size the selfie gets. For example, 2560×1440
	/// becomes 1920×1080, and 1536×2048 is kept.
	/// </summary>
	[Theory]
	[InlineData(2560, 1440, 1920, 1080)]
	[InlineData(1536, 2048, 1536, 2048)]
	[InlineData(4000, 3000, 2048, 1536)]
	[InlineData(2320, 4000, 640, 960)]
	public void SelfiePhotoIsScaledByItsAspect(int width, int height, int scaledWidth, int scaledHeight)
	{
		using (Play play = maker())
		{
			makeDoll(play);
			play.run("send PopNSwap takeSelfieScreen", "send PopNSwap onButtonPressed 8", "photo " + width + " " + height, "send PopNSwap onButtonPressed 11");
			Sprite photo = play.find("PopNSwap/userPhoto").GetComponent<Image>().sprite;
			Assert.Equal(scaledWidth, photo.texture.width);
			Assert.Equal(scaledHeight, photo.texture.height);
			// The sprite rect is as wide as the texture, so the whole scaled photo is shown.
			Assert.Equal(scaledWidth, photo.rect.width);
			Assert.Equal("Move Ann where you like.", play.text("PopNSwap/moveDollText"));
		}
	}

	[Fact]
	public void SelfieDollMovesTurnsScalesAndIsSavedForAStarThenTheBadgesAndAnAd()
	{
		using (Play play = maker())
		{
			makeDoll(play);
			// With no photo available, button 10 opens no save panel.
			play.run("send PopNSwap takeSelfieScreen", "send PopNSwap onButtonPressed 8", "photo none", "send PopNSwap onButtonPressed 10");
			Assert.False(play.shown("PopNSwap/savePicObject"));
			play.run("photo 2560 1440", "send PopNSwap onButtonPressed 10");
			Assert.True(play.shown("savePicObject/allSetBtn") && play.shown("savePicObject/cancelBtn"));
			Transform doll = play.find("SelfieDollPanel/selfieDollObject").transform;
			// Holding the rotate button keeps turning the doll, and releasing it stops the turn.
			play.run("send PopNSwap rotationButtonHeld 1", "wait 0.1");
			Assert.True(doll.localRotation.z > 0.1f);
			play.run("send PopNSwap rotationButtonReleased");
			Quaternion turned = doll.localRotation;
			play.run("wait 0.1");
			Assert.Equal(turned, doll.localRotation);
			// A one-finger drag moves the doll's parent to the touch position.
			play.run("touch began 480 320", "touch moved 530 380", "touch ended 530 380");
			Assert.Equal(530, doll.parent.position.x);
			// Two touches 50 apart spread to 250 give scale 1.3, and a pinch to 10 apart gives
			// 0.7. Neither is the plain distance ratio (5 or 0.2), so the scale is held at these
			// two values.
			play.run("touch began 530 380 began 580 380", "touch moved 530 380 moved 780 380");
			Assert.Equal(1.3f, doll.localScale.x);
			play.run("touch moved 530 380 moved 540 380");
			Assert.Equal(0.7f, doll.localScale.x);
			play.run("touch ended 530 380 ended 540 380", "send PopNSwap onButtonPressed 13");
			Assert.Equal("You and Ann!", play.text("PopNSwap/moveDollText"));
			play.run("send PopNSwap onButtonPressed 14");
			// Saving writes one file to the gallery folder and adds the second star.
			Assert.Single(Directory.GetFiles(Path.Combine(play.folder, "gallery")));
			Assert.Equal(2, Main.getInstnace().getStars());
			play.run("wait 3.5", "send PopNSwap takeSelfieScreen");
			// After the save, the next selfie screen opens the badges screen and prints an
			// interstitial ad.
			Assert.True(play.shown("Canvas/Badges(Clone)"));
			Assert.Contains("ad: interstitial shown", play.printed);
		}
	}

	[Fact]
	public void WithoutTheStoragePermissionThePhotoButtonsOnlyTellSo()
	{
		// Answering no to the permission dialog leaves storage unpermitted.
		using (Play play = maker("answer no"))
		{
			makeDoll(play);
			play.run("send PopNSwap takeSelfieScreen", "send PopNSwap onButtonPressed 8", "photo 2560 1440", "send PopNSwap onButtonPressed 10", "send PopNSwap onButtonPressed 11");
			// Buttons 10 and 11 each print the permission message once, so the count is 2, and no
			// photo appears.
			Assert.Equal(2, play.printed.Count(l => l.StartsWith("message: Permissions Required")));
			Assert.False(play.shown("PopNSwap/userPhoto"));
			Assert.True(play.shown("PopNSwap/selfieParentObject"));
		}
	}

	/// <summary>
	/// Button 12, buttons 13 then 15, and escape each cancel the save panel.
	/// </summary>
	[Theory]
	[InlineData("send PopNSwap onButtonPressed 12")]
	[InlineData("send PopNSwap onButtonPressed 13, send PopNSwap onButtonPressed 15")]
	[InlineData("key escape")]
	public void CancelReturnsToTheSelfieScreen(string cancel)
	{
		using (Play play = maker())
		{
			makeDoll(play);
			play.run("send PopNSwap takeSelfieScreen", "send PopNSwap onButtonPressed 8", "photo 2560 1440", "send PopNSwap onButtonPressed 10");
			play.run(cancel.Split(", "));
			Assert.True(play.shown("PopNSwap/selfieParentObject"));
			Assert.False(play.shown("PopNSwap/savePicObject"));
		}
	}

	[Fact]
	public void AFailedSaveGivesNoStar()
	{
		using (Play play = maker())
		{
			makeDoll(play);
			// A plain file named gallery sits where the gallery folder would be, so the save
			// fails.
			File.WriteAllText(Path.Combine(play.folder, "gallery"), "");
			play.run("send PopNSwap takeSelfieScreen", "send PopNSwap onButtonPressed 8", "photo 2560 1440", "send PopNSwap onButtonPressed 10",
				"send PopNSwap onButtonPressed 13", "send PopNSwap onButtonPressed 14", "wait 2.5");
			Assert.Contains("Image save to gallery failed", play.printed);
			// The failed save gives no star beyond the doll's, and the save button stays so the
			// user can try again.
			Assert.Equal(1, Main.getInstnace().getStars());
			Assert.True(play.shown("PopNSwap/saveToPhotosBtn"));
			play.run("key escape");
			Assert.True(play.shown("PopNSwap/selfieParentObject"));
		}
	}
}
