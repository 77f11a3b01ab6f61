/*
 * Runs a memory mini-game: a randomly chosen doll is shown for a timed period, then the player
 * rebuilds it from hair, body and outfit pickers, and the result is checked against the shown
 * doll. An integer progress state (0 selection, 1 memorize, 2 compose, 3 result) decides what the
 * back button, the Escape key and the end of the one-second countdown do. setDifficult starts a
 * round, and updateTime runs through InvokeRepeating and hands off to showDollCreation and then
 * showDollCreated. onButtonPressed dispatches every UI button by an integer tag. Localized text,
 * the doll collection, level progress, badges and volume all come from the Main singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MatchUp : MonoBehaviour
{
  public GameObject _dollBioBlueObject;
  public GameObject _dollBioPinkObject;
  public GameObject _dollBioYellowObject;
  public GameObject _dollBioBg;

  [SerializeField]
  private Text _titleText;
  [SerializeField]
  private Text _introText;
  [SerializeField]
  private Text _startBtnText;

  [SerializeField]
  private Text _easyBtnText;
  [SerializeField]
  private Text _mediumBtnText;
  [SerializeField]
  private Text _hardBtnText;
  [SerializeField]
  private Text _newStarText;
  [SerializeField]
  private Text _messageText;
  [SerializeField]
  private Text _timerText;
  [SerializeField]
  private Text _dollMatchedText;
  [SerializeField]
  private Text _levelProgressionText;
  [SerializeField]
  private Text _badgesBtnText;

  [SerializeField]
  private Text _versionLabel;

  [SerializeField]
  private GameObject _tutorialBg;
  [SerializeField]
  private GameObject _tutorialObject;
  [SerializeField]
  private GameObject _flowers;
  [SerializeField]
  private GameObject _mainBg;
  [SerializeField]
  private GameObject _titleBg1;
  [SerializeField]
  private GameObject _titleBg2;
  [SerializeField]
  private GameObject _skillUpGameObj;
  [SerializeField]
  private GameObject _soCloseTitle;
  [SerializeField]
  private GameObject _levelSelection;
  [SerializeField]
  private GameObject _levelBtns;
  [SerializeField]
  private GameObject _dollToMemorizeParentObject;
  [SerializeField]
  private GameObject _timer;
  [SerializeField]
  private GameObject _homeButton;
  [SerializeField]
  private GameObject _yesBtn;
  [SerializeField]
  private GameObject _noBtn;
  [SerializeField]
  private GameObject _backBtn;
  [SerializeField]
  private GameObject _badgesBtn;
  [SerializeField]
  private GameObject _doneBtn;
  [SerializeField]
  private GameObject _readyBtn;

  [SerializeField]
  private GameObject _matchUpWrongBtn;

  [SerializeField]
  private Image _composeDollHair;
  [SerializeField]
  private Image _composeDollBody;
  [SerializeField]
  private Image _composeDollOutfit;

  [SerializeField]
  private Image _composeDollHairDummy;
  [SerializeField]
  private Image _composeDollBodyDummy;
  [SerializeField]
  private Image _composeDollOutfitDummy;

  [SerializeField]
  private MatchUpScrollController _scrollController;
  [SerializeField]
  private GameObject _createDollParentObject;

  /// <summary>
  /// Bio panel that is open now, or null when none is open; Update checks it for null to tell
  /// whether the correct-match bio screen is showing.
  /// </summary>
  protected GameObject _currentDollBioObject;

  [SerializeField]
  private Text _badgeLevelText;
  [SerializeField]
  private Text _badgeNoText;

  [SerializeField]
  private ParticleSystem _particle;

  [SerializeField]
  private Canvas _canvas;
  [SerializeField]
  private AudioSource _buttonSound;

  [SerializeField]
  private Image _badgeBtnImage;
  [SerializeField]
  private Image _badge2Image;
  [SerializeField]
  private Image _badge3Image;

  private string _dollName;
  /// <summary>
  /// Round phase: 0 is level selection, 1 is memorizing, 2 is composing and 3 is the result;
  /// updateTime, the back button and Escape all branch on it.
  /// </summary>
  private int _currentProgress;
  private int _currentTag = -1;
  /// <summary>
  /// One-based difficulty (1 easy, 2 medium, 3 hard), or -1 when no round is running; the arrays
  /// below are read at _difficulty - 1.
  /// </summary>
  private int _difficulty = -1;
  private int _currentTime;
  /// <summary>
  /// Seconds allowed per phase by difficulty: easy 60, medium 30, hard 15.
  /// </summary>
  private int[] _levelTime = new int[] { 60, 30, 15 };
  /// <summary>
  /// Number of dolls the scroll controller is given for each difficulty, passed to loadData
  /// together with the answer index.
  /// </summary>
  private int[] _maxDollCount = new int[] { 5, 10, 15 };
  /// <summary>
  /// Index into Main's mixie collection of the doll to memorize; it is also the answer that
  /// checkDoll compares each picker index against.
  /// </summary>
  private int _dollShownId = -1;

  void Start()
  {
    // In debug builds the version number is shown on screen.
    if (Main._debug) {
      _versionLabel.gameObject.SetActive(true);
      _versionLabel.text= Main._versionNo;
    }


    _titleText.text = Main.getInstnace().getText("matchUp_title");
    _introText.text = Main.getInstnace().getText("matchUp_intro");
    _startBtnText.text = Main.getInstnace().getText("start");
    _easyBtnText.text = Main.getInstnace().getText("easy");
    _mediumBtnText.text = Main.getInstnace().getText("medium");
    _hardBtnText.text = Main.getInstnace().getText("hard");
    _yesBtn.transform.FindChild("Text").gameObject.GetComponent<Text>().text = Main.getInstnace().getText("yes");
    _noBtn.transform.FindChild("Text").gameObject.GetComponent<Text>().text = Main.getInstnace().getText("no");

    // Unlocks difficulty buttons up to the stored level and fills the progress hint by replacing
    // the tokens "$$" (current level name), "##" (wins still needed) and "@@" (next level name).
    int level = Main.getInstnace()._matchUpLevel;
    string nextLevelText = Main.getInstnace().getText("nextLevelMsg");
    int levelCount = Main.getInstnace()._matchUpLevelCount;
    // At level 3 every button stays enabled and the hint panel is hidden, since there is no
    // further level.
    if (level == 3) {
      _levelProgressionText.transform.parent.gameObject.SetActive(false);
    } else if(level == 2) {
      _hardBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      nextLevelText = nextLevelText.Replace("$$", _mediumBtnText.text);
      // Medium needs 5 wins in total: with a stored count of 3, "##" becomes 2.
      levelCount = 5 - levelCount;
      nextLevelText = nextLevelText.Replace("##", levelCount.ToString());
      nextLevelText = nextLevelText.Replace("@@", _hardBtnText.text);
      // Singular wording for exactly one remaining win, e.g. "1 times" becomes "1 time".
      if (levelCount == 1) {
        nextLevelText = nextLevelText.Replace("times", "time");
      }
      _levelProgressionText.text = nextLevelText;
    } else {
      _hardBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      _mediumBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      levelCount = 3 - levelCount;
      nextLevelText = nextLevelText.Replace("$$", _easyBtnText.text);
      nextLevelText = nextLevelText.Replace("##", levelCount.ToString());
      nextLevelText = nextLevelText.Replace("@@", _mediumBtnText.text);
      if (levelCount == 1) {
        nextLevelText = nextLevelText.Replace("times", "time");
      }
      _levelProgressionText.text = nextLevelText;
    }

    _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
    // The badge button art changes with the badge count: 0–3 keep the default sprite, 4–6 use the
    // second sprite and 7 or more use the third.
    if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
      _badgeBtnImage.sprite = _badge2Image.sprite;
    } else if (Main.getInstnace().getBadges() >= 7) {
      _badgeBtnImage.sprite = _badge3Image.sprite;
    }
  }

  /// <summary>
  /// Leaves the tutorial view for the level selection screen.
  /// </summary>
  public void showLevelSelection()
  {
    _tutorialBg.SetActive(false);
    _tutorialObject.SetActive(false);
    _flowers.SetActive(false);
    _mainBg.SetActive(true);
    _levelSelection.SetActive(true);
  }
	
  /// <summary>
  /// Starts a round at difficulty level (1–3): shows the timer and the memorize prompt, picks the
  /// doll and gives its index to the scroll controller. It must run before updateTime or
  /// showDollCreation, because both index the arrays with _difficulty.
  /// </summary>
  public void setDifficult(int level)
  {
    playButtonSound();

    _difficulty = level;

    _levelBtns.SetActive(false);
    _timer.SetActive(true);
    // Easy starts at 60, so the label reads ":60"; every starting value is two digits, so no zero
    // padding is needed here.
    _currentTime = _levelTime[_difficulty - 1];
    _timerText.text = ":" + _currentTime.ToString();
    _skillUpGameObj.SetActive(false);
    _messageText.gameObject.SetActive(true);
    _messageText.text = Main.getInstnace().getText("memorizeCharacter");
    _backBtn.SetActive(true);
    _dollToMemorizeParentObject.SetActive(true);
    setUpDoll();
    _scrollController.loadData(_dollShownId, _maxDollCount[_difficulty-1]);

    // Phase 1 tells updateTime to move on to composition when the time runs out.
    _currentProgress = 1;

    // Ticks once a second, starting one second from now; each path out of the phase stops it with
    // CancelInvoke before anything else.
    InvokeRepeating("updateTime", 1f, 1f);
  }
    
  /// <summary>
  /// Counts down one second per call and, at zero, stops the repeat and moves on after half a
  /// second: from memorizing (1) to composition, or from composition (2) to the result.
  /// </summary>
  public void updateTime()
  {
    // While the badges prefab is open under the canvas the tick does nothing, so the countdown
    // pauses instead of running out behind it.
    if(_canvas.transform.FindChild("Badges(Clone)") != null){
      return; // so that timer will not update
    }
    _currentTime--;
    // Values under 10 are padded to two digits, e.g. 9 shows as ":09".
    if (_currentTime >= 10) {
      _timerText.text = ":" + _currentTime.ToString();
    } else {
      _timerText.text = ":0" + _currentTime.ToString();
    }

    if (_currentTime == 0) {
      CancelInvoke("updateTime");

      _messageText.text = Main.getInstnace().getText("timeUp");

      if (_currentProgress == 1) {
        Invoke("showDollCreation", 0.5f);
      } else if (_currentProgress == 2) {
        Invoke("showDollCreated", 0.5f);
      }      
    }
  }

  /// <summary>
  /// Opens the composition phase: hides the shown doll, resets the timer to the full time for the
  /// difficulty and sets phase 2, so the next zero ends with showDollCreated.
  /// </summary>
  public void showDollCreation()
  {
    _doneBtn.SetActive(false);
    _createDollParentObject.SetActive(true);
    // Alpha is set to fully visible each time, because the panel's CanvasGroup may have been faded
    // out earlier.
    _createDollParentObject.GetComponent<CanvasGroup>().alpha = 1.0f;
    _scrollController.setScrollLocation();
    _dollToMemorizeParentObject.SetActive(false);
    _messageText.text = Main.getInstnace().getText("matchPiece");
    _currentTime = _levelTime[_difficulty - 1];
    _currentProgress = 2;

    InvokeRepeating("updateTime", 1f, 1f);
  }
    
  /// <summary>
  /// Picks a random doll index in [0, Count) from Main's collection and loads its three part
  /// sprites into the compose images. The collection must not be empty: with zero entries Next
  /// returns 0 and the list lookup throws.
  /// </summary>
  protected void setUpDoll()
  {
    List<Mixie> mixies = Main.getInstnace().getMixieCollection();
    // Seeded from the hash of the current time, so each call uses a new generator.
    System.Random random = new System.Random(DateTime.Now.GetHashCode());
    int dollIndex = random.Next(0, mixies.Count);
    _dollShownId = dollIndex;
    Debug.Log("doll to show id " + _dollShownId);
    Mixie dollItem = mixies[dollIndex];
    _composeDollHair.sprite = Resources.Load<Sprite>(dollItem.hair_id);
    _composeDollBody.sprite = Resources.Load<Sprite>(dollItem.body_id);
    _composeDollOutfit.sprite = Resources.Load<Sprite>(dollItem.outfit_id);
  }

  /// <summary>
  /// Ends composition and shows the player's build in the compose images, then offers Yes and No.
  /// Each picker index selects a separate collection entry, so hair, body and outfit can come from
  /// three different dolls.
  /// </summary>
  public void showDollCreated()
  {
    // The Ready button was disabled when pressed earlier; it is re-enabled here so the next round
    // can use it.
    _readyBtn.GetComponent<Button>().interactable = true;
    _scrollController.playSound(3);
    _createDollParentObject.SetActive(false);
    _timer.SetActive(false);
    _messageText.text = Main.getInstnace().getText("allSet");
    _dollToMemorizeParentObject.SetActive(true);
    _yesBtn.SetActive(true);
    _noBtn.SetActive(true);
    List<Mixie> mixies = Main.getInstnace().getMixieCollection();
    // Phase 3 makes the back button start a new round at the same difficulty.
    _currentProgress = 3;
    _backBtn.SetActive(false);
    _composeDollHair.sprite = Resources.Load<Sprite>(mixies [_scrollController.getCurrentHairId()].hair_id);  
    _composeDollBody.sprite = Resources.Load<Sprite>(mixies [_scrollController.getCurrentBodyId()].body_id);  
    _composeDollOutfit.sprite = Resources.Load<Sprite>(mixies [_scrollController.getCurrentOutfitId()].outfit_id);  
  }

  /// <summary>
  /// Handles every button by tag: 1 start, 2 main menu, 3 back or reset, 4 badges, 5 done, 6 skip
  /// memorizing, 7 finish composing, 8 close the bio after a correct match, 9 and 10 add to the
  /// gallery, and 11 leave the wrong-result screen.
  /// </summary>
  public void onButtonPressed(int tag)
  {
    // The start button plays its own AudioSource, so it skips the shared click sound.
    if (tag != 1) {
      playButtonSound();
    }
    switch (tag) {
    case 1:
      _startBtnText.color= new Color(1f,1f,1f);
      // The pressed button is disabled so the tutorial fade cannot be triggered twice.
      EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
      EventSystem.current.currentSelectedGameObject.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
      EventSystem.current.currentSelectedGameObject.GetComponent<AudioSource>().Play();
      gameObject.GetComponent<Animator> ().SetTrigger ("FadeTutorial");
      break;
    case 2:
      Main.getInstnace().loadScene(Scene.MainMenu);
      break;
    case 3://home/reset
      // Back during memorizing or composing abandons the round: it stops the countdown and returns
      // to the difficulty buttons with progress 0 and no difficulty.
      if (_currentProgress == 1) {//selection
        _currentProgress = 0;
        _difficulty = -1;
        _levelBtns.SetActive(true);
        _timer.SetActive(false);
        _currentTime = -1;
        _timerText.text = string.Empty;
        _skillUpGameObj.SetActive(true);
        _messageText.gameObject.SetActive(false);
        _messageText.text = string.Empty;
        _backBtn.SetActive(false);
        _dollToMemorizeParentObject.SetActive(false);
        CancelInvoke("updateTime");
      } else if (_currentProgress == 2) {//composition
        _currentProgress = 1; 
        _currentProgress = 0;
        _difficulty = -1;
        _levelBtns.SetActive(true);
        _timer.SetActive(false);
        _currentTime = -1;
        _timerText.text = string.Empty;
        _skillUpGameObj.SetActive(true);
        _messageText.gameObject.SetActive(false);
        _messageText.text = string.Empty;
        _backBtn.SetActive(false);
        _createDollParentObject.SetActive(false);
        _dollToMemorizeParentObject.SetActive(false);
        CancelInvoke("updateTime");
        _doneBtn.SetActive(true);
        _doneBtn.GetComponent<Button>().interactable = true;
      } else if (_currentProgress == 3) {//match up
        _yesBtn.SetActive(false);
        _noBtn.SetActive(false);
        _timer.SetActive(true);
        _currentTime = _levelTime[_difficulty - 1];
        _doneBtn.SetActive(true);
        _readyBtn.SetActive(true);
        _readyBtn.GetComponent<Button>().interactable = true;
        _doneBtn.GetComponent<Button>().interactable = true;
        _timerText.text = ":" + _currentTime.ToString();
        _messageText.gameObject.SetActive(true);
        _messageText.text = Main.getInstnace().getText("memorizeCharacter");
        _backBtn.SetActive(true);
        _dollToMemorizeParentObject.SetActive(true);
        setUpDoll();
        _scrollController.loadData(_dollShownId, _maxDollCount[_difficulty-1]);
        _currentProgress = 1;
        InvokeRepeating("updateTime", 1f, 1f);
      }
      break;
    case 4:
      Main.getInstnace().loadBagesPrefab(_canvas.gameObject);
      break;
    case 5://done
      // checkDoll reads the current picker indexes, so this must run while the scroll controller
      // still holds the player's build.
      checkDoll();
      _doneBtn.SetActive(true);
      _doneBtn.GetComponent<Button>().interactable = true;
      break;
    case 6:
      // Ready ends memorizing early; the countdown is stopped first so a later tick cannot
      // schedule the same transition a second time.
      EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
      CancelInvoke("updateTime");
      Invoke("showDollCreation", 0.5f);
      break;
    case 7:
      // Done ends composing early, stopped the same way before showDollCreated is scheduled.
      EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
      CancelInvoke("updateTime");
      Invoke("showDollCreated", 0.5f);
      break;
    case 8:
      _matchUpWrongBtn.SetActive(false);
      _currentDollBioObject.SetActive(false);
      _currentDollBioObject = null;
      _dollBioBg.SetActive(false);

      // Stars and badges are updated before the count is read, so the button text and sprite show
      // the new total.
      Main.getInstnace().updateStarsAndBadges();
      _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
      if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
        _badgeBtnImage.sprite = _badge2Image.sprite;
      } else if (Main.getInstnace().getBadges() >= 7) {
        _badgeBtnImage.sprite = _badge3Image.sprite;
      }

      _newStarText.gameObject.SetActive(true);
      _newStarText.text = Main.getInstnace().getText("gotNewStar");
      gameObject.GetComponent<Animator>().SetTrigger("EarnStar");//earn star right way if doll is unlocked already 
      // Runs 1.35 seconds later, after showBadgesScreen has read the new-badge flag;
      // updateBagesText clears that flag.
      Invoke("updateBagesText", 1.35f);
      showBadgesScreen();

      _homeButton.SetActive(true);
      _badgesBtn.SetActive(true);
      break;
    case 9:
      showStarsScreen();
      // Tags 9 and 10 differ only in the two numbers passed to updateMixieCollection for the shown
      // doll.
      Main.getInstnace().updateMixieCollection(1, 0, Main.getInstnace().getMixieCollection()[_dollShownId].name);
      _currentDollBioObject.SetActive(false);
      _currentDollBioObject = null;
      _dollBioBg.SetActive(false);

      _homeButton.SetActive(true);
      _badgesBtn.SetActive(true);
      break;
    case 10:
      showStarsScreen();
      Main.getInstnace().updateMixieCollection(0, 1, Main.getInstnace().getMixieCollection()[_dollShownId].name);
      _currentDollBioObject.SetActive(false);
      _currentDollBioObject = null;
      _dollBioBg.SetActive(false);

      _homeButton.SetActive(true);
      _badgesBtn.SetActive(true);
      break;
    case 11:
      // These steps match the Escape handling for the wrong-result screen in Update; change both
      // together.
      gameObject.GetComponent<Animator>().SetTrigger("MatchupWrongEnd");
      _mainBg.SetActive(true);
      _skillUpGameObj.SetActive(true);
      _messageText.gameObject.SetActive(false);
      _homeButton.SetActive(true);
      _badgesBtn.SetActive(true);
      _soCloseTitle.SetActive(false);
      _dollToMemorizeParentObject.SetActive(false);
      _matchUpWrongBtn.SetActive(false);
      _levelSelection.SetActive(true);
      _levelBtns.SetActive(true);
      _yesBtn.SetActive(false);
      _noBtn.SetActive(false);

      _readyBtn.SetActive(true);
      _readyBtn.GetComponent<Button>().interactable = true;
      _doneBtn.GetComponent<Button>().interactable = true;

      // Progress becomes 1, not 0, so Escape on the selection screen after a miss takes the back
      // path instead of leaving the scene.
      _currentProgress = 1;
      break;
    }
  }

  /// <summary>
  /// Scores the build: it counts as correct only when all three picker indexes equal _dollShownId.
  /// For example, with 4 shown, picks of 4, 4 and 2 are wrong.
  /// </summary>
  private void checkDoll()
  {
    int hairIndex = _scrollController.getCurrentHairId();
    int bodyIndex = _scrollController.getCurrentBodyId();
    int outfitIndex = _scrollController.getCurrentOutfitId();

    _homeButton.SetActive(false);
    _badgesBtn.SetActive(false);
    _mainBg.SetActive(false);

    // In this branch the compose images already hold the shown doll's parts, so they are copied
    // straight into the dummy images.
    if (_dollShownId == hairIndex && _dollShownId == bodyIndex && _dollShownId == outfitIndex ) {
      _mainBg.SetActive(false);

      _dollMatchedText.text = Main.getInstnace().getText("dollCorrect") + Main.getInstnace().getMixieCollection()[_dollShownId].name;
      gameObject.GetComponent<Animator>().SetTrigger("MatchupCorrect");
      //display new mixie
      _composeDollHairDummy.sprite = _composeDollHair.sprite;
      _composeDollBodyDummy.sprite = _composeDollBody.sprite;
      _composeDollOutfitDummy.sprite = _composeDollOutfit.sprite;

      _levelSelection.SetActive(false);
      showBadgesScreen();

      // Only a win at the player's current unlocked level is passed to updateMatchUpLevel; wins at
      // lower difficulties do not count toward the next level.
      if (_difficulty == Main.getInstnace()._matchUpLevel) {//match up level count
        Main.getInstnace().updateMatchUpLevel();
      }
    } else {
      // On a miss the dummy images are loaded with the shown doll's real parts, so the player sees
      // what the answer was.
      Mixie dollItem = Main.getInstnace().getMixieCollection()[_dollShownId];
      _dollMatchedText.text = Main.getInstnace().getText("dollWrong");
      // "$$" in the localized message is replaced with the doll's name.
      _dollMatchedText.text = _dollMatchedText.text.Replace("$$", dollItem.name);
      _composeDollHairDummy.sprite = Resources.Load<Sprite>(dollItem.hair_id);
      _composeDollBodyDummy.sprite = Resources.Load<Sprite>(dollItem.body_id);
      _composeDollOutfitDummy.sprite = Resources.Load<Sprite>(dollItem.outfit_id);
      gameObject.GetComponent<Animator>().SetTrigger("MatchupWrong");
      _soCloseTitle.SetActive(true);
      _matchUpWrongBtn.SetActive(true);
      _levelSelection.SetActive(false);
    }

  } 

  /// <summary>
  /// Shows the star reward after a doll is added to the gallery: updates stars and badges,
  /// refreshes the badge button and starts the gallery animation. The new-badge text follows 1.35
  /// seconds later.
  /// </summary>
  public void showStarsScreen()
  {
    _newStarText.gameObject.SetActive(true);
    _newStarText.text = Main.getInstnace().getText("gotNewStar");

    Main.getInstnace().updateStarsAndBadges();
    _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
    if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
      _badgeBtnImage.sprite = _badge2Image.sprite;
    } else if (Main.getInstnace().getBadges() >= 7) {
      _badgeBtnImage.sprite = _badge3Image.sprite;
    }
    _mainBg.SetActive(false);
    gameObject.GetComponent<Animator>().SetTrigger("AddToGallery");
    _dollMatchedText.text = Main.getInstnace().getMixieCollection()[_dollShownId].name + Main.getInstnace().getText("collection-AddedToGallery");
    showBadgesScreen();
    Invoke("updateBagesText", 1.35f);
  }

  /// <summary>
  /// Runs on a delay: if a new badge was earned, it swaps the star message for the badge message
  /// and clears Main's flag so the badge screen is shown only once per earn.
  /// </summary>
  public void updateBagesText()
  {
    if (Main.getInstnace()._showNewBadgeScreen) {
      _newStarText.text = Main.getInstnace().getText("gotNewBadge");
      Main.getInstnace()._showNewBadgeScreen = false;
    }
  }

  /// <summary>
  /// Picks a badge animation from the count (under 4 first, 4–6 second, 7 or more third) when Main
  /// reports a new badge, and otherwise sets NoNewBadge. These bools stay set until loadBadgePrefab
  /// clears them.
  /// </summary>
  public void showBadgesScreen()
  {
    if (Main.getInstnace()._showNewBadgeScreen) {
      int badges = Main.getInstnace().getBadges();
      if (badges < 4) {
        gameObject.GetComponent<Animator>().SetBool("EarnBadge1", true);
      } else if (badges < 7) {
        gameObject.GetComponent<Animator>().SetBool("EarnBadge2", true);
      } else {
        gameObject.GetComponent<Animator>().SetBool("EarnBadge3", true);
      }
      _badgeNoText.text = badges.ToString();
      _badgeNoText.gameObject.SetActive(true);
      // The level label uses the badge count as its number.
      _badgeLevelText.text = Main.getInstnace().getText("level") + badges;
      _badgeLevelText.transform.parent.gameObject.SetActive(true);
    } else {
      gameObject.GetComponent<Animator>().SetBool("NoNewBadge", true);
    }
  }

  /// <summary>
  /// Resets the screen to level selection after a round. It first clears the four badge animator
  /// bools, so the next round's badge animation can fire again.
  /// </summary>
  private void loadBadgePrefab()
  {
    gameObject.GetComponent<Animator>().SetBool("EarnBadge1", false);
    gameObject.GetComponent<Animator>().SetBool("EarnBadge2", false);
    gameObject.GetComponent<Animator>().SetBool("EarnBadge3", false);
    gameObject.GetComponent<Animator>().SetBool("NoNewBadge", false);

    // A new doll is picked here so the compose images already hold the next round's doll.
    setUpDoll();
    _currentProgress = 0;
    _mainBg.SetActive(true);
    _createDollParentObject.SetActive(false);
    _yesBtn.SetActive(false);
    _noBtn.SetActive(false);
    _backBtn.SetActive(false);
    _newStarText.gameObject.SetActive(false);
    _dollToMemorizeParentObject.SetActive(false);
    _homeButton.SetActive(true);
    _badgesBtn.SetActive(true);
    _levelBtns.SetActive(true);
    _levelSelection.SetActive(true);
    _titleBg2.SetActive(true);
    _titleBg1.SetActive(true);
    _messageText.gameObject.SetActive(false);
    _skillUpGameObj.SetActive(true);

    int level = Main.getInstnace()._matchUpLevel;
    string nextLevelText = Main.getInstnace().getText("nextLevelMsg");
    int levelCount = Main.getInstnace()._matchUpLevelCount;
    // Both buttons are re-enabled before the level check, because the level may have risen since
    // Start disabled them; the branches below then disable what is still locked.
    _hardBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = true;
    _mediumBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = true;
    if (level == 3) {
      _levelProgressionText.transform.parent.gameObject.SetActive(false);
    } else if(level == 2) {
      _hardBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      nextLevelText = nextLevelText.Replace("$$", _mediumBtnText.text);
      levelCount = 5 - levelCount;
      nextLevelText = nextLevelText.Replace("##", levelCount.ToString());
      nextLevelText = nextLevelText.Replace("@@", _hardBtnText.text);
      if (levelCount == 1) {
        nextLevelText = nextLevelText.Replace("times", "time");
      }
      _levelProgressionText.text = nextLevelText;
    } else {
      _hardBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      _mediumBtnText.transform.parent.gameObject.GetComponent<Button>().interactable = false;
      levelCount = 3 - levelCount;
      nextLevelText = nextLevelText.Replace("$$", _easyBtnText.text);
      nextLevelText = nextLevelText.Replace("##", levelCount.ToString());
      nextLevelText = nextLevelText.Replace("@@", _mediumBtnText.text);
      if (levelCount == 1) {
        nextLevelText = nextLevelText.Replace("times", "time");
      }
      _levelProgressionText.text = nextLevelText;
    }

    Main.getInstnace().loadBagesPrefab(_canvas.gameObject);
    // Main receives this canvas for its parental gate before it shows an ad.
    Main.getInstnace()._canvasForParentalGate = _canvas.gameObject;
    Main.getInstnace().showChartboostAd();
  }

  public void playParticle2()
  {
    _particle.Play();
    soundCubetastic();
  }

  /// <summary>
  /// Volume is read from Main on every play, so volume changes take effect right away.
  /// </summary>
  public void soundCubetastic()
  {
    _canvas.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
    _canvas.GetComponent<AudioSource>().Play();
  }

  public void playButtonSound()
  {
    _buttonSound.volume = Main.getInstnace().getVolume();
    _buttonSound.Play();
  }
    
  /// <summary>
  /// Opens the bio panel for the shown doll. The panel is chosen by the type string: "EVERYDAY"
  /// uses the blue panel, "SPECIAL" the yellow one and "ULTRA SPECIAL" the pink one.
  /// </summary>
  public void showDollBio()
  {
    _mainBg.SetActive(false);
    _dollBioBg.SetActive(true);
    _homeButton.SetActive(false);
    _badgesBtn.SetActive(false);
    Mixie mixie = Main.getInstnace().getMixieCollection() [_dollShownId];
    if (mixie.type == "EVERYDAY") {
      _currentDollBioObject = _dollBioBlueObject;
    } else if (mixie.type == "SPECIAL") {
      _currentDollBioObject = _dollBioYellowObject;
    } else if (mixie.type == "ULTRA SPECIAL") {
      _currentDollBioObject = _dollBioPinkObject;
    }

    _currentDollBioObject.transform.Find("Doll").gameObject.SetActive(true);
    _currentDollBioObject.transform.Find("Doll").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(mixie.fullImage);
    _currentDollBioObject.transform.Find("BioLabel").Find("TypeText").gameObject.GetComponent<Text>().text = mixie.type;
    _currentDollBioObject.transform.Find("DollNameText").gameObject.GetComponent<Text>().text = mixie.name;

    // A null bio leaves the panel's existing bio text in place.
    if (mixie.bio != null) {
      _currentDollBioObject.transform.Find("DollBioText").gameObject.GetComponent<Text>().text = mixie.bio;
    }
    _currentDollBioObject.SetActive(true);

  }

  /// <summary>
  /// Escape does the same as the on-screen buttons for the current screen: on selection it leaves
  /// to the main menu, on a miss it does what tag 11 does, with a bio open it does what tag 8 does,
  /// and otherwise it does what back (tag 3) does.
  /// </summary>
  public void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape)) {
      // While the badges prefab is open, Escape does nothing here.
      if(_canvas.transform.FindChild("Badges(Clone)") != null){
        return; //none will work if badges collection is prefab is displayed
      }
      if (_currentProgress == 0) {//main menu
        onButtonPressed(2);
      } else if (_soCloseTitle.activeSelf) {//matchup game wrong
        gameObject.GetComponent<Animator>().SetTrigger("MatchupWrongEnd");
        _mainBg.SetActive(true);
        _skillUpGameObj.SetActive(true);
        _messageText.gameObject.SetActive(false);
        _homeButton.SetActive(true);
        _badgesBtn.SetActive(true);
        _soCloseTitle.SetActive(false);
        _dollToMemorizeParentObject.SetActive(false);
        _matchUpWrongBtn.SetActive(false);
        _levelSelection.SetActive(true);
        _levelBtns.SetActive(true);
        _yesBtn.SetActive(false);
        _noBtn.SetActive(false);

        _readyBtn.SetActive(true);
        _readyBtn.GetComponent<Button>().interactable = true;
        _doneBtn.GetComponent<Button>().interactable = true;

        _currentProgress = 1;
      } else if (_currentDollBioObject != null) {//matchup game correct
        _matchUpWrongBtn.SetActive(false);
        _currentDollBioObject.SetActive(false);
        _currentDollBioObject = null;
        _dollBioBg.SetActive(false);

        Main.getInstnace().updateStarsAndBadges();
        _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
        if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
          _badgeBtnImage.sprite = _badge2Image.sprite;
        } else if (Main.getInstnace().getBadges() >= 7) {
          _badgeBtnImage.sprite = _badge3Image.sprite;
        }

        _newStarText.gameObject.SetActive(true);
        _newStarText.text = Main.getInstnace().getText("gotNewStar");
        // This block repeats tag 8 in onButtonPressed; change the two together.
        gameObject.GetComponent<Animator>().SetTrigger("EarnStar");//earn star right way if doll is unlocked already 
        Invoke("updateBagesText", 1.35f);
        showBadgesScreen();

        _homeButton.SetActive(true);
        _badgesBtn.SetActive(true);

      } else {//sub level
        onButtonPressed(3);
      }
    }
  }
}
