// The game's scenes and prefabs, built in code as the engine would load them: each script gets the
// objects, child names, array lengths and parent chains that it looks up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using EnhancedUI.EnhancedScroller;
using GAF.Core;
using TMPro;

/// <summary>
/// Builders create each scene's scripts on inactive objects, assign chosen fields, let fill()
/// create the rest, and switch the scripts on last.
/// </summary>
public static class Scenes
{
	/// <summary>Buttons whose click a `send` stands for, by "Type.method arg": they are selected when it is sent.</summary>
	public static readonly Dictionary<string, GameObject> pressedButtons = new Dictionary<string, GameObject>();

	/// <summary>
	/// Resting colour of highlighted button texts; the highlight colour is opaque white.
	/// </summary>
	static readonly Color _pink = new Color(230f / 255f, 3f / 255f, 90f / 255f, 1);

	public static void register()
	{
		// Cleared first because button() adds to it and every new Host calls register. Scenes are
		// registered as builder methods, while the four prefabs are built here straight away.
		pressedButtons.Clear();
		Engine.registerScene(0, buildStart);
		Engine.registerScene(1, buildMenu);
		Engine.registerScene(2, buildCollection);
		Engine.registerScene(3, buildPopNSwap);
		Engine.registerScene(4, buildMatchUp);
		Engine.registerPrefab("prefabs/Badges", badgesPrefab());
		Engine.registerPrefab("prefabs/ParentalGate", parentalGatePrefab());
		Engine.registerPrefab("prefabs/PagePrefab", pagePrefab());
		Engine.registerPrefab("prefabs/UserDoll", userDollPrefab());
	}

	// ---------- helpers ----------

	static GameObject add(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		// Active by default; false keeps the object and everything under it out of Host.all().
		go.SetActive(active);
		return go;
	}

