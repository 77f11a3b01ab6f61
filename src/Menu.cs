/*
 * Runs the main menu screen. Start registers the component as the shared instance and calls
 * loadMenu, which either jumps to the static layout or plays the landing animation, depending on a
 * one-shot flag on Main, and shows the badge count. UI buttons all call onButtonPressed with an
 * integer tag, which loads scenes, opens panels, steps through tutorial slides or answers the quit
 * pop-up. On a first run any tag but 7 is diverted into the tutorial, and while the tutorial runs
 * every tag is treated as "next slide". Update makes Escape close the topmost open panel, or
 * toggle the quit pop-up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Menu:MonoBehaviour
{
		public GameObject _canvas;
		public GameObject _buttons;
		public GameObject _settings;
		public GameObject _privacy;
		public GameObject _eula;
		public GameObject _alphaTransparency;
		public GameObject _dolls;
		public GameObject _badgeIntro;
		public GameObject _mixieLogo;
		public GameObject _bgMusic;
		public GameObject _startSound;
		public GameObject _landingSound;
		public GameObject _buttonSound;
		public Image _badgeBtnImage;
		public Image _badge2Image;
		public Image _badge3Image;
		public Button _badgesStartBtn;
		public Text _bagdesStartBtnText;

		public Text _collectionTutorialText;
		public Text _galleryTutorialText;
		public Text _popSwapTutorialText;
		public Text _matchUpTutorialText;

		public Text _versionLabel;

		public Slider _volumeSlider;

		public EULAScrollerController _eulaScroller;

		/// <summary>
		/// Index of the next tutorial slide; tag 9 reads it and then increments it.
		/// </summary>
		private int _tutorialCount;
		/// <summary>
		/// While true, onButtonPressed rewrites every tag to 9 and Update will not open the quit
		/// pop-up.
		/// </summary>
		private bool _tutorialInProgress;
	
		/// <summary>
		/// Two EULA scroller positions: index 0 is the visible spot used while the EULA opens, and
		/// index 1 is the resting spot.
		/// </summary>
		public Vector3[] _scrollerPosition;

		public GameObject _prevBtn;
		public GameObject _nextBtn;
		public GameObject _quitPopUp;

		public Text _badgesBtnText;
		public Text _yesBtnText;
		public Text _noBtnText;

		/// <summary>
		/// Set only by the badge intro start button (tag 15), so openBadges can tell that exit
		/// apart from Escape, which fires the same fade without setting it.
		/// </summary>
		private bool _badgesStartPressed;

		public static Menu _sharedInstance;

		~Menu()
		{
				// Clears the static reference only if it still points at this object, so a newer
				// menu's registration is left intact.
				if (_sharedInstance == this)
						_sharedInstance = null;
		}

		// Use this for initialization
		private void Start()
		{
				_sharedInstance = this;
				loadMenu ();
		}

		public void loadMenu()
		{
				if (Main._debug) {
						_versionLabel.gameObject.SetActive (true);
						_versionLabel.text = Main._versionNo;
				}

				// Parks the scroller at its resting position so it starts hidden.
				_eulaScroller.myScroller.gameObject.transform.position = _scrollerPosition [1];

				// _playStartAnimation is consumed here: it is reset to false, so the landing
				// animation plays once and later loads show the static menu.
				if (!Main.getInstnace ()._playStartAnimation) {
						GetComponent<Animator> ().SetBool ("StaticMenu", true);
						_dolls.SetActive (true);
						_dolls.GetComponent<Animator> ().SetBool ("StaticDolls", true);
				} else {
						Main.getInstnace ()._playStartAnimation = false;
						playLandingAnimation ();
				}

				_badgesBtnText.text = Main.getInstnace ().getBadges ().ToString ();
				// Badge tiers: 0 to 3 keeps the default sprite, 4 to 6 uses _badge2Image (e.g. 5
				// passes > 3 and < 7), and 7 or more uses _badge3Image.
				if (Main.getInstnace ().getBadges () > 3 && Main.getInstnace ().getBadges () < 7) {
						_badgeBtnImage.sprite = _badge2Image.sprite;
				} else if (Main.getInstnace ().getBadges () >= 7) {
						_badgeBtnImage.sprite = _badge3Image.sprite;
				}
		}

		private IEnumerator startMeldelixAnimation()
		{
				yield return new WaitForSeconds (3);
				GetComponent<Animator> ().SetBool ("PlayLoadingAnimation", true);
    
		}
		public void playLandingVideo()
		{
		}
		private void playLandingAnimation()
		{
				_canvas.SetActive (true);
				GetComponent<Animator> ().SetTrigger ("PlayBtnFade");
				playBgMusic ();
		}
		public void onButtonPressed(int tag)
		{
				// Tag 7 is excluded so the menu can still appear on a first run. The quit pop-up
				// check keeps its Yes/No taps from starting the tutorial. setFirstRun(false) makes
				// this happen only once.
				if (Main.getInstnace ().getFirstRun () && tag!=7 && !_quitPopUp.activeSelf) {
						_collectionTutorialText.text = Main.getInstnace ().getText ("tutorial_text_1");
						_galleryTutorialText.text = Main.getInstnace ().getText ("tutorial_text_2");
						_popSwapTutorialText.text = Main.getInstnace ().getText ("tutorial_text_3");
						_matchUpTutorialText.text = Main.getInstnace ().getText ("tutorial_text_4");

						GetComponent<Animator> ().SetBool ("TutorialOn", true);
						Main.getInstnace ().setFirstRun (false);

						_tutorialInProgress = true;
						return;
				} else if (_tutorialInProgress) {
			
						// Any button pressed during the tutorial advances the slides instead of
						// doing its own action.
						tag = 9;
				}
		
		
		
		
				switch (tag) {
				case 1:
						playButtonSound();
						Main.getInstnace().loadScene(Scene.Gallery);
						break;
				case 2:
						playButtonSound();
						Main.getInstnace().loadScene(Scene.Collections);
						break;
				case 3:
						playButtonSound();
						Main.getInstnace().loadScene(Scene.PopAndSwap);
						break;
				case 4:
						playButtonSound();
						Main.getInstnace().loadScene(Scene.MatchTheDoll);
						break;
				case 5:
						_mixieLogo.SetActive(false);
						_badgesStartBtn.interactable = true;
						// Restores the start button text to a fixed opaque colour, since the
						// button is made interactable again.
						_bagdesStartBtnText.color = new Color(230f/255f,3f/255f,90f/255f,1);
						GetComponent<Animator> ().SetTrigger ("BadgeIntro");
						_badgeIntro.SetActive(true);
						playButtonSound();
						break;
				case 6:

						_volumeSlider.value = Main.getInstnace().getVolume();
						playButtonSound();
						//settings button pressed
						Main.getInstnace().linkClicked(9,_canvas.GetComponent<Canvas>());

						break;
				case 7:
						//show menu
						_badgesBtnText.text = Main.getInstnace ().getBadges ().ToString ();
						if (Main.getInstnace ().getBadges () > 3 && Main.getInstnace ().getBadges () < 7) {
								_badgeBtnImage.sprite = _badge2Image.sprite;
						} else if (Main.getInstnace ().getBadges () >= 7) {
								_badgeBtnImage.sprite = _badge3Image.sprite;
						}

						GetComponent<Animator> ().SetTrigger ("MoveClouds");
						playStartSound ();

						break;
				case 8:
						//show tutorial
						GetComponent<Animator> ().SetBool ("TutorialOn", true);
						_tutorialCount = 0;
	
						break;
				case 9:
						//next tutorial Slide

						if (_tutorialCount == 0) {
								
								GetComponent<Animator> ().SetBool ("TutGallery", true);
						} else if (_tutorialCount == 1) {
					
								GetComponent<Animator> ().SetBool ("TutPopswap", true);
						} else if (_tutorialCount == 2) {
					
								GetComponent<Animator> ().SetBool ("TutMatchup", true);
						} else if (_tutorialCount == 3) {
					
								GetComponent<Animator> ().SetBool ("TutMatchupEnd", true);
								_tutorialInProgress = false;
						}
				
						_tutorialCount++;

						break;
				case 10:
						playButtonSound();
						_settings.SetActive (false);
						break;
				case 11:
						playButtonSound();
						_privacy.SetActive (true);
						break;
				case 12:
						playButtonSound();
						_eulaScroller.loadData ();
						// showScroller runs before _eula is activated, so it takes its inactive
						// branch: it moves the scroller to position 0 and shows the prev/next
						// buttons.
						showScroller ();
						_eula.SetActive (true);
						break;
				case 13:
						//back
						playButtonSound();
						// Closes only the innermost panel: EULA first, then privacy. showScroller
						// runs while the EULA is still active, so it parks the scroller and hides
						// the buttons.
						if (_eula.activeSelf) {
								showScroller ();
								_eula.SetActive (false);
						} else if (_privacy.activeSelf) {
								_privacy.SetActive (false);
						}
						break;
				case 14:
						//Matchup Coming Soon
						GetComponent<Animator> ().SetTrigger ("MatchupComing");
						break;
				case 15:
						//badgesIntroStartbutton
						_badgesStartPressed = true;
			
						GetComponent<Animator> ().SetTrigger ("BadgeIntroFade");
						// Disables the button that sent this event so the fade and start sound
						// cannot be triggered twice.
						EventSystem.current.currentSelectedGameObject.GetComponent<Button> ().interactable = false;
						playStartSound();
						break;

				case 16:
						//Yes button pressed for quit
						_quitPopUp.SetActive(false);

						// Quitting is delayed 0.3 s after the pop-up is hidden.
						Invoke("quitApp",0.3f);
						break;

				case 17:
						//NO button pressed for quit
						_quitPopUp.SetActive(false);
						break;
				}
		}
	
		private void quitApp()
		{
				Application.Quit ();
		}
		/// <summary>
		/// Chooses its branch from whether _eula is active, so callers must call it before changing
		/// _eula.
		/// </summary>
		public void showScroller ()
		{
				if (!_eula.activeSelf) {
						_eulaScroller.myScroller.gameObject.transform.position = _scrollerPosition [0];
						_prevBtn.SetActive (true);
						_nextBtn.SetActive(true);
				} else {

						_eulaScroller.myScroller.gameObject.transform.position = _scrollerPosition [1];
						_prevBtn.SetActive (false);
						_nextBtn.SetActive(false);
				}
		}
		public void volumeChanged()
		{
				// The null check guards slider events that may fire before Main exists.
				if (Main.getInstnace () != null) {
						Main.getInstnace().volumeChanged(_volumeSlider.value);
				}
		}
		public void dollDance()
		{
				_dolls.SetActive (true);
				_dolls.GetComponent<Animator> ().SetTrigger ("DollDance");
		}

		public void playBgMusic()
		{
				
				// Each sound reads Main's volume at play time, so a volume change applies to the
				// next sound played.
				_bgMusic.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
				_bgMusic.GetComponent<AudioSource>().Play();
		}
		
		public void playStartSound()
		{

				_startSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
				_startSound.GetComponent<AudioSource>().Play();
		}
		public void playLandingSound()
		{
				
				_landingSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
				_landingSound.GetComponent<AudioSource>().Play();
		}
		public void playButtonSound()
		{
				
				_buttonSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
				_buttonSound.GetComponent<AudioSource>().Play();
		}
		public void openBadges()
		{
				_mixieLogo.SetActive (true);
				_badgeIntro.SetActive (false);
				// The badges prefab is loaded only when the intro was left through its start
				// button; the flag is then cleared for the next visit.
				if (_badgesStartPressed) {
						Main.getInstnace ().loadBagesPrefab (_canvas);
				}
				_badgesStartPressed = false;
		}

		public void Update()
		{		
						if (Input.GetKeyDown (KeyCode.Escape)) {
								// While a child named Badges(Clone) sits under the canvas, Escape
								// is ignored here.
								if(_canvas.transform.FindChild("Badges(Clone)")!= null)
								{
										return;
								}
								playButtonSound();
				
								// Escape closes one layer at a time: badge intro, then EULA,
								// privacy, settings. Otherwise it toggles the quit pop-up, which
								// does not open during the tutorial.
								if (_badgeIntro.activeSelf) {
										GetComponent<Animator> ().SetTrigger ("BadgeIntroFade");
								} else if (_settings.activeSelf) {
										if (_eula.activeSelf) {
												showScroller ();
												_eula.SetActive (false);
										} else if (_privacy.activeSelf) {
												_privacy.SetActive (false);
										} else {
												_settings.SetActive (false);
										}
								} else if(_quitPopUp!=null && !_quitPopUp.activeSelf && !_tutorialInProgress)
								{
										_yesBtnText.color  =new Color(230f/255f,3f/255f,90f/255f,1);
										_noBtnText.color = new Color(230f/255f,3f/255f,90f/255f,1);
										_quitPopUp.SetActive(true);
				
								}	else if (_quitPopUp != null && _quitPopUp.activeSelf)
								{
										_quitPopUp.SetActive(false);
								}
				
						}
		}
										
}
