using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

/// <summary>
/// MAIN COLLECTION - GALLERY - SCRIPT
/// </summary>
// *** MAIN COLLECTION SCRIPT ***
public class Collection : MonoBehaviour
{
    // *** PUBLIC VARIABLES ***
    #region Public Variables

    // INTRO SCREEN (TEXT AND GAMEOBJECTS)
    public Text _introText, _intorTitle;   // COLLECTION INTRO TEXT
    public GameObject _scrollContent;       // INFINITE SCROLLER GAMEOBJECT

    // *** TUTORIAL ***
    public GameObject _tapAndHoldTutorial, _collectionTutorial, _galleryTutorial;

    // COLLECTION BUTTON CATEGORIES
    public GameObject[] _wantItBtn, _haveItBtn, _dontWantBtn;    // WANT, HAVE AND DONT WANT BUTTONS
    public Text _collectionBtnText;                             // COLLECTION BUTTON TEXT

    // COLLECTION GOTO COLLECTION PANEL
    public Text _goToCollectionText;                            // GO TO COLLECTION TEXT
    public Text _versionLabel;                                  // VERSION LABLE
    public GameObject _goToCollectionPopUp;                     // GO TO COLLECTION POP UP PANEL

    // NEXT / PREVIOUS BUTTON GAMEOBJECTS
    public GameObject _nextBtn, _previousBtn;                   // NEXT / PREVIOUS BUTTON GAMEOBJECTS

    // *** GENERAL VARIABLES ***
    // GENERAL VARIABLES USED IN FROM THIS SCRIPT ... BIO / SCROLLER
    public GameObject _dollBioBlueObject, _dollBioPinkObject, _dollBioYellowObject, _userDollGameObject;     // DOLL BIO RESOURCES / DOLLS FROM BACKEND
    public GameObject[] _collectionFilterBtns;      // COLLECTION FILTER BUTTONS
    public GameObject _collectionFilterBtnsBG;      // COLLECTION FILTER BUTTONS BG
   
    public GameObject _collectionTitle;             // COLLECTION TITLE / MADE DOLLS
    public GameObject _galleryTitle;                // GALLERY TITLE
    public GameObject[] _galleryFilterBtns;         // GALLERY FILTER BUTTONS - HAVE / WANT / MADE

    // GRAY SILHOUETTE
    public Image _dollToMoveImage;                  // SILHOUETTE IMAGE

    // SFX
    public GameObject _startSound;                  // START GAME AND DISMISS SOUND IN IDLE - TAP TO START GAME / TAP TO DISMISS STATUS CARD DIALOG
    public GameObject _cubetasticSound;             // PARTICLE CUBETASTIC SFX / ADD TO CATEGORY SFX - MOVE DOLL IS HAVE IT
    public GameObject _bubbleSound;                 // PARTICLE BUBBLE SFX
   
    public Image _introBG;                   // COLLECTION INTRO BG
    public Canvas _myCanvas;                 // ROOT CANVAS
    public Image[] _bannerImages;            // BANNERS USED TO IDENTIFY DOLL TYPE
    public Text[] _collectionInformationText, _galleryInformationText, _haveItText, _wantItText;        // COLLECTION INFORMATION TEXT / HAVE AND WANT IT BUTTON TEXT
    public Image _pinkPopBG;      // WANT IT ALERT
    public Image _animationDoll;  // WANT IT ALERT
    public Text _animationText;   // WANT IT ALERT
    public ParticleSystem _particlSystem;       // PARTICLE EFFECT
    public GameObject _transparency;            // TRANSPARENCY IS USED TO NOTIFY USER ITS A TUTORIAL AND TO GO TO COLLECTION ON BIO CLOSE
    public GameObject _haveItHighlighted;

    // *** BADGES ***
    public Text _badgesBtnText;

    #endregion

    // *** PROTECTED VARIABLES ***
    #region Protected Variables

    protected GameObject _scrollContainer;              // SCROLLER CONTAINER

    // LISTS USED TO STORE DOLL DATA
    protected List<Mixie> _currentDollList;

    // CURRENT DOLLS
    protected Mixie _currentDoll;

    // FILTER
    protected int _currentFilter = -1;

    // LONG PRESS
    protected bool _buttonLongPress;
    protected int _longPressTag = -1;

    // OBJECTS DECLARED AS PROTECTED
    protected GameObject _currentDollBioObject, _currentDollObject;

    protected Animator _animator;

    #endregion

    [SerializeField] private Image _badgeBtnImage, _badge2Image, _badge3Image;

    // ########################## UNITY METHODS ##########################
    #region Unity Methods