	static T add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return add(name, parent, active).AddComponent<T>();
	}

	/// <summary>The script on an inactive object; fill() and wake() finish it once its fields are set.</summary>
	static T script<T>(string name, Transform parent) where T : Component
	{
		// Inactive, so the script stays off until its builder switches it on after setting its
		// fields.
		return add<T>(name, parent, false);
	}

	static IEnumerable<FieldInfo> fields(Type type)
	{
		// Walks from the script's type up to, but not including, MonoBehaviour. On each level it
		// yields the declared public fields and those marked SerializeField.
		for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
	}

	static object get(Component script, string field)
	{
		// Finds the field by exact name among those; an unknown name makes First throw.
		return fields(script.GetType()).First(f => f.Name == field).GetValue(script);
	}

	static void set(Component script, string field, object value)
	{
		fields(script.GetType()).First(f => f.Name == field).SetValue(script, value);
	}

	/// <summary>Every field still empty gets an object of its own under the script, named after the field:
	/// GameObjects start hidden, engine components shown.</summary>
	static void fill(Component script)
	{
		foreach (FieldInfo f in fields(script.GetType()))
		{
			// A field already set is kept, which is why builders assign their own objects before
			// calling fill.
			if (f.GetValue(script) != null) continue;
			// Leading underscores are dropped, so "_mainBg" makes a child named "mainBg".
			string name = f.Name.TrimStart('_');
			// GameObject fields get an inactive child. A component field gets an active child
			// carrying that component only when its type comes from the engine's assembly and is
			// not a scroller cell view. The game's own scripts, arrays and other types stay null.
			if (f.FieldType == typeof(GameObject))
				f.SetValue(script, add(name, script.transform, false));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly && !typeof(EnhancedScrollerCellView).IsAssignableFrom(f.FieldType))
				f.SetValue(script, add(name, script.transform).AddComponent(f.FieldType));
		}
	}

	static T[] many<T>(string name, Transform parent, int count, bool active = true) where T : Component
	{
		// Numbered from 1: count 3 gives "Text 1", "Text 2", "Text 3". These start active by
		// default, while the GameObject overload below starts its objects inactive.
		return Enumerable.Range(1, count).Select(i => add<T>(name + " " + i, parent, active)).ToArray();
	}

	static GameObject[] many(string name, Transform parent, int count, bool active = false)
	{
		return Enumerable.Range(1, count).Select(i => add(name + " " + i, parent, active)).ToArray();
	}

	/// <summary>A button object whose click calls method(arg) on the script, as the scene wires it.</summary>
	static GameObject button(GameObject go, Component script, string method, object arg = null)
	{
		// An existing Button is reused, so a second call adds another listener to the same button.
		Button b = go.GetComponent<Button>() ?? go.AddComponent<Button>();
		MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// The click passes arg as the only argument, boxed as given (an int stays an int), or no
		// arguments when arg is null.
		b.onClick.AddListener(() => m.Invoke(script, arg == null ? null : new[] { arg }));
		// Matches Host.send's lookup key, e.g. "Menu.onButtonPressed 15". A later button with the
		// same key replaces the earlier one.
		pressedButtons[script.GetType().Name + "." + method + " " + arg] = go;
		return go;
	}

	static Text label(GameObject parent, string name = "Text")
	{
		return add<Text>(name, parent.transform);
	}

	static T under<T>(T component, GameObject parent) where T : Component
	{
		// Reparents and hands back the same component, so the call can sit inside a larger
		// expression.
		component.transform.SetParent(parent.transform);
		return component;
	}

	/// <summary>A scene's canvas with its script, and the script's Animator, on an object of the script's name.</summary>
	static T sceneScript<T>(out Canvas canvas) where T : Component
	{
		// The canvas is an active root object; the script under it stays inactive until its
		// builder finishes.
		canvas = add<Canvas>("Canvas", null);
		canvas.transform.position = new Vector3(480, 320, 0);
		T script = script<T>(typeof(T).Name, canvas.transform);
		script.gameObject.AddComponent<Animator>();
		return script;
	}

	/// <summary>
	/// Needs the three Image fields already filled; each gets its badge sprite by resource path.
	/// </summary>
	static void badgeImages(Component script)
	{
		((Image)get(script, "_badgeBtnImage")).sprite = Resources.Load<Sprite>("badges/badge1");
		((Image)get(script, "_badge2Image")).sprite = Resources.Load<Sprite>("badges/badge2");
		((Image)get(script, "_badge3Image")).sprite = Resources.Load<Sprite>("badges/badge3");
	}

	static GameObject bio(string name, Transform parent)
	{
		// The panel and its three button objects start hidden, each button with a Text. Collection
		// later finds the buttons by these exact names.
		GameObject bio = add(name, parent, false);
		label(add("WantItButton", bio.transform, false));
		label(add("HaveItButton", bio.transform, false));
		label(add("DontWantItButton", bio.transform, false));
		add<Image>("Doll", bio.transform, false);
		label(add("BioLabel", bio.transform), "TypeText");
		label(bio, "DollNameText");
		label(bio, "DollBioText");
		return bio;
	}

	static EnhancedScroller scroller(string name, Transform parent, bool loop, float viewportSize)
	{
		EnhancedScroller s = add<EnhancedScroller>(name, parent);
		// Builders pass viewport size as cells in view times cell size, e.g. 3 * 260 for the hair
		// reel.
		s.Loop = loop;
		s.viewportSize = viewportSize;
		return s;
	}

	/// <summary>A prefab: outside the scene, only its copies wake.</summary>
	static GameObject prefab(string name, string path = null)
	{
		GameObject go = new GameObject(name);
		// Registered under path, which is null when the prefab is reached only through a script
		// field.
		Engine.registerPrefab(path, go);
		return go;
	}

	static T partPrefab<T>(string name) where T : OutfitCellView
	{
		GameObject go = prefab(name);
		T view = go.AddComponent<T>();
		// The cell shows its part through an Image on the cell's own object.
		view._imageToDisplay = go.AddComponent<Image>();
		return view;
	}

	/// <summary>The three looping reels of hair, body and outfit, about three cells in view, and their cell prefabs.</summary>
	static void partReels(Component controller, Transform parent)
	{
		set(controller, "_hairScroller", scroller("HairScroller", parent, true, 3 * 260));
		set(controller, "_bodyScroller", scroller("BodyScroller", parent, true, 3 * 280));
		set(controller, "_outfitScroller", scroller("OutfitScroller", parent, true, 3 * 210));
		set(controller, "hairCellPrefab", partPrefab<HairCellView>("HairCellView"));
		set(controller, "bodyCellPrefab", partPrefab<BodyCellView>("BodyCellView"));
		set(controller, "outfitCellPrefab", partPrefab<OutfitCellView>("OutfitCellView"));
	}

	// ---------- scene 0: start ----------

	static void buildStart()
	{
		// Main starts inactive and is switched on only after StartGame is filled, just before
		// StartGame itself.
		GameObject main = add("Main", null, false);
		Main m = main.AddComponent<Main>();
		main.AddComponent<AudioSource>();
		m._chartboost = main.AddComponent<ChartboostClass>();

		StartGame start = script<StartGame>("StartGame", null);
		set(start, "_animator", start.gameObject.AddComponent<Animator>());
		// fill runs after _animator is set, so the Animator on StartGame's own object is kept.
		fill(start);
		// fill put the flowers component on an active child, so it is hidden here. The three
		// GameObjects next are set inactive explicitly, and the logo is the one shown.
		start._flowers.gameObject.SetActive(false);
		foreach (GameObject hidden in new[] { start._mainBg, start._clouds, start._mixieTitle }) hidden.SetActive(false);
		start._calvirelLogo.SetActive(true);
		main.SetActive(true);
		start.gameObject.SetActive(true);
	}

	// ---------- scene 1: menu ----------

	static void buildMenu()
	{
		Menu menu = sceneScript<Menu>(out Canvas canvas);
		canvas.gameObject.AddComponent<CanvasReference>();
		menu._canvas = canvas.gameObject;
		// Set before fill, so fill leaves this array alone.
		menu._scrollerPosition = new[] { new Vector3(0, 0, 0), new Vector3(2000, 0, 0) };
		fill(menu);
		// fill left these GameObjects inactive. They are turned on, and the four sound objects
		// also get an AudioSource each.
		foreach (GameObject shown in new[] { menu._buttons, menu._mixieLogo, menu._bgMusic, menu._startSound, menu._landingSound, menu._buttonSound })
			shown.SetActive(true);
		foreach (GameObject sound in new[] { menu._bgMusic, menu._startSound, menu._landingSound, menu._buttonSound })
			sound.AddComponent<AudioSource>();
		menu._dolls.AddComponent<Animator>();
		menu._versionLabel.gameObject.SetActive(false);
		badgeImages(menu);

		// the badge intro and its start button
		GameObject startBtn = under(menu._badgesStartBtn, menu._badgeIntro).gameObject;
		// Calls onButtonPressed(15) on click and is registered under "Menu.onButtonPressed 15".
		button(startBtn, menu, "onButtonPressed", 15);
		// The button's text moves under it and is highlighted in pink and white.
		highlight(startBtn, under(menu._bagdesStartBtnText, startBtn));

		// the quit pop-up
		menu._yesBtnText = under(menu._yesBtnText, highlight(add("YesButton", menu._quitPopUp.transform), menu._yesBtnText));
		// under moves each Text into its new highlighted button and returns it, so the field keeps
		// the same Text.
		menu._noBtnText = under(menu._noBtnText, highlight(add("NoButton", menu._quitPopUp.transform), menu._noBtnText));

		// settings: privacy and terms
		under(menu._volumeSlider, menu._settings).onValueChanged.AddListener(v => menu.volumeChanged());
		// The privacy and terms panels move under settings, and the page buttons move under the
		// terms panel.
		menu._privacy.transform.SetParent(menu._settings.transform);
		menu._eula.transform.SetParent(menu._settings.transform);
		menu._prevBtn.transform.SetParent(menu._eula.transform);
		menu._nextBtn.transform.SetParent(menu._eula.transform);
		// The privacy panel gets link buttons with ids 1, 2 and 6.
		foreach (int id in new[] { 1, 2, 6 }) link(menu._privacy, id);
		FadeIn fade = menu._privacy.AddComponent<FadeIn>();
		fade._canvasGroup = menu._privacy.AddComponent<CanvasGroup>();
		// The fade starts fully transparent.
		fade._canvasGroup.alpha = 0;

		Eula eula = script<Eula>("Eula", menu._eula.transform);
		eula._pages = many("Page", eula.transform, 2, true);
		eula._textContainers = many("TextContainer", eula.transform, 2, true);
		// Pages stack 1450 apart: page 0 at y 0, page 1 at y -1450.
		for (int i = 0; i < 2; i++) eula._pages[i].transform.localPosition = new Vector3(0, -1450 * i, 0);
		eula.gameObject.SetActive(true);

		EULAScrollerController terms = script<EULAScrollerController>("EULAScrollerController", menu._eula.transform);
		terms.myScroller = scroller("Scroller", terms.transform, false, 1450);
		// The private textCount array is read from the new component; its initializer has run
		// because AddComponent created the instance.
		int[] textCount = (int[])typeof(EULAScrollerController).GetField("textCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(terms);
		// Page number to the link id placed in that page's cell.
		var links = new Dictionary<int, int> { { 2, 3 }, { 10, 4 }, { 11, 5 }, { 16, 8 }, { 23, 7 } };
		foreach (FieldInfo f in fields(typeof(EULAScrollerController)).Where(f => f.Name.StartsWith("_cellPrefab_")))
		{
			// "_cellPrefab_16" splits into "", "cellPrefab", "16", so the page is the third part.
			// Any part after it makes parts.Length greater than 3.
			string[] parts = f.Name.Split('_');
			int page = int.Parse(parts[2]);
			GameObject cell = prefab("Terms");
			Component view = cell.AddComponent(f.FieldType);
			// Pages above 23 reuse page 23's label count; page 5 uses textCount[4].
			int labels = textCount[Math.Min(page, 23) - 1];
			// The cell's public displayText gets that many TextMeshProUGUI labels.
			view.GetType().GetField("displayText").SetValue(view, many<TextMeshProUGUI>("Text", cell.transform, labels));
			// Pages 2, 10, 11 and 16 always get their link. Page 23 gets link 7 only for a field
			// name with a part after the page number.
			if (links.ContainsKey(page) && (page < 17 || parts.Length > 3)) link(cell, links[page]);
			f.SetValue(terms, view);
		}
		terms.gameObject.SetActive(true);
		menu._eulaScroller = terms;

		menu.gameObject.SetActive(true);
	}

	static GameObject highlight(GameObject buttonObject, Text text)
	{
		ButtonTextHighlight h = buttonObject.AddComponent<ButtonTextHighlight>();
		h._textToHighlight = text;
		h._originalColor = _pink;
		h._highLightColor = new Color(1, 1, 1, 1);
		return buttonObject;
	}

	static void link(GameObject panel, int id)
	{
		GameObject go = add("Link " + id, panel.transform);
		go.AddComponent<Button>();
		go.AddComponent<LinkButton>()._linkId = id;
	}

	// ---------- scene 2: collection and gallery ----------

	static void buildCollection()
	{
		Collection c = sceneScript<Collection>(out Canvas canvas);
		c._myCanvas = canvas;

		// Scroll content starts hidden with a Content child, and the snap component sits on it.
		c._scrollContent = add("ScrollContent", c.transform, false);
		add("Content", c._scrollContent.transform);
		c._scrollContent.AddComponent<ScrollRect>();
		HorizontalScrollSnap snap = c._scrollContent.AddComponent<HorizontalScrollSnap>();

		c._dollBioBlueObject = bio("DollBioBlue", c.transform);
		c._dollBioPinkObject = bio("DollBioPink", c.transform);
		c._dollBioYellowObject = bio("DollBioYellow", c.transform);
		GameObject[] bios = { c._dollBioBlueObject, c._dollBioPinkObject, c._dollBioYellowObject };
		// One object per bio, in the order blue, pink, yellow, found by the names bio() gave them.
		c._wantItBtn = bios.Select(b => b.transform.Find("WantItButton").gameObject).ToArray();
		c._haveItBtn = bios.Select(b => b.transform.Find("HaveItButton").gameObject).ToArray();
		c._dontWantBtn = bios.Select(b => b.transform.Find("DontWantItButton").gameObject).ToArray();

		GameObject filters = add("CollectionFilters", c.transform);
		c._collectionFilterBtns = many("Filter", filters.transform, 8);
		GameObject galleryFilters = add("GalleryFilters", c.transform);
		c._galleryFilterBtns = many("Filter", galleryFilters.transform, 3);
		// Each filter calls displayDolls with its zero-based index. Both sets register
		// "Collection.displayDolls 0" to "2", so for those three keys the gallery buttons, added
		// later, are the ones a send selects.
		for (int i = 0; i < 8; i++) label(button(c._collectionFilterBtns[i], c, "displayDolls", i));
		for (int i = 0; i < 3; i++) label(button(c._galleryFilterBtns[i], c, "displayDolls", i));

		button(add("StartButton", c.transform), c, "onButtonPressed", 1);
		c._bannerImages = many<Image>("Banner", c.transform, 4, false);
		// Banner images start hidden and use sprites banner1 to banner4.
		for (int i = 0; i < 4; i++) c._bannerImages[i].sprite = Resources.Load<Sprite>("banners/banner" + (i + 1));

		c._collectionTutorial = add("CollectionTutorial", c.transform, false);
		c._galleryTutorial = add("GalleryTutorial", c.transform, false);
		c._collectionInformationText = many<Text>("InformationText", c._collectionTutorial.transform, 8);
		c._galleryInformationText = many<Text>("InformationText", c._galleryTutorial.transform, 6);
		c._haveItText = new[] { label(c._collectionTutorial, "HaveItText") };
		c._wantItText = new[] { label(c._collectionTutorial, "WantItText") };
		c._tapAndHoldTutorial = add("TapAndHoldTutorial", c.transform, false);
		label(c._tapAndHoldTutorial, "TutorialText");

		// Runs after the fields above are set, so those are kept.
		fill(c);
		foreach (GameObject sound in new[] { c._startSound, c._cubetasticSound, c._bubbleSound })
		{
			sound.SetActive(true);
			sound.AddComponent<AudioSource>();
		}
		// The page buttons come from fill and get their Button after the snap is pointed at them.
		snap.NextButton = c._nextBtn;
		snap.PrevButton = c._previousBtn;
		foreach (GameObject pageButton in new[] { c._nextBtn, c._previousBtn }) pageButton.AddComponent<Button>();
		c._dollToMoveImage.gameObject.SetActive(false);
		c._versionLabel.gameObject.SetActive(false);
		c._goToCollectionText.transform.SetParent(c._goToCollectionPopUp.transform);
		c._collectionBtnText.transform.SetParent(c._goToCollectionPopUp.transform);
		c._pinkPopBG.sprite = Resources.Load<Sprite>("backgrounds/pink");
		badgeImages(c);

		// The highlight object gets a trigger script, a disabled Image and a hidden text child,
		// and is itself shown.
		CollisionTrigger haveIt = c._haveItHighlighted.AddComponent<CollisionTrigger>();
		c._haveItHighlighted.AddComponent<Image>().enabled = false;
		c._haveItHighlighted.SetActive(true);
		haveIt._text = add("HaveItText", c._haveItHighlighted.transform, false);

		c.gameObject.SetActive(true);
	}

	// ---------- scene 3: pop and swap ----------

	static void buildPopNSwap()
	{
		PopNSwap p = sceneScript<PopNSwap>(out Canvas canvas);
		canvas.gameObject.AddComponent<AudioSource>();
		set(p, "_canvas", canvas);

		// the doll maker: three reels and their filter lists
		GameObject maker = add("createDollParentObject", p.transform);
		maker.AddComponent<CanvasGroup>();
		set(p, "_createDollParentObject", maker);
		GameObject reels = add("Reels", maker.transform);
		// Starts inactive under the PopNSwap object and is linked back to it.
		ScrollerController sc = script<ScrollerController>("ScrollerController", p.transform);
		sc._popSwap = p;
		partReels(sc, reels.transform);
		// Non-looping filter lists, each about eight 70-unit cells in view.
		sc._hairFilterScroller = scroller("HairFilterScroller", reels.transform, false, 8 * 70);
		sc._bodyFilterScroller = scroller("BodyFilterScroller", reels.transform, false, 8 * 70);
		sc._outfitFilterScroller = scroller("OutfitFilterScroller", reels.transform, false, 8 * 70);
		// The text cell prefab carries a Button and a Text child.
		GameObject textCell = prefab("TextCellView");
		TextCellView textView = textCell.AddComponent<TextCellView>();
		textCell.AddComponent<Button>();
		textView._textToDisplay = label(textCell);
		sc.textPrefab = textView;
		sc._imageScrollerPositions = new[] { new Vector3(-300, 0, 0), new Vector3(0, 0, 0), new Vector3(300, 0, 0) };
		// ToArray copies, so the filter positions are a separate array holding the same three
		// vectors.
		sc._filterScrollerPositions = sc._imageScrollerPositions.ToArray();
		sc._offScreenPosition = new Vector3(5000, 0, 0);
		fill(sc);
		set(p, "_scrollController", sc);

		// the parts whose parents the script shows and hides
		set(p, "_personalityBtns", many("PersonalityButton", add("PersonalitySelectObject", p.transform, false).transform, 8, true));
		set(p, "_personalitySelectObject", ((GameObject[])get(p, "_personalityBtns"))[0].transform.parent.gameObject);
		// The eight personality buttons are active but under a hidden parent; each gets a Button.
		foreach (GameObject b in (GameObject[])get(p, "_personalityBtns")) b.AddComponent<Button>();
		// Each name gets a panel with a Text, e.g. "_questionText" makes the shown panel
		// "questionTextPanel" holding Text "questionText". The other three panels start hidden.
		foreach (string name in new[] { "_questionText", "_addToGalleryText", "_dollPersonalityText", "_badgeLevelText" })
			set(p, name, label(add(name.TrimStart('_') + "Panel", p.transform, name == "_questionText"), name.TrimStart('_')));
		set(p, "_checkOutDollParentObject", add("checkOutDollParentObject", p.transform, false));
		GameObject composed = add("ComposeDoll", ((GameObject)get(p, "_checkOutDollParentObject")).transform);
		foreach (string part in new[] { "Hair", "Body", "Outfit" })
			set(p, "_composeDoll" + part, add<Image>("composeDoll" + part, composed.transform));
		GameObject selfieDoll = add("SelfieDollPanel", p.transform, false);
		set(p, "_selfieDollObject", add("selfieDollObject", selfieDoll.transform));
		((GameObject)get(p, "_selfieDollObject")).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 800);
		// Nine images named by source and part, e.g. "selfieDoll_camera_hair", all under the
		// selfie doll object.
		foreach (string source in new[] { "camera", "device", "pic" })
			foreach (string part in new[] { "hair", "body", "outfit" })
				set(p, "_selfieDoll_" + source + "_" + part, add<Image>("selfieDoll_" + source + "_" + part, ((GameObject)get(p, "_selfieDollObject")).transform));
		((Image)get(p, "_selfieDoll_pic_hair")).GetComponent<RectTransform>().sizeDelta = new Vector2(400, 800);

		fill(p);
		foreach (string name in new[] { "_yesBtn", "_noBtn" })
			label((GameObject)get(p, name));
		GameObject confirm = (GameObject)get(p, "_personalityConfirmBtn");
		// The confirm button starts not interactable and moves under the personality selection.
		confirm.AddComponent<Button>().interactable = false;
		confirm.transform.SetParent(((GameObject)get(p, "_personalitySelectObject")).transform);
		confirm.SetActive(true);
		((InputField)get(p, "_nameInputField")).onValueChanged.AddListener(s => p.inputFieldDidChange());
		((InputField)get(p, "_nameInputField")).gameObject.SetActive(false);
		((Text)get(p, "_versionLabel")).gameObject.SetActive(false);
		((Image)get(p, "_mixieLogo")).gameObject.SetActive(false);
		((Text)get(p, "_newStarText")).gameObject.SetActive(false);
		p._userPhoto.SetActive(false);
		p._userPhoto.AddComponent<Image>();
		// All set and cancel move under the save-picture object and are shown below.
		foreach (string name in new[] { "_allSetBtn", "_cancelBtn" })
			((GameObject)get(p, name)).transform.SetParent(((GameObject)get(p, "_savePicObject")).transform);
		foreach (string shown in new[] { "_tutorialObject", "_popSwapTitle", "_yesBtn", "_noBtn", "_allSetBtn", "_cancelBtn" })
			((GameObject)get(p, shown)).SetActive(true);
		// Registered as "PopNSwap.onButtonPressed 1"; the type name keeps it apart from
		// Collection's button with the same method and argument.
		GameObject startBtn = add("StartButton", ((GameObject)get(p, "_tutorialObject")).transform);
		startBtn.AddComponent<AudioSource>();
		button(startBtn, p, "onButtonPressed", 1);
		badgeImages(p);

		// The scroll controller is switched on before PopNSwap.
		sc.gameObject.SetActive(true);
		p.gameObject.SetActive(true);
	}

	// ---------- scene 4: match up ----------

	static void buildMatchUp()
	{
		MatchUp m = sceneScript<MatchUp>(out Canvas canvas);
		canvas.gameObject.AddComponent<AudioSource>();
		set(m, "_canvas", canvas);

		GameObject levelSelection = add("levelSelection", m.transform, false);
		set(m, "_levelSelection", levelSelection);
		GameObject levelBtns = add("levelBtns", levelSelection.transform);
		set(m, "_levelBtns", levelBtns);
		// Levels 1 to 3 map to easy, medium and hard. "mediumButton" calls setDifficult(2), and
		// its Text "_mediumBtnText" goes into the field of that name.
		for (int level = 1; level <= 3; level++)
		{
			string name = new[] { "easy", "medium", "hard" }[level - 1];
			set(m, "_" + name + "BtnText", label(button(add(name + "Button", levelBtns.transform), m, "setDifficult", level), "_" + name + "BtnText"));
		}

		GameObject maker = add("createDollParentObject", levelSelection.transform);
		maker.AddComponent<CanvasGroup>();
		set(m, "_createDollParentObject", maker);
		GameObject reels = add("Reels", maker.transform);
		MatchUpScrollController sc = script<MatchUpScrollController>("MatchUpScrollController", m.transform);
		partReels(sc, reels.transform);
		// Three positions, all zero vectors.
		sc._imageScrollerPositions = new Vector3[3];
		fill(sc);
		set(m, "_scrollController", sc);

		m._dollBioBlueObject = bio("DollBioBlue", m.transform);
		m._dollBioPinkObject = bio("DollBioPink", m.transform);
		m._dollBioYellowObject = bio("DollBioYellow", m.transform);
		set(m, "_levelProgressionText", label(add("levelProgressionPanel", levelSelection.transform), "levelProgressionText"));
		set(m, "_badgeLevelText", label(add("badgeLevelPanel", m.transform, false), "badgeLevelText"));
		GameObject tutorial = add("tutorialObject", m.transform);
		set(m, "_tutorialObject", tutorial);
		GameObject startBtn = add("StartButton", tutorial.transform);
		startBtn.AddComponent<AudioSource>();
		set(m, "_startBtnText", label(button(startBtn, m, "onButtonPressed", 1), "startBtnText"));
		set(m, "_doneBtn", button(add("doneBtn", m.transform), m, "onButtonPressed", 6));
		set(m, "_readyBtn", button(add("readyBtn", maker.transform), m, "onButtonPressed", 7));

		// Runs after the fields above are set, so those are kept.
		fill(m);
		foreach (string name in new[] { "_yesBtn", "_noBtn" })
			label((GameObject)get(m, name));
		foreach (string shown in new[] { "_tutorialBg", "_flowers", "_homeButton", "_badgesBtn", "_skillUpGameObj", "_titleBg1", "_titleBg2" })
			((GameObject)get(m, shown)).SetActive(true);
		((Text)get(m, "_versionLabel")).gameObject.SetActive(false);
		((Text)get(m, "_newStarText")).gameObject.SetActive(false);
		((Text)get(m, "_messageText")).gameObject.SetActive(false);
		// The composed doll images that fill created move under the doll-to-memorize object.
		foreach (string part in new[] { "Hair", "Body", "Outfit" })
			((Image)get(m, "_composeDoll" + part)).transform.SetParent(((GameObject)get(m, "_dollToMemorizeParentObject")).transform);
		((Text)get(m, "_timerText")).transform.SetParent(((GameObject)get(m, "_timer")).transform);
		badgeImages(m);

		sc.gameObject.SetActive(true);
		m.gameObject.SetActive(true);
	}

	// ---------- prefabs ----------

	static GameObject badgesPrefab()
	{
		GameObject root = prefab("Badges");
		Badges b = root.AddComponent<Badges>();
		set(b, "_textArray", many<Text>("Text", root.transform, 3));
		set(b, "_activeStars", many("Star", root.transform, 3));
		// Eight badge Images with sprites badge_1 to badge_8, each with an active Lock child. The
		// locks fill _lockedBadges in badge order.
		GameObject[] locks = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			Image badge = add<Image>("Badge " + (i + 1), root.transform);
			badge.sprite = Resources.Load<Sprite>("badges/badge_" + (i + 1));
			locks[i] = add("Lock", badge.transform);
		}
		set(b, "_lockedBadges", locks);
		fill(b);
		((Text)get(b, "_versionLabel")).gameObject.SetActive(false);
		((Image)get(b, "_mainBadgeImage")).sprite = Resources.Load<Sprite>("badges/badge_main");
		return root;
	}

	static GameObject parentalGatePrefab()
	{
		GameObject root = prefab("ParentalGate");
		fill(root.AddComponent<ParentalGate>());
		return root;
	}

	static GameObject pagePrefab()
	{
		GameObject page = prefab("PagePrefab");
		// Each of the eight dolls has an Image, a Button and a LongPressEventTrigger, so both tap
		// and hold commands reach it.
		for (int i = 1; i <= 8; i++)
		{
			GameObject doll = add("Doll " + i, page.transform);
			doll.AddComponent<Image>();
			doll.AddComponent<Button>();
			doll.AddComponent<LongPressEventTrigger>();
			label(add<Image>("NameBanner", doll.transform).gameObject, "DollName");
			add("WantIt", doll.transform, false);
			add("HaveIt", doll.transform, false);
			add<Image>("Silhouette", doll.transform, false);
			label(doll, "Personality");
		}
		return page;
	}

	static GameObject userDollPrefab()
	{
		GameObject doll = prefab("UserDoll");
		// Three Images named Hair, Body and Outfit.
		foreach (string part in new[] { "Hair", "Body", "Outfit" }) add<Image>(part, doll.transform);
		return doll;
	}
}