    // SET THINGS UP
    private void Start()
    {
        // SHOW VERSION IN DEBUG
        if (Main._debug)
        {
            _versionLabel.gameObject.SetActive(true);
            _versionLabel.text = Main._versionNo;
        }
        _badgesBtnText.text = Main.getInstnace().getBadges().ToString();

        if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7)
        {
            _badgeBtnImage.sprite = _badge2Image.sprite;
        }
        else if (Main.getInstnace().getBadges() >= 7)
        {
            _badgeBtnImage.sprite = _badge3Image.sprite;
        }

        // GET CONTENT MANAGER
        _scrollContainer = _scrollContent.transform.Find("Content").gameObject;
    }

    private void Awake()
    {
        // SET BADGES
        _badgesBtnText.text = Main.getInstnace().getBadges().ToString();

        if (Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7)
        {
            _badgeBtnImage.sprite = _badge2Image.sprite;
        }
        else if (Main.getInstnace().getBadges() >= 7)
        {
            _badgeBtnImage.sprite = _badge3Image.sprite;
        }

        // SET UP ANIMATION
        _animator = gameObject.GetComponent<Animator>();

        // SET UP TEXT / BUTTON LABELS
        this.Load();
    }

    // LOAD
    public void Load()
    {
        // CHECK IF THIS IS THE COLLECTION SCENE
        if (Main.getInstnace().getCurrentScene() == Scene.Collections)
        {
            // SET UP TEXT
            _intorTitle.text = Main.getInstnace().getText("collection");
            _introText.text = Main.getInstnace().getText("collection_intro");

            // SET UP FILTERS
            for (int i = 0; i < 8; i++)
            {
                _collectionFilterBtns[i].GetComponentInChildren<Text>().text = Main.getInstnace().getAttitudeData()[i];
            }
        }
        else if (Main.getInstnace().getCurrentScene() == Scene.Gallery)
        {
            // SET UP TEXT
            _intorTitle.text = Main.getInstnace().getText("gallery");
            _introBG.sprite = _pinkPopBG.sprite;
            _introText.text = Main.getInstnace().getText("gallery_intro");

            // SET UP FILTERS
            _galleryFilterBtns[0].GetComponentInChildren<Text>().text = Main.getInstnace().getText("have_it");
            _galleryFilterBtns[1].GetComponentInChildren<Text>().text = Main.getInstnace().getText("want_it");
            _galleryFilterBtns[2].GetComponentInChildren<Text>().text = Main.getInstnace().getText("made_it");
        }

        // HAVE AND WANT IT
        // SET UP WANT IT HAVE IT GO TO COLLECTION BUTTON
        for (int i = 0; i < _haveItBtn.Length; i++)
        {
            _haveItBtn[i].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("have_it");
            _wantItBtn[i].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("want_it");
            _dontWantBtn[i].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontWant");
        }
        // SET UP COLLECTION BUTTON TEXT
        _collectionBtnText.text = Main.getInstnace().getText("collection");

        // SET UP COLLECTION BIO - HAVE/WANT IT TEXT
        for (int i = 0; i < _haveItText.Length; i++)
        {
            _haveItText[i].text = Main.getInstnace().getText("have_it");
            _wantItText[i].text = Main.getInstnace().getText("want_it");
        }
    }

    public void displayDolls(int filter)
    {
        bool soundEffect = true;
        // IF THIS FILTER IS ALREADY SELECTED OR A BIO IS OPEN - DO NOTHING
        if (filter == _currentFilter)
        {
            return;
        }
        else if (_currentDollBioObject != null && _currentDollBioObject.activeSelf)
        {
            return;
        }

        // FIRST TIME LOAD
        if (filter == 0 && Main.getInstnace().getCurrentScene() == Scene.Collections && _collectionFilterBtns[0].activeSelf != true)
        {
            for (int i = 0; i < _collectionFilterBtns.Length; i++)
            {
                _collectionFilterBtns[i].SetActive(true);
            }
            _collectionFilterBtnsBG.SetActive(true);
            _collectionFilterBtns[0].transform.GetComponent<Button>().interactable = false;
            _collectionTitle.SetActive(true);
            _galleryTitle.SetActive(false);

            _scrollContent.SetActive(true);
            if (Main.getInstnace().getCurrentScene() == Scene.Collections && Main.getInstnace().getShowCollectionInformation())
            {
                _transparency.SetActive(true);
            }
        }
        else if (filter == 0 && Main.getInstnace().getCurrentScene() == Scene.Gallery && _galleryFilterBtns[0].activeSelf != true)
        {
            for (int i = 0; i < _galleryFilterBtns.Length; i++)
            {
                _galleryFilterBtns[i].SetActive(true);
            }
            _galleryFilterBtns[0].transform.GetComponent<Button>().interactable = false;
            _galleryTitle.SetActive(true);
            _collectionTitle.SetActive(false);

            _scrollContent.SetActive(true);
            soundEffect = false;
        }

        // IF THIS IS NOT THE FIRST TIME YOU OPENED THIS SCREEN
        if (_currentFilter != -1)
        {
            // SET BUTTON INTERACTABLE
            if (Main.getInstnace().getCurrentScene() == Scene.Collections)
            {
                _collectionFilterBtns[_currentFilter].transform.GetComponent<Button>().interactable = true;
                _collectionFilterBtns[filter].transform.GetComponent<Button>().interactable = false;
            }
            else
            {
                _galleryFilterBtns[_currentFilter].transform.GetComponent<Button>().interactable = true;
                _galleryFilterBtns[filter].transform.GetComponent<Button>().interactable = false;
            }
        }

        // STORE CURRENT FILTER
        _currentFilter = filter;

        bool isLongPress = false;
        // IMMEDIATE DESTROY CHILDREN
        for (int i = _scrollContainer.transform.childCount - 1; i >= 0; i--)
        {
            GameObject tmp = _scrollContainer.transform.GetChild(i).gameObject;
            tmp.transform.SetParent(null);
            Destroy(tmp);
        }

        // GET SORTED DOLL 
        // LOAD DEFAULT LIST -- ALL DOLLS (COLLECTION - EVERYDAY - SPECIAL - ULTRA SPECIAL)
        _currentDollList = new List<Mixie>(Main.getInstnace().getMixieCollection());

        // GALLERY
        if (Main.getInstnace().getCurrentScene() == Scene.Gallery)
        {
            if (soundEffect)
            { playBubbleSound(); }
            // SET HOLD PRESS
            isLongPress = true;

            // HAVE IT
            if (filter == 0)
            {
                // REMOVE ALL HAVE IT FALSE
                for (int i = _currentDollList.Count - 1; i >= 0; i--)
                {
                    if (_currentDollList[i].haveIt == 0)
                    {
                        _currentDollList.RemoveAt(i);
                    }
                }

                // SET UP REMOVE BUTTON
                _dontWantBtn[0].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontHave");
                _dontWantBtn[1].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontHave");
                _dontWantBtn[2].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontHave");
            }
            // WANT IT
            else if (filter == 1)
            {
                // REMOVE ALL WANT IT FALSE
                for (int i = _currentDollList.Count - 1; i >= 0; i--)
                {
                    if (_currentDollList[i].wantIt == 0)
                    {
                        _currentDollList.RemoveAt(i);
                    }
                }

                // SET UP REMOVE BUTTON
                _dontWantBtn[0].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontWant");
                _dontWantBtn[1].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontWant");
                _dontWantBtn[2].transform.Find("Text").GetComponent<Text>().text = Main.getInstnace().getText("dontWant");
            }
            // MADE IT
            else if (filter == 2)
            {
                // UPDATE DOLL LIST WITH USER LIST
                _currentDollList = Main.getInstnace().getUserCollection().Cast<Mixie>().ToList();
            }
        }
        else if (Main.getInstnace().getCurrentScene() == Scene.Collections && filter > 0)
        {
            // REMOVE ALL ATTITUDE IS NOT EQUAL TO FILTER
            for (int i = _currentDollList.Count - 1; i >= 0; i--)
            {
                if (_currentDollList[i].attitude_id != filter)
                {
                    _currentDollList.RemoveAt(i);
                }
            }
        }

        // SET UP PAGE COUNT VARIABLES
        int pageCount = 0;

        // CHECK DOLLS FILTER COUNT -- CHECK FOR 0 DOLLS
        if (_currentDollList.Count != 0 && _currentDollList.Count < GameData._dollsPerPage)
        {
            pageCount = 1;
        }
        else if (_currentDollList.Count % GameData._dollsPerPage == 0)
        {
            pageCount = _currentDollList.Count / GameData._dollsPerPage;
        }
        else
        {
            pageCount = (_currentDollList.Count / GameData._dollsPerPage) + 1;
        }

        // IF PAGE IS ONLY 1 - HIDE NEXT AND PREVIOUS BUTTON
        if (pageCount == 1)
        {
            _nextBtn.SetActive(false);
            _previousBtn.SetActive(false);
        }
        else if (pageCount > 1)
        {
            _nextBtn.SetActive(true);
            _previousBtn.SetActive(true);
        }

        // CREATE DOLLS PAGE
        for (int i = 0; i < pageCount; i++)
        {
            // CREATE DOLLS
            GameObject page = Instantiate(Resources.Load("prefabs/PagePrefab")) as GameObject;
            page.transform.SetParent(_scrollContainer.gameObject.transform);
            page.transform.localScale = new Vector3(1f, 1f, 1f);
            page.transform.localPosition = new Vector3(0, 0, 0);
        }

        StartCoroutine(setupDolls(isLongPress));

        // IF LIST == 0 - > SHOW POP UP TO GO TO COLLECTION
        if (pageCount == 0)
        {
            if (filter == 0)
            {
                _goToCollectionText.text = Main.getInstnace().getText("addToHave");
                _collectionBtnText.text = Main.getInstnace().getText("collection");
            }
            else if (filter == 1)
            {
                _goToCollectionText.text = Main.getInstnace().getText("addToWant");
                _collectionBtnText.text = Main.getInstnace().getText("collection");
            }
            else if (filter == 2)
            {
                _goToCollectionText.text = Main.getInstnace().getText("addToMade");
                _collectionBtnText.text = Main.getInstnace().getText("popSwap");
            }

            _goToCollectionPopUp.SetActive(true);
        }
        else if (pageCount != 0)
        {
            // HIDE GO TO COLLECTION
            _goToCollectionPopUp.SetActive(false);

            // SHOW TUTORIAL FOR GALLERY
            if (Main.getInstnace().getCurrentScene() == Scene.Gallery && Main.getInstnace().getShowGalleryInformation() && !_goToCollectionPopUp.activeSelf)
            {
                _transparency.SetActive(true);
            }

            // UPDATE CURRENT PAGE LAYOUT ONLY AFTER
            _scrollContent.GetComponent<HorizontalScrollSnap>().updateLayout();
        }
    }

    // ACTIVATE THE DISPLAYED PAGE - ONLY ACTIVE PAGE
    IEnumerator activateScroller()
    {
        yield return null;
        _scrollContent.SetActive(true);
    }

    // SETUP THINGS
    public IEnumerator setupDolls(bool setLongPress)
    {
        bool allDollsSet = false;
        int count = 0;
        foreach (Transform child in _scrollContainer.transform)
        {
            // GET CHILD PAGES
            GameObject currentPage = child.gameObject;

            // SET UP DOLL IMAGES - RUN THIS UNTIL make sure current page has enough to fill the page
            allDollsSet = setDollImages(ref count, currentPage, setLongPress);

            // WAIT FOR NEXT FRAME
            yield return null;

            // SETUP REST OF THE BUTTON TO INACTIVE ---- OPTIMIZATION :(
            if (allDollsSet)
            {
                // REMOVE REST OF THE CHILDREN CHECK AGAINST COUNT AND ONLY DELETE THE REST OF THE DOLL SLOT
                for (int i = currentPage.transform.childCount - 1; i >= count % GameData._dollsPerPage; i--)
                {
                    GameObject childBtn = currentPage.transform.GetChild(i).gameObject;
                    childBtn.transform.SetParent(null);
                    Destroy(childBtn);
                }
                break;
            }
        }
    }

    // SET DOLL IMAGES
    bool setDollImages(ref int count, GameObject currentPage, bool setLongPress)
    {
        // GET CHILD CHILD - DOLLS
        int childCount = currentPage.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            string childName = "Doll " + (i + 1).ToString();

            Transform childChild = currentPage.transform.FindChild(childName);
            int btnTag = count;

            // YASSSS THIS IS THE END OF THE LIST.... MY WORK HERE IS DONE ^^ 
            if (count >= _currentDollList.Count)
                return true;

            GameObject childButton = childChild.gameObject;

            // SET DOLL BUTTON
            // IF GALLERY MADE IT
            if (Main.getInstnace().getCurrentScene() == Scene.Gallery && _currentFilter == 2)
            {
                GameObject collectionDoll = Instantiate(Resources.Load("prefabs/UserDoll")) as GameObject;
                collectionDoll.SetActive(true);
                collectionDoll.transform.SetParent(childButton.transform);
                collectionDoll.transform.localScale = new Vector3(1f, 1f, 1f);
                collectionDoll.transform.localPosition = new Vector3(0, 0, 0);

                // DOLL
                collectionDoll.transform.FindChild("Hair").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(_currentDollList[count].hair_id);
                collectionDoll.transform.FindChild("Body").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(_currentDollList[count].body_id);
                collectionDoll.transform.FindChild("Outfit").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(_currentDollList[count].outfit_id);

                // DOLL BEHIND FRAME - HIDE
                childButton.GetComponent<Image>().enabled = false;
            }
            else
            {
                childButton.GetComponent<Image>().sprite = Resources.Load<Sprite>(_currentDollList[count].fullImage);
            }

            Transform banner = childButton.transform.FindChild("NameBanner");

            // SET BANNER
            if (_currentDollList[count].type == "EVERYDAY")
            {
                banner.GetComponent<Image>().sprite = _bannerImages[0].sprite;
            }
            else if (_currentDollList[count].type == "SPECIAL")
            {
                banner.GetComponent<Image>().sprite = _bannerImages[2].sprite;
            }
            else if (_currentDollList[count].type == "ULTRA SPECIAL")
            {
                banner.GetComponent<Image>().sprite = _bannerImages[1].sprite;
            }
            else if (_currentDollList[count].type == string.Empty)
            {
                banner.GetComponent<Image>().sprite = _bannerImages[3].sprite;
                childButton.transform.FindChild("Personality").GetComponent<Text>().text = _currentDollList[count].attitude;
            }

            // SET DOLL NAME
            banner.transform.FindChild("DollName").GetComponent<Text>().text = _currentDollList[count].name;

            // HAVE OR WANT IT & LONG PRESS
            if (Main.getInstnace().getCurrentScene() == Scene.Collections)
            {
                // IF COLLECTION - WANT IT
                if (_currentDollList[count].wantIt == 1)
                {
                    childButton.transform.FindChild("WantIt").gameObject.SetActive(true);
                }
                else if (_currentDollList[count].haveIt == 1)
                {
                    childButton.transform.FindChild("HaveIt").gameObject.SetActive(true);
                }
            }

            // SET BUTTON NAVIGATION
            childButton.GetComponent<Button>().onClick.AddListener(() => displayDollBio(btnTag));

            // ADDED LONG PRESS - TO MAKE SURE THE OBJECT IS A DOLL COLLECTION -- NOT HAVE IT
            if (setLongPress && _currentFilter == 1)
            {
                // ADDED LONG PRESS
                childButton.transform.GetComponent<LongPressEventTrigger>().onLongPress.AddListener(() => buttonLongPress(btnTag));

                // SET UP SILHOUETTE AND HIDE IT
                childButton.transform.FindChild("Silhouette").GetComponent<Image>().sprite = childButton.GetComponent<Image>().sprite;
                childButton.transform.FindChild("Silhouette").gameObject.SetActive(false);
            }
            else
            {
                Destroy(childButton.transform.GetComponent<LongPressEventTrigger>()); // CULLER
            }

            count++;
        }
        return false;
    }

    // DISPLAY DOLL INTRO
    public void displayDollBio(int tag)
    {
        // PICK THE BIO OBJECT - FROM GAMEOBJECT TO NOT LOAD IT
        // IN INSPECTOR - ONLY SHOW WHAT OBJECT NEED TO SHOW

        // ONLY HIDE AND SHOW INACTIVE - ACTIVE OBJECTS ON START
        _currentDoll = _currentDollList[tag];
       
        // SET UP BIO IMAGE
        if (_currentDoll.type == "EVERYDAY")
        {
            _currentDollBioObject = _dollBioBlueObject;

        }
        else if (_currentDoll.type == "SPECIAL")
        {
            _currentDollBioObject = _dollBioYellowObject;
        }
        else if (_currentDoll.type == "ULTRA SPECIAL")
        {
            _currentDollBioObject = _dollBioPinkObject;
        }
        // SHOW HAVE IT OR WANT IT
        // GALLERY
        if (Main.getInstnace().getCurrentScene() == Scene.Gallery)
        {
            if (_currentFilter == 1)
            {
                // *** LONG PRESS DONE *** //
                // IF YOU NAVIGATED TO ANY PAGE AFTER LONG PRESS DONT LET THEM OPEN THE GALLERY
                if (_buttonLongPress && tag == _longPressTag)
                {
                    _buttonLongPress = false;
                    _longPressTag = -1;
                    return; // DONT NAVIGATE TO PAGE
                }

                // SHOW TAP AND HOLD 
                // ON FIRST TIME CLICK LETS LET THEM KNOW THEY ARE IN WANT IT HAVE IT ONLY AND CANNOT NAVIGATE TO DOLL
                if (Main.getInstnace().getShowTapAndHold())
                {
                    _tapAndHoldTutorial.SetActive(true);
                    _tapAndHoldTutorial.transform.FindChild("TutorialText").GetComponent<Text>().text = Main.getInstnace().getText("TapAndHold");
                    Main.getInstnace().setShowTapAndHold(false);

                    return; // DONT NAVIGATE TO PAGE
                }

                _currentDollBioObject.transform.FindChild("WantItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("HaveItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("DontWantItButton").gameObject.SetActive(true);
            }
            else if (_currentFilter == 0)
            {
                // SHOW DONT HAVE IT BUTTON
                _currentDollBioObject.transform.FindChild("WantItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("HaveItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("DontWantItButton").gameObject.SetActive(true);
            }
            else if (_currentFilter == 2)
            {
                _currentDollBioObject = null;
                return;
            }
        }
        // COLLECTION
        else if (Main.getInstnace().getCurrentScene() == Scene.Collections)
        {
            //MAKE SURE HAVE IT OR WANT IT FALSE
            if (_currentDoll.wantIt == 0 && _currentDoll.haveIt == 0)
            {
                // SHOW HAVE IT AND WANT IT
                _currentDollBioObject.transform.FindChild("WantItButton").gameObject.SetActive(true);
                _currentDollBioObject.transform.FindChild("HaveItButton").gameObject.SetActive(true);
                _currentDollBioObject.transform.FindChild("DontWantItButton").gameObject.SetActive(false);
            }
            else // HIDE ALL BUTTONS
            {
                _currentDollBioObject.transform.FindChild("WantItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("HaveItButton").gameObject.SetActive(false);
                _currentDollBioObject.transform.FindChild("DontWantItButton").gameObject.SetActive(false);
            }
        }

        // ADDED ON 20 FEB 16 - RESET BUTTON LONG PRESS AND TAG FOR FUTURE NAVIGATION
        _buttonLongPress = false;
        _longPressTag = -1;
        
        // SET UP _currentDollBioObject CATEGORY IMAGE
        _currentDollBioObject.transform.Find("Doll").gameObject.SetActive(true);
        _currentDollBioObject.transform.Find("Doll").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(_currentDoll.fullImage);

        // SET UP USER DOLL IMAGE
        _userDollGameObject.SetActive(false);

        // SET UP TEXT USING DOLL EN
        _currentDollBioObject.transform.Find("BioLabel").Find("TypeText").gameObject.GetComponent<Text>().text = _currentDoll.type;
        _currentDollBioObject.transform.Find("DollNameText").gameObject.GetComponent<Text>().text = _currentDoll.name;
        // SET UP BIO IF DATA IS NOt NULL
        if (_currentDoll.bio != null)
        {
            _currentDollBioObject.transform.Find("DollBioText").gameObject.GetComponent<Text>().text = _currentDoll.bio;
        }
        // SHOW BIO
        _currentDollBioObject.SetActive(true);
    }

    public void hideDollBio()
    {
        // HIDE TAP AND HOLD 
        if (_tapAndHoldTutorial.activeSelf)
        {
            _tapAndHoldTutorial.SetActive(false);
            playBubbleSound();
        }
        else
        {
            // PLAY BUBBLE SOUND
            playBubbleSound();

            // HIDE BIO
            _currentDollBioObject.SetActive(false);
            _currentDollBioObject = null;
        }
    }

    // ADD TO CATEGORY
    public void addDollToCategory(int category)
    {
        int currentScreen = -1;

        // GALLERY CATEGORY - 1 - HAVE / 2 - WANT / 3 - DONT WANT
        switch (category)
        {
            // PLAY PARTICLE EFFECTS - ANIMATION - YOU ARE ADDED TO GALLERY!
            case 1:
                _animator.SetTrigger("AddToGallery");
                playBubbleSound();

                // THIS SHOULD BE CURRENT SCREEN
                currentScreen = _scrollContent.GetComponent<HorizontalScrollSnap>().CurrentScreen();

                _animationDoll.sprite = Resources.Load<Sprite>(_currentDoll.fullImage);
                _animationText.text = _currentDoll.name + Main.getInstnace().getText("collection-AddedToGallery");
                Main.getInstnace().updateMixieCollection(0, 1, _currentDoll.name);
                break;
            // PLAY PARTICLE EFFECTS - ANIMATION - YOU ARE ADDED TO GALLERY!
            case 2:
                _animator.SetTrigger("AddToGallery");
                playBubbleSound();

                // THIS SHOULD BE CURRENT SCREEN
                currentScreen = _scrollContent.GetComponent<HorizontalScrollSnap>().CurrentScreen();

                _animationDoll.sprite = Resources.Load<Sprite>(_currentDoll.fullImage);
                _animationText.text = _currentDoll.name + Main.getInstnace().getText("collection-AddedToGallery");
                Main.getInstnace().updateMixieCollection(1, 0, _currentDoll.name);
                break;
            // PLAY ANIMATION - REMOVE FROM GALLERY DOLL!
            case 3:
                _animator.SetTrigger("DontWant");
                playBubbleSound();

                currentScreen = _scrollContent.GetComponent<HorizontalScrollSnap>().CurrentScreen();

                _animationDoll.sprite = Resources.Load<Sprite>(_currentDoll.fullImage);
                _animationText.text = Main.getInstnace().getText("collection-removeGallery") + _currentDoll.name;
                Main.getInstnace().updateMixieCollection(0, 0, _currentDoll.name);
                break;
        }

        // UPDATE CACHE - REFRESH THE CURRENT SCREEN - TO LOAD THE LIST AGAIN ON FIRST SCREEN
        // COPY FILTER
        int copyCurrentFilter = _currentFilter;

        // SET CURRENT FILTER TO -1 TO FORCE RELOAD
        _currentFilter = -1;

        // HIDE DOLL BIO - FOR SFX
        if (_currentDollBioObject != null && _currentDollBioObject.activeSelf)
        {
            _currentDollBioObject.SetActive(false);
            _currentDollBioObject = null;
        }

        // BUG FIX 19FEB16 == LOAD COLLECTION OR MADE DOLLS - BUG TO AVOID NULL REFRENCE
        displayDolls(copyCurrentFilter);

        // RESEST SCREEN BASED ON PREVIOUS SCREEN
        _scrollContent.GetComponent<HorizontalScrollSnap>().setCurrentScreen(currentScreen);
    }

    // BUTTON LONG PRESS - SETUP THINGS
    public void buttonLongPress(int tag)
    {
        _buttonLongPress = true;

        // SHOW X SILHOUETTE
        GameObject currentDollCollection = EventSystem.current.currentSelectedGameObject;
        currentDollCollection.transform.FindChild("Silhouette").gameObject.SetActive(true);
        _currentDollObject = currentDollCollection;

        _currentDoll = _currentDollList[tag];
        _longPressTag = tag;

        // Set up silhouette outline
        _dollToMoveImage.sprite = EventSystem.current.currentSelectedGameObject.transform.GetComponent<Image>().sprite;

        // Start the drag position
        _dollToMoveImage.transform.position = currentDollCollection.transform.position;
        _dollToMoveImage.transform.position = new Vector3(_dollToMoveImage.transform.position.x, _dollToMoveImage.transform.position.y, 0f);

        _dollToMoveImage.gameObject.SetActive(true);

        // DISABLE SCROLLER
        _scrollContent.GetComponent<ScrollRect>().enabled = false;
    }

    // ON BUTTON PRESS
    public void onButtonPressed(int tag)
    {
        switch (tag)
        {
            // COLLECTION - START BUTTON "TAP TO START PLAYING NOW!"
            case 1:
                _animator.SetTrigger("FadeTutorial");
                playStartSound();
                EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
                break;
            // COLLECTION - BACKBUTTON
            case 2:
                Main.getInstnace().loadScene(Scene.MainMenu);
                playBubbleSound();
                break;
            // COLLECTION - BADGES BUTTON
            case 3:
                Main.getInstnace().loadBagesPrefab(_myCanvas.gameObject);
                playBubbleSound();
                break;
            // COLLECTION - GO TO COLLECTION
            case 4:
                playBubbleSound();

                // IF YOU ARE AT MADE DOLL - MOVE TO POP AND SWAP ELSE MOVE TO COLLECTION!
                if (_currentFilter == 2)
                {
                    Main.getInstnace().loadScene(Scene.PopAndSwap);
                    return;
                }

                // REMOVE ALL GALLERY FILTERS
                for (int i = 0; i < _galleryFilterBtns.Length; i++)
                {
                    _galleryFilterBtns[i].SetActive(false);
                }

                // SET TO INIT FILTER
                _currentFilter = -1;

                // HIDE GO TO COLLECTION PANEL
                _goToCollectionPopUp.SetActive(false);

                // MOVE TO COLLECTION SCREEN
                Main.getInstnace().setCurrentScene(Scene.Collections);
                displayDolls(0);
                break;
            // COLLECTION - GO TO POP AND SWAP
            case 5:
                Main.getInstnace().loadScene(Scene.PopAndSwap);
                playBubbleSound();
                break;
        }
    }

    // UPDATE METHOD
    void Update()
    {
        // BACK BUTTON
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // IF NO BADGES SCREEN THEN LOAD MAIN MENU ON BACK
            if (_myCanvas.transform.FindChild("Badges(Clone)") == null)
            {
                onButtonPressed(2);
            }
        }
        // TOUCH IMAGE FOLLOWING - ON LONG PRESS TOUCH MOVES SILHOUETTE
        // IF ANY SINGLE TOUCH IS ACTIVE
        else if (Input.touchCount == 1)
        {
            // TOUCH MOVES - TOUCH IMAGE FOLLOWING
            Touch touchStationary = Input.GetTouch(0);
            if ((touchStationary.phase == TouchPhase.Stationary || touchStationary.phase == TouchPhase.Moved) && _buttonLongPress)
            {
                // GET MOUSE POSIITON - IMAGE FOLLOWS MOUSE
                Vector2 pos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(_myCanvas.transform as RectTransform, Input.GetTouch(0).position, _myCanvas.worldCamera, out pos);
                _dollToMoveImage.transform.position = _myCanvas.transform.TransformPoint(pos);
            }

            // TOUCH ENDS
            Touch touchEnded = Input.GetTouch(0);
            if (touchEnded.phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // DO WANT IT IS TRUE
                if (_buttonLongPress)
                {
                    // CHANGE CATEGORY IF DROPPED ON HAVE IT
                    if (_haveItHighlighted.GetComponent<CollisionTrigger>()._changeCategory == true)
                    {
                        addDollToCategory(2);
                    }
                    _haveItHighlighted.GetComponent<CollisionTrigger>()._changeCategory = false;
                    _haveItHighlighted.GetComponent<CollisionTrigger>()._text.SetActive(false);
                    _haveItHighlighted.GetComponent<CollisionTrigger>()._image.enabled = false;
                }

                _buttonLongPress = false;
                _longPressTag = -1;

                // HIDE SILHOUETTTE
                _dollToMoveImage.gameObject.SetActive(false);

                // MAKE SURE OBJECT IS ACTIVE
                if (_currentDollObject != null)
                {
                    _currentDollObject.transform.FindChild("Silhouette").gameObject.SetActive(false);
                }

                // BUGFIX - 19FEB 16 == ENABLE SCROLLER
                _scrollContent.GetComponent<ScrollRect>().enabled = true;
                return;
            }
        }
    }

    // SCROLLER BOOLEAN TERMINAL
    public void enableScroller(bool enable)
    {
        _scrollContent.GetComponent<ScrollRect>().enabled = enable;
    }

    public void playParticle()
    {
        _particlSystem.Play();
        playCubetasticSound();
    }
    #endregion

    // ########################## SUB CONTROLLER ##########################
    #region Sub Controller

    // SHOW TUTORIAL
    public void showTutorial()
    {
        // HIDE TRANSPARENCY
        _transparency.SetActive(false);

        // IF THIS IS COLLECTION YO!!!!
        if (Main.getInstnace().getCurrentScene() == Scene.Collections)
        {
            _collectionTutorial.SetActive(true);

            // SET UP BODY DATA
            Main.getInstnace().setShowCollectionInformation(false);

            // DONT LOAD EVERYTIME - REPEAT FROM N TO M IN DATA COLLECTION = [0] = HAVE_IT .... LIKE CLASSI ASP.NET
            _collectionInformationText[0].text = Main.getInstnace().getText("have_it");
            _collectionInformationText[1].text = Main.getInstnace().getText("want_it");
            _collectionInformationText[2].text = Main.getInstnace().getText("everyday");
            _collectionInformationText[3].text = Main.getInstnace().getText("everyday_desc");
            _collectionInformationText[4].text = Main.getInstnace().getText("special");
            _collectionInformationText[5].text = Main.getInstnace().getText("special_desc");
            _collectionInformationText[6].text = Main.getInstnace().getText("ultraSpecial");
            _collectionInformationText[7].text = Main.getInstnace().getText("ultraSpecial_desc");

            // CLOSE DOLL BIO ALSO 19 FEB 16w
            _currentDollBioObject = null;
        }
        else if (Main.getInstnace().getCurrentScene() == Scene.Gallery)
        {
            _galleryTutorial.SetActive(true);

            // SET UP BODY DATA
            Main.getInstnace().setShowGalleryInformation(false);

            // DONT LOAD EVERYTIME - REPEAT FROM N TO M IN DATA COLLECTION = [0] = HAVE_IT .... LIKE CLASSI ASP.NET
            _galleryInformationText[0].text = Main.getInstnace().getText("everyday");
            _galleryInformationText[1].text = Main.getInstnace().getText("everyday_desc");
            _galleryInformationText[2].text = Main.getInstnace().getText("special");
            _galleryInformationText[3].text = Main.getInstnace().getText("special_desc");
            _galleryInformationText[4].text = Main.getInstnace().getText("ultraSpecial");
            _galleryInformationText[5].text = Main.getInstnace().getText("ultraSpecial_desc");

            // CLOSE DOLL BIO ALSO 19 FEB 16w
            _currentDollBioObject = null;
        }
    }

    // HIDE TUTORIAL
    public void hideTutorial()
    {
        if (_collectionTutorial.activeSelf)
        {
            playBubbleSound();
            _collectionTutorial.SetActive(false);
        }

        else if (_galleryTutorial.activeSelf)
        {
            playBubbleSound();
            _galleryTutorial.SetActive(false);
        }
    }

    // SOUNDS

    public void playStartSound()
    {
        // SET UP SOUND
        _startSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
        _startSound.GetComponent<AudioSource>().Play();
    }

    public void playCubetasticSound()
    {
        // SET UP SOUND
        _cubetasticSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
        _cubetasticSound.GetComponent<AudioSource>().Play();
    }

    public void playBubbleSound()
    {
        // SET UP SOUND
        _bubbleSound.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
        _bubbleSound.GetComponent<AudioSource>().Play();
    }

    #endregion
}
