/*
 * Runs the doll-creation screen and the selfie screen that follows it, as one step machine held in
 * _currentProgress. Button clicks arrive in onButtonPressed by tag, animation triggers, or the
 * back key in Update, and each moves the screen to a new step by switching UI objects on and off.
 * The flow goes: the doll parts come from the scroller, then the user names the doll, picks a
 * personality and may add it to the gallery through Main. Next the user can pick or shoot a photo,
 * place the doll on it with drag, pinch and rotate, and save a screenshot to the device gallery.
 * Coroutines and Animator triggers link the steps, and _animating blocks the back key while those
 * animations play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.MediaLibrary;

/**
 * This Class is for the pop and swap screen and the doll creation tools
 * it handles all the UI changes as well as the camera changes
 */
public class PopNSwap : MonoBehaviour {

	//parent UI
	public Text _badgesBtnText;

  	[SerializeField] Text _titleText;
  	[SerializeField] Text _introText;
  	[SerializeField] Text _startBtnText;
  	[SerializeField] Text _checkOutBtnText;
  	[SerializeField] Text _questionText;
  	[SerializeField] Text _popSwapTitleText;
  	[SerializeField] Text _dollCreatedText;
  	[SerializeField] Text _dollCreatedTextDummy;
  	[SerializeField] Text _dollPersonalityText;
  	[SerializeField] Text _dollPersonalityDummyText;
  	[SerializeField] Text _newStarText;
  	[SerializeField] Text _addToGalleryText;
  	[SerializeField] Text _allSetText;
  	[SerializeField] Text _cancelText;
  	[SerializeField] Text _cancelText1;
  	[SerializeField] Text _moveDollText;
  	[SerializeField] Text _saveToPhotosText;
  	[SerializeField] Text _photoSavedText;
  	[SerializeField] Text _versionLabel;

	[SerializeField] GameObject _tutorialObject;
	[SerializeField] GameObject _mainBg;
	[SerializeField] GameObject _dollCompleteBg;
	[SerializeField] GameObject _popSwapTitle;
	[SerializeField] GameObject _cubetasticTile;
  	public GameObject _userPhoto;
	[SerializeField] GameObject _selfieTitle;
	[SerializeField] GameObject _checkOutBlueBG;
	[SerializeField] GameObject _filterButtonHolder;
	[SerializeField] GameObject _homeButton;
  	[SerializeField] GameObject _yesBtn;
  	[SerializeField] GameObject _noBtn;
  	[SerializeField] GameObject _backBtn;
	[SerializeField] GameObject _badgesBtn;
	[SerializeField] GameObject _personalityConfirmBtn;
	[SerializeField] GameObject _nameConfirmBtn;
	[SerializeField] GameObject _allSetBtn;
	[SerializeField] GameObject _cancelBtn;
	[SerializeField] GameObject _cancelBtn2;
	[SerializeField] GameObject _saveToPhotosBtn;
	[SerializeField] GameObject _rotateLeftBtn;
	[SerializeField] GameObject _rotateRightBtn;
  	[SerializeField] GameObject[] _personalityBtns;
	[SerializeField] Image _composeDollHair;
  	[SerializeField] Image _composeDollBody;
  	[SerializeField] Image _composeDollOutfit;
  	[SerializeField] Image _composeDollHairDummy;
  	[SerializeField] Image _composeDollBodyDummy;
  	[SerializeField] Image _composeDollOutfitDummy;
  	[SerializeField] ScrollerController _scrollController;
  	[SerializeField] InputField _nameInputField;
  	[SerializeField] GameObject _personalitySelectObject;
  	[SerializeField] GameObject _createDollParentObject;
  	[SerializeField] GameObject _checkOutDollParentObject;

	[SerializeField] Text _badgeLevelText;
	[SerializeField] Text _badgeNoText;

	[SerializeField] ParticleSystem _particle;
  	[SerializeField] Canvas _canvas;
  	[SerializeField] GameObject _transparancy;

  	[SerializeField] AudioSource _buttonSound;


	//Selfie Screen
	[SerializeField] GameObject _selfieParentObject;
	[SerializeField] GameObject _savePicObject;
	[SerializeField] GameObject _selfieDollObject;
	[SerializeField] GameObject _moveDollObject;
	[SerializeField] GameObject _photoSavedTitleObject;
  	[SerializeField] GameObject _circleObject;
  	[SerializeField] GameObject _starsObject;

	[SerializeField] Image _mixieLogo;
	[SerializeField] Image _selfieDoll_camera_hair;
  	[SerializeField] Image _selfieDoll_camera_outfit;
  	[SerializeField] Image _selfieDoll_camera_body;

	[SerializeField] Image _selfieDoll_device_hair;
  	[SerializeField] Image _selfieDoll_device_outfit;
  	[SerializeField] Image _selfieDoll_device_body;

	[SerializeField] Image _selfieDoll_pic_hair;
  	[SerializeField] Image _selfieDoll_pic_outfit;
  	[SerializeField] Image _selfieDoll_pic_body;

  	[SerializeField] Image _badgeBtnImage;
  	[SerializeField] Image _badge2Image;
  	[SerializeField] Image _badge3Image;

  	/// <summary>
  	/// Rectangle passed to Sprite.Create for the picked photo; PickImageFinished overwrites its
  	/// width and height on every successful pick so it matches the texture after any rescale.
  	/// </summary>
  	Rect _imageSize = new Rect (0,0,0,0);

	//User Doll
	string _dollName;
  	/// <summary>
  	/// -1 means no personality chosen yet; otherwise holds the 1-based value from
  	/// setDollPeronality, which is why every personality button lookup subtracts one.
  	/// </summary>
  	private int _dollPersonality = -1;
	/// <summary>
	/// The one doll built up across the steps: parts in setUpUserDoll, name in setDollName,
	/// personality in setDollPeronality and updateDollCreation step 3, then handed to Main when
	/// added to the gallery.
	/// </summary>
	Mixie _userDoll = new Mixie ();

  	/// <summary>
  	/// Step codes: 1 naming, 2 personality, 3 doll shown, 4 add-to-gallery prompt, 5 take-selfie
  	/// prompt, 6 selfie screen, 7 photo just picked, 8 placing the doll, 9 composed photo being
  	/// saved. It starts at 0, and the back button leaves 0 unchanged so Update can tell the first
  	/// visit apart.
  	/// </summary>
  	int _currentProgress;
	/// <summary>
	/// -1 when no feature list is open; 1 to 3 names the list opened by tags 2 to 4, and
	/// hideTransparancy hands it back to toggleList to close that same list.
	/// </summary>
	int _currentTag = -1;

	// selfie move
	bool _moveDoll;
	/// <summary>
	/// Pinch sensitivity: the scale changes by this much per pixel of change in finger distance,
	/// and the result is clamped to _minScale.._maxScale.
	/// </summary>
	float _scaleFactor = 0.015f;
	bool _scaleDoll;
	float _minScale = 0.7f;
	float _maxScale = 1.3f;
	bool _rotating;
	/// <summary>
	/// 1 adds 5 degrees around z each frame while held, 2 subtracts 5, and -1 means no rotation
	/// button is held.
	/// </summary>
	int _rotationDirection = -1;
	/// <summary>
	/// While true, Update ignores the back key. It is set during the gallery add and the photo
	/// save, and cleared by loadBadgePrefab, takeSelfieScreen or a failed save.
	/// </summary>
	bool _animating;
	/// <summary>
	/// Set to 1 or 2 to choose which picker HandleActionPermissionsRequestCompleted opens (library
	/// or camera); that method resets it to 0 after use.
	/// </summary>
	int _deviceAcess;


	void Start () {
    	// The version label is only shown in debug builds.
    	if(Main._debug) {
    		_versionLabel.gameObject.SetActive(true);
    		_versionLabel.text = Main._versionNo;
    	}

		_titleText.text = Main.getInstnace().getText("popSwap"); 
		_introText.text = Main.getInstnace().getText("popSwap_intro");
    	_startBtnText.text = Main.getInstnace().getText("start");
    	_checkOutBtnText.text = Main.getInstnace().getText("checkOut");
	    _newStarText.text = Main.getInstnace().getText("gotNewStar");
	    // Badge tiers: a count of 0 to 3 keeps the default sprite, 4 to 6 uses the second badge
	    // sprite and 7 or more the third; a count of 5, for example, gives the second. The same
	    // tiering is repeated after a gallery insert and after a photo save.
	    _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
	    if(Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
	     	_badgeBtnImage.sprite = _badge2Image.sprite;
	    }
	    else if(Main.getInstnace().getBadges() >= 7) {
	     	_badgeBtnImage.sprite = _badge3Image.sprite;
	    }
	    _allSetText.text = Main.getInstnace().getText("allSetBtnText");
		_cancelText.text = Main.getInstnace().getText("cancel");
	    _cancelText1.text = Main.getInstnace().getText("cancel");
		_photoSavedText.text = Main.getInstnace().getText("photoSaved");

  	}//start

  	/// <summary>
  	/// Single entry for every button on both screens; the tag chooses the action, and tags 12 to 15
  	/// belong to the photo part of the selfie flow.
  	/// </summary>
  	public void onButtonPressed(int tag) {

  		// While a feature list is open, any tag below 5 only closes it. For example, with list 2
  		// open, pressing the tag-4 button closes list 2 and does not open list 3.
  		if(_currentTag != -1 && tag < 5) {
  			hideTransparancy();
  			return;
  		}

  		// Tag 1 plays the clicked button's own AudioSource below instead of the shared button
  		// sound.
  		if(tag != 1) {
  			playButtonSound();
  		}
    	switch(tag) {

      	//show tutorial
      	case 1:
        	// Reads the clicked object from the EventSystem, so this case only works when called
        	// from a UI click; disabling the button stops the fade trigger from firing again.
        	EventSystem.current.currentSelectedGameObject.GetComponent<Button>().interactable = false;
        	EventSystem.current.currentSelectedGameObject.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
        	EventSystem.current.currentSelectedGameObject.GetComponent<AudioSource>().Play();
        	gameObject.GetComponent<Animator>().SetTrigger("FadeTutorial");
        break;

        //features
        case 2:
          // Tags 2, 3 and 4 open scroller lists 1, 2 and 3; the list number is kept so the next
          // press or hideTransparancy can close the same list.
          _scrollController.toggleList(1);
          _currentTag = 1;
          _transparancy.SetActive(true);
        break;

        case 3:
          _scrollController.toggleList(2);
          _currentTag = 2;
          _transparancy.SetActive(true);
        break;

        case 4:
          _scrollController.toggleList(3);
          _currentTag = 3;
          _transparancy.SetActive(true);       
         
        break;

        //check out Doll
        case 5:
          // Moves from picking parts to the "love it?" view: the chosen parts are copied into the
          // doll and its composed images before the view is shown.
          _createDollParentObject.SetActive(false);
          setUpUserDoll();
          _scrollController.playSound(3);
          _checkOutDollParentObject.SetActive(true);
          _backBtn.SetActive(true);

        break;


        //home button
        case 6:
        	Main.getInstnace().loadScene(Scene.MainMenu);
        break;

        //back button
        case 7:
        	if(_currentProgress == 2) {
        		// Back at the personality step goes back one step to name entry, refills the field
        		// with the saved name, and leaves the switch before the general reset below.
        		_questionText.text = Main.getInstnace().getText("nameIt");
              	_yesBtn.SetActive(false);
              	_noBtn.SetActive(false);
              	_nameInputField.gameObject.SetActive(true);
              	_personalitySelectObject.SetActive(false);
              	_nameInputField.text = _userDoll.name;
              	_currentProgress = 1;
              	break;
        	}
        	else if (_currentProgress == 4) {
		        // From the add-to-gallery prompt, the home and badges buttons hidden in step 3
		        // come back.
		        _homeButton.SetActive(true);
		        _badgesBtn.SetActive(true);
		        _dollPersonalityText.transform.parent.gameObject.SetActive(false);
		        _dollPersonalityText.text = string.Empty;
        	}
        	//selft to create doll
        	if(_currentProgress == 5) {
	        	// From the take-selfie prompt, the creation view and its scroll position are
	        	// restored.
	        	_createDollParentObject.SetActive(true);
	        	_scrollController.setScrollLocation();
	        	_selfieTitle.SetActive(false);
	        	_homeButton.SetActive(true);
	        	_badgesBtn.SetActive(true);  
        	}
        	if (_currentProgress == 6 || _currentProgress == 7) {
        		// From the selfie screen or a picked photo, every selfie object is hidden before
        		// the general reset.
        		_dollPersonalityText.transform.parent.gameObject.SetActive(false);
        		_selfieTitle.SetActive(false);
        		_selfieParentObject.SetActive(false);
        		_selfieDollObject.transform.parent.gameObject.SetActive(false);
        		_moveDollObject.SetActive(false);
        	}

	        // General reset to the "love it?" question: the name entry is cleared, yes/no are
	        // shown and the result texts are emptied.
	        _nameInputField.gameObject.SetActive(false);
	        _nameConfirmBtn.gameObject.SetActive(false);
	        _nameInputField.text = string.Empty;
	        _nameConfirmBtn.SetActive(false);
	        _questionText.transform.parent.gameObject.SetActive(true);
	        _yesBtn.SetActive(true);
	        _noBtn.SetActive(true);

	        _dollCreatedText.text = string.Empty;
	        _popSwapTitle.SetActive(true);
	        _cubetasticTile.SetActive(false);
	        _addToGalleryText.text = string.Empty;
	       	_addToGalleryText.transform.parent.gameObject.SetActive(false);
	        
	        if(_dollPersonality != -1) {
	          	// Re-enables the chosen personality button, which setDollPeronality had disabled;
	          	// the chosen value itself is kept.
	          	_personalityBtns[_dollPersonality - 1].GetComponent<Button>().interactable = true;
	        }

	        _personalitySelectObject.SetActive(false);
	        _personalityConfirmBtn.GetComponent<Button>().interactable = false;
	        _dollPersonalityText.transform.parent.gameObject.SetActive(false);
	        _dollPersonalityText.text = string.Empty;
	        _createDollParentObject.SetActive(true);

	        if (_currentProgress == 6 || _currentProgress == 7) {
	        	// The scroll location is set again here for the selfie exits, after the creation
	        	// parent was made active above.
	        	_scrollController.setScrollLocation();
	        }

	        _checkOutDollParentObject.SetActive(false);

	        _backBtn.SetActive(false);
	        if(_currentProgress != 0) {
	        	// Any nonzero step falls back to 1 (naming), so the next yes press at tag 8 enters
	        	// naming again.
	        	_currentProgress = 1;
	    	}

        break;

        //all set button
        case 8:
       		
       		//doll going from
       		if(_currentProgress == 5) {
	       		// At the take-selfie prompt, yes opens the selfie screen.
	       		showSelfieScreen();
       		}
        	else if(_currentProgress == 4) {

		        _dollCreatedText.text = string.Empty;
		        _cubetasticTile.SetActive(true);
		        // At the add-to-gallery prompt, yes stores the doll through Main, then reads the
		        // badge count again because the insert may change it.
		        Main.getInstnace().insertUserDoll(_userDoll);
		        _badgesBtnText.text = Main.getInstnace().getBadges().ToString();
		        if(Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
		         	_badgeBtnImage.sprite = _badge2Image.sprite;
		        }
		        else if(Main.getInstnace().getBadges() >= 7) {
		         	_badgeBtnImage.sprite = _badge3Image.sprite;
		        }

		        _dollCreatedText.text = _userDoll.name + Main.getInstnace().getText("addedToGallery");
		        _dollPersonalityText.transform.parent.gameObject.SetActive(true);
		        _yesBtn.SetActive(false);
		        _noBtn.SetActive(false);
		        _addToGalleryText.transform.parent.gameObject.SetActive(false);
		        // The coroutine runs the gallery and star animations after 2 seconds; _animating
		        // keeps the back key blocked until the flow ends in takeSelfieScreen or
		        // loadBadgePrefab.
		        StartCoroutine(showStarsScreen());
		        _animating = true;
        	}
        	else {
	        	// At the "love it?" question (step 0 or 1), yes moves on to naming.
	        	updateDollCreation(1);
	        }
        break;

        //badges
        case 9:
         // The badges prefab is loaded under the canvas; Update looks for its clone there to
         // ignore the back key while it is open.
         Main.getInstnace().loadBagesPrefab(_canvas.gameObject);
        break;
        //browse image
        case 10:
            // Without the storage permission, a message is shown and the picker is not opened.
            if(!PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE)) {

              	AN_PoupsProxy.showMessage("Permissions Required", "Please change your device settings in order to use this feature", AndroidDialogTheme.ThemeDeviceDefaultDark);
             	return;
            }


           	// The picked image arrives later in PickImageFinished; _userPhoto is shown at once,
           	// before any result comes back.
           	NPBinding.MediaLibrary.PickImage(eImageSource.IMAGE_SOURCE_PHOTO_LIBRARY, 0.2f, PickImageFinished);
           	_userPhoto.SetActive(true);

      	break;

      	//open camera
        case 11:
        	   
        	if(!PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE)) {

              	AN_PoupsProxy.showMessage("Permissions Required", "Please change your device settings in order to use this feature", AndroidDialogTheme.ThemeDeviceDefaultDark);
             	return;
            }

            // Same as tag 10 but with the camera as source and a different numeric argument for
            // the picker.
            NPBinding.MediaLibrary.PickImage(eImageSource.IMAGE_SOURCE_CAMERA, 0.5f, PickImageFinished);
            _userPhoto.SetActive(true);


        break;

        //cancel
        case 12:
        	// Leaves the photo step for the selfie screen (step 6) and hides the doll overlay; the
        	// photo chosen next replaces the current one.
        	_savePicObject.SetActive(false);
        	_selfieParentObject.SetActive(true);
        	_homeButton.SetActive(true);
        	_badgesBtn.SetActive(true);
        	_currentProgress = 6;
        	_moveDollObject.SetActive(false);
        	_selfieDollObject.transform.parent.gameObject.SetActive(false);

        break;

        //save
        case 13:
        	//show doll
        	if(_currentProgress == 7) {
        		// First call, made by PickImageFinished at step 7: the doll is centred, rotation
        		// is reset and scale is set to 1, and step 8 turns on dragging, pinching and the
        		// rotation buttons in Update.
        		_selfieDollObject.transform.parent.gameObject.SetActive(true);
        		_selfieDollObject.transform.localRotation = Quaternion.identity;
        		_selfieDollObject.transform.localScale = new Vector3(1,1,1);
        		// Only the parent's x and y are zeroed; z is taken from the doll's own local
        		// position.
        		_selfieDollObject.transform.parent.localPosition =  new Vector3(0, 0, _selfieDollObject.transform.localPosition.z);
        		_moveDollObject.SetActive(true);
        		_rotateRightBtn.SetActive(true);
        		_rotateLeftBtn.SetActive(true);
		        _mixieLogo.gameObject.SetActive(true);
				// The "$$" in the localized text is replaced with the doll's name.
				_moveDollText.text = Main.getInstnace().getText("moveDoll").Replace("$$", _userDoll.name);
        		_currentProgress = 8;
        	}
        	else {
        		// Second press, at step 8: the placement is locked in. Step 9 stops Update's move
        		// and scale handling, and the rotation buttons and Cancel/All Set give way to Save
        		// and the second Cancel.
        		_currentProgress = 9;
          		_allSetBtn.SetActive(false);
          		_cancelBtn.SetActive(false);
          		_cancelBtn2.SetActive(true);
          		_saveToPhotosBtn.SetActive(true);
          		_rotateRightBtn.SetActive(false);
          		_rotateLeftBtn.SetActive(false);
				_moveDollText.text = Main.getInstnace().getText("youAndDoll").Replace("$$", _userDoll.name);

        	}

        break;

        //save photo
        case 14:
          Debug.Log("save to gallery button pressed");
          // The save controls and move hint are hidden before the screenshot request;
          // SaveImageToGalleryFinished shows them again if saving fails.
          _animating = true;
          _saveToPhotosBtn.SetActive(false);
          _cancelBtn2.SetActive(false);
          _moveDollObject.SetActive(false);

          NPBinding.MediaLibrary.SaveScreenshotToGallery(SaveImageToGalleryFinished);
        break;

        //cancel2
        case 15:

        	// Cancel after composing (step 9): returns to the selfie screen and undoes the button
        	// swap made when step 9 was entered.
        	_savePicObject.SetActive(false);
        	_selfieParentObject.SetActive(true);
        	_homeButton.SetActive(true);
        	_badgesBtn.SetActive(true);
        	_currentProgress = 6;
	        _mixieLogo.gameObject.SetActive(false);
        	_moveDollObject.SetActive(false);
        	_selfieDollObject.transform.parent.gameObject.SetActive(false);
        	_saveToPhotosBtn.SetActive(false);
        	_cancelBtn2.SetActive(false);
          	_allSetBtn.SetActive(true);
          	_cancelBtn.SetActive(true);


        break;

    	}//switch

  	}//onButtonPressed

	public void Update()
	{
		// The back key is mapped to a back action for each step. The rotation and touch handling
		// in the else branch runs only in frames without a back-key press, and only at step 8.
		if(Input.GetKeyDown(KeyCode.Escape))
		{	
			//if in badge screen dont do anything
			if(_canvas.transform.FindChild("Badges(Clone)") != null || _animating)
				return;

			//Cancel Selfie
			if(_currentProgress == 7) {
        		// Step 7 does what tag 12 does, but without playing the button sound.
        		_savePicObject.SetActive(false);
        		_selfieParentObject.SetActive(true);
        		_homeButton.SetActive(true);
        		_badgesBtn.SetActive(true);
        		_currentProgress = 6;
        		_moveDollObject.SetActive(false);
        		_selfieDollObject.transform.parent.gameObject.SetActive(false);
			}
			//back from moving the doll
			else if(_currentProgress == 8) {
				// At step 8, back goes through tag 12, which also plays the button sound.
				onButtonPressed(12);
			}

			//cancel from after saving
			else if(_currentProgress == 9) {
        		// Step 9 undoes the button swap like tag 15, but leaves the logo as it is.
        		_savePicObject.SetActive(false);
        		_selfieParentObject.SetActive(true);
        		_homeButton.SetActive(true);
        		_badgesBtn.SetActive(true);
        		_currentProgress = 6;
        		_moveDollObject.SetActive(false);
        		_selfieDollObject.transform.parent.gameObject.SetActive(false);
	        	_saveToPhotosBtn.SetActive(false);
	        	_cancelBtn2.SetActive(false);
	          	_allSetBtn.SetActive(true);
	          	_cancelBtn.SetActive(true);
			}
			//back to home screen
			else if(_currentProgress == 1 && _createDollParentObject.activeSelf) {
				// At naming with the creation view showing, back leaves for the main menu.
				onButtonPressed(6);
			}
			else if(_currentProgress == 0) {
				// At step 0, back goes home if the creation view is showing or the main background
				// is hidden; otherwise it runs the back-button reset.
				if(_createDollParentObject.activeSelf || !_mainBg.activeSelf) {
				onButtonPressed(6);
				}
				//back to doll creation screen
				else
					onButtonPressed(7);
			}
			//back to doll creation screen
			else
				onButtonPressed(7);

		}
		else if(_currentProgress == 8) {
				// Rotation happens per frame while a rotation button is held, so its speed depends
				// on the frame rate.
				if(_rotationDirection == 1 && _rotating) {
	   				_selfieDollObject.transform.gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 5)); 
	   			}
	   			else if(_rotationDirection == 2 && _rotating) {
	   				_selfieDollObject.transform.gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -5)); 
	   			}


	   			// Touch SELFIE DOLLY MOVEMENT
				if (Input.touchCount == 1) {

			        // One-finger drag starts only if the touch begins inside the doll's rectangle.
			        Touch touch = Input.GetTouch(0);
			 
			        // Handle finger movements based on TouchPhase
			        if (touch.phase == TouchPhase.Began){
				        Vector2 localPoint;
						RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, Input.GetTouch(0).position, _canvas.worldCamera, out localPoint);

						if(RectTransformUtility.RectangleContainsScreenPoint(_selfieDollObject.GetComponent<RectTransform>(), Input.GetTouch(0).position, _canvas.worldCamera)) {
							_moveDoll = true;
						}
			        }
			 
			        //Move finger by finger delta position
			        if (touch.phase == TouchPhase.Moved) {
			        	if(_moveDoll && !_scaleDoll) {



					         Vector2 localPoint;
							 RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, Input.GetTouch(0).position, _canvas.worldCamera, out localPoint);
						     // The finger's canvas-local point is turned back into world space,
						     // and the doll's parent is moved there, so the doll follows the
						     // finger.
						     _selfieDollObject.transform.parent.position = _canvas.transform.TransformPoint(localPoint);

			        	}
			        }

			        // Lifting or cancelling the single finger ends both dragging and scaling.
			        if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			        	_moveDoll = false;
			        	_scaleDoll = false;
			        }
			    }


				//Touch SELFIE DOLLY SCALE
				if (Input.touchCount == 2) {

					// A pinch starts only when a finger begins a touch while the first touch lies
					// inside the hair image's rectangle.
					if(Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began) {
						 Vector2 localPoint;
						RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, Input.GetTouch(0).position, _canvas.worldCamera, out localPoint);

						if(RectTransformUtility.RectangleContainsScreenPoint(_selfieDoll_pic_hair.GetComponent<RectTransform>(), Input.GetTouch(0).position, _canvas.worldCamera)) {
							_scaleDoll = true;
						}
					}



					if((Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) && _scaleDoll) {
						 Touch input1 = Input.GetTouch(0);
						 Touch input2 = Input.GetTouch(1);
			 
						  // Each finger's previous position is found by subtracting its
						  // deltaPosition from its current one.
						  Vector2 t1LastPos = input1.position - input1.deltaPosition;
						  Vector2 t2LastPos = input2.position - input2.deltaPosition;
			 
						  Vector2 fingetDiff = t1LastPos-t2LastPos;
			 
						  float lastDif= fingetDiff.magnitude;
						  float currentDif=(input1.position-input2.position).magnitude;
			             
						  // diff is positive when the fingers move closer, which shrinks the doll.
						  // For example, fingers going from 200 to 220 pixels apart give diff -20,
						  // so scale 1.0 becomes 1.0 + 20*0.015 = 1.3, which is already the
						  // maximum.
						  float diff=lastDif-currentDif;
			 
						  // Each axis is clamped on its own; all three start equal after tag 13
						  // sets scale 1, so they stay equal.
						  float xScale = Mathf.Clamp(_selfieDollObject.transform.localScale.x-(diff*_scaleFactor), _minScale, _maxScale);
						  float yScale = Mathf.Clamp(_selfieDollObject.transform.localScale.y-(diff*_scaleFactor), _minScale, _maxScale);
						  float zScale = Mathf.Clamp(_selfieDollObject.transform.localScale.z-(diff*_scaleFactor), _minScale, _maxScale);

						  _selfieDollObject.transform.localScale = new Vector3(xScale, yScale, zScale);
					  }
					  // Scaling ends only when the second touch ends or is cancelled.
					  if(Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled) {
					  	_scaleDoll = false;
					  }
				}

		}
	}//update


  	public void rotationButtonHeld(int direction) {
  		// Called while a rotation button is held down, with 1 or 2; Update reads both fields every
  		// frame at step 8.
  		_rotating = true;
  		_rotationDirection = direction;
  	}

  	public void rotationButtonReleased() {
  		_rotating = false;
  		_rotationDirection = -1;
  	}

  	//progress doll creation steps
  	public void updateDollCreation(int tag) {
    	// The step is stored before the switch, so a tag outside 1 to 4 only changes the stored
    	// step.
    	_currentProgress = tag;
    	switch(tag) {
      		//name doll
      		case 1:
		        // Step 1 swaps yes/no for the name field; the confirm button appears through
		        // inputFieldDidChange.
		        _questionText.text = Main.getInstnace().getText("nameIt");
		        _yesBtn.SetActive(false);
		        _noBtn.SetActive(false);
		        _personalitySelectObject.SetActive(false);
		        _nameInputField.gameObject.SetActive(true);

        	break;

      		//chose personality
      		case 2:
        		playButtonSound();
		        // Step 2 clears the name field, so setDollName has to run before this, or the
		        // typed name is lost.
		        _nameInputField.gameObject.SetActive(false);
		        _nameConfirmBtn.gameObject.SetActive(false);
		        _questionText.text = Main.getInstnace().getText("givePersonality");
		        _personalitySelectObject.SetActive(true);
        		_nameInputField.text = string.Empty;
        	break;
      		
      		//show doll and personality 
      		case 3:
        		playButtonSound();
		        // Step 3 hides the question and the navigation and shows the finished doll with
		        // its name and personality text.
		        _mainBg.SetActive(false);
		        _dollCompleteBg.SetActive(true);
		        _popSwapTitle.SetActive(false);
		        _cubetasticTile.SetActive(true);
		        _homeButton.SetActive(false);
		        _backBtn.SetActive(false);
		        _badgesBtn.SetActive(false);
		        _checkOutBlueBG.SetActive(true);
		        _questionText.transform.parent.gameObject.SetActive(false);
		        _personalitySelectObject.SetActive(false);
		        _dollCreatedText.gameObject.SetActive(true);
		        _dollPersonalityText.transform.parent.gameObject.SetActive(true);
		        _dollCreatedText.text = _dollName + " " + Main.getInstnace().getText("created");
		        _dollCreatedTextDummy.text = _dollCreatedText.text;
		        // The attitude list is indexed by the raw personality value, while the buttons are
		        // indexed by value minus one.
		        _dollPersonalityText.text = Main.getInstnace().getAttitudeData()[_dollPersonality];
		        _dollPersonalityDummyText.text = _dollPersonalityText.text;
		        // The attitude text is stored on the doll and reused by takeSelfieScreen.
		        _userDoll.attitude = _dollPersonalityDummyText.text;

		        if(_dollPersonality != -1) {
		          _personalityBtns[_dollPersonality - 1].GetComponent<Button>().interactable = true;
		        }

		        _personalityConfirmBtn.GetComponent<Button>().interactable = false;
		        // After 2 seconds, showGalleryScreen moves on to step 4.
		        StartCoroutine(showGalleryScreen());

        	break;
      		
      		//show doll and namee (gallery doll prior to saving)
      		case 4:
		        // Step 4 shows the doll's name and the add-to-gallery question; yes then reaches
		        // tag 8 at step 4.
		        _dollCreatedText.text = string.Empty;
		        _dollCreatedText.text = _userDoll.name;
		        _cubetasticTile.SetActive(false);
		        _yesBtn.SetActive(true);
		        _noBtn.SetActive(true);
		        _homeButton.SetActive(false);
		        _backBtn.SetActive(false);
		        _badgesBtn.SetActive(false);
		        _addToGalleryText.text = Main.getInstnace().getText("addGallery");
		        _addToGalleryText.transform.parent.gameObject.SetActive(true);

        	break;

    	}//switch

  	}//updateDollCreation

  // name doll
  	public void inputFieldDidChange(){


    	// The confirm button is shown only while at least one character is typed.
    	if(_nameInputField.text.Length > 0) {
      		_nameConfirmBtn.SetActive(true);
    	}
    	else {
      		_nameConfirmBtn.SetActive(false);
    	}

  	}//inputFieldDidChange

  	public void setDollName() {
    	// Copies the typed name into both the local name used in step 3's text and the doll
    	// itself.
    	_dollName = _nameInputField.text;
    	_userDoll.name = _dollName;
  	}//setDollName

  	public void setDollPeronality(int personality) {
    	
    	// Re-enables the previous choice and disables the new one, so at most one personality
    	// button is disabled; personality must lie between 1 and the number of buttons.
    	if(_dollPersonality != -1) {
      		_personalityBtns[_dollPersonality - 1].GetComponent<Button>().interactable = true;
    	}

    	_dollPersonality = personality;
    	_userDoll.attitude_id = personality;
    	_personalityConfirmBtn.GetComponent<Button>().interactable = true;
    	_personalityBtns[_dollPersonality - 1].GetComponent<Button>().interactable = false;

  	}//setDollPeronality

  	protected void setUpUserDoll() {
    	//setting user doll parts
    	List<Mixie> _mixieCollection = Main.getInstnace().getMixieCollection();
    	// Each part comes from the collection entry at the scroller's current index for that part,
    	// so hair, body and outfit can come from different entries.
    	_userDoll.hair_id = _mixieCollection[_scrollController._currentHair].hair_id;
    	_userDoll.body_id = _mixieCollection[_scrollController._currentBody].body_id;
    	_userDoll.outfit_id = _mixieCollection[_scrollController._currentOutfit].outfit_id;

    	// Sprites are loaded from Resources by the part id strings, once for the visible composed
    	// doll and once for its dummy copy.
    	_composeDollHair.sprite = Resources.Load<Sprite>(_userDoll.hair_id);
	    _composeDollBody.sprite = Resources.Load<Sprite>(_userDoll.body_id);
	    _composeDollOutfit.sprite = Resources.Load<Sprite>(_userDoll.outfit_id);
	    _composeDollHairDummy.sprite = Resources.Load<Sprite>(_userDoll.hair_id);
	    _composeDollBodyDummy.sprite = Resources.Load<Sprite>(_userDoll.body_id);
	    _composeDollOutfitDummy.sprite = Resources.Load<Sprite>(_userDoll.outfit_id);  

	    _popSwapTitleText.text = Main.getInstnace().getText("popSwap");
	    _questionText.text = Main.getInstnace().getText("loveIt");
	    // The yes/no labels are found as child objects named "Text".
	    _yesBtn.transform.FindChild("Text").gameObject.GetComponent<Text>().text = Main.getInstnace().getText("yes");
	    _noBtn.transform.FindChild("Text").gameObject.GetComponent<Text>().text = Main.getInstnace().getText("no");      

  	}//setUpUserDoll

	private IEnumerator showGalleryScreen() {
    	// Waits 2 seconds on the finished doll, then shows the add-to-gallery prompt.
    	yield return new WaitForSeconds(2);
    	updateDollCreation(4);
  	}//showGalleryScreen

  	public IEnumerator showStarsScreen() {
  		// Shared by the gallery add and the photo save: after 2 seconds, step 9 plays the star
  		// animation with the save view hidden, and any other step plays the added-to-gallery
  		// animation.
  		yield return new WaitForSeconds(2);
  		//save pic
  		if(_currentProgress == 9) {
  			_savePicObject.SetActive(false);
  			_newStarText.text = Main.getInstnace().getText("gotNewStar");
  			gameObject.GetComponent<Animator>().SetTrigger("EarnStar");
  		}
  		else  {
	  		_newStarText.text = Main.getInstnace().getText("gotNewStar");
	    	_newStarText.gameObject.SetActive(true);
	    	_dollCreatedTextDummy.text = _userDoll.name + Main.getInstnace().getText("addedToGallery");
	    	gameObject.GetComponent<Animator>().SetTrigger("AddToGallery");
    	}

    	// Picks the next animation, then 1 second later hides the composed doll and its texts.
    	showBadesScreen();
    	yield return new WaitForSeconds(1);
    	_composeDollBody.transform.parent.gameObject.SetActive(false);
    	_cubetasticTile.SetActive(false);
    	_dollPersonalityText.transform.parent.gameObject.SetActive(false);
    	_dollCreatedText.gameObject.SetActive(false);
    	_dollCreatedText.text = string.Empty;


  	}

  	public void showBadesScreen() {
	    // No new badge: outside step 9 the selfie prompt animation follows, while at step 9 the
	    // NoNewBadge branch at the end runs. A new badge clears Main's flag so it is shown only
	    // once.
	    if(_currentProgress != 9 && !Main.getInstnace()._showNewBadgeScreen) {
	    	gameObject.GetComponent<Animator>().SetTrigger("ShowSelfieScreen");
	    }
	    else if(Main.getInstnace()._showNewBadgeScreen) {
	      Main.getInstnace()._showNewBadgeScreen =  false;
	      int badges = Main.getInstnace().getBadges();
	      // The tier bool matches the badge-button tiers: with 5 badges, EarnBadge2 is set.
	      if(badges < 4)
	      	gameObject.GetComponent<Animator>().SetBool("EarnBadge1", true);
	      else if( badges < 7)
	      	gameObject.GetComponent<Animator>().SetBool("EarnBadge2", true);
	      else
	      	gameObject.GetComponent<Animator>().SetBool("EarnBadge3", true);

	      _badgeNoText.text = badges.ToString();
	      _badgeNoText.gameObject.SetActive(true);

	      // The level text is the localized word followed by the badge count.
	      _badgeLevelText.text = Main.getInstnace().getText("level") + badges;
	      _badgeLevelText.transform.parent.gameObject.SetActive(true);
	    }
	    else
	    	gameObject.GetComponent<Animator>().SetBool("NoNewBadge", true);

  	}//showBadesScreen

  	public void updateBadgeText () {
    	// Changes the star message to the new-badge text.
    	_newStarText.text = Main.getInstnace().getText("gotNewBadge");
  	}//updateBadgeText

  	void loadBadgePrefab () {

  		// Final reset after a saved photo: the animator bools and _animating are cleared, step 1
  		// is set, new random parts are rolled, and the creation view is restored.
  		_animating = false;
  		Debug.Log("loadBadgePrefab");
	    gameObject.GetComponent<Animator>().SetBool("EarnBadge1", false);
	    gameObject.GetComponent<Animator>().SetBool("EarnBadge2", false);
	    gameObject.GetComponent<Animator>().SetBool("EarnBadge3", false);
	    gameObject.GetComponent<Animator>().SetBool("NoNewBadge", false);
	    _currentProgress = 1;
	    _createDollParentObject.SetActive(true);
	    // The scroller's randomizing flag is set before randomizeImages is called.
	    _scrollController._randomizing = true;
	    _scrollController.randomizeImages();
	    _scrollController.setScrollLocation();
	    _checkOutDollParentObject.SetActive(false);
	    _backBtn.SetActive(false);
	   
	    _newStarText.gameObject.SetActive(false);
	    _homeButton.SetActive(true);
	    _badgesBtn.SetActive(true);
	  	
	  	_composeDollBody.transform.parent.gameObject.SetActive(true);
  		_cubetasticTile.SetActive(false);
	    _popSwapTitle.SetActive(true);
	    _dollPersonalityText.transform.parent.gameObject.SetActive(true);
	    _dollCreatedText.gameObject.SetActive(true);
	    _questionText.transform.parent.gameObject.SetActive(true);
	    _yesBtn.SetActive(true);
	    _noBtn.SetActive(true);
	    _dollPersonalityText.transform.parent.gameObject.SetActive(false);
	    _dollPersonalityText.text = string.Empty;

	    
	    _circleObject.SetActive(false);
	    _starsObject.SetActive(false);
	    _photoSavedTitleObject.SetActive(false);
	    _mixieLogo.gameObject.SetActive(false);

	    _allSetBtn.SetActive(true);
	    _cancelBtn.SetActive(true);

	    _selfieParentObject.SetActive(false);
	    // Opens the badges prefab on this canvas and gives Main the canvas reference before the ad
	    // call.
	    Main.getInstnace().loadBagesPrefab(_canvas.gameObject);
	    Main.getInstnace()._canvasForParentalGate = _canvas.gameObject;
	    Main.getInstnace().showChartboostAd();


  	}//loadBadgePrefab

  	public void playParticle2() {
    	// Plays the particle effect together with the canvas sound.
    	_particle.Play();
	   	soundCubetastic();
  	}

  	//INPUT FROM ANIMATOR
  	public void showDollCreation() {
    	// Shows the creation view at full alpha and hides the tutorial; the home and badges
    	// buttons appear after 0.75 seconds.
    	_mainBg.SetActive(true);
    	_filterButtonHolder.SetActive(true);
    	_createDollParentObject.SetActive(true);
    	_createDollParentObject.GetComponent<CanvasGroup>().alpha = 1;
    	_popSwapTitle.SetActive(true);
    	// Invoke finds showButton by its string name, so renaming that method breaks this call.
    	Invoke("showButton", 0.75f);
    	_tutorialObject.gameObject.SetActive(false);
  	}//showDollCreation

  	protected void showButton() {
    	_homeButton.SetActive(true);
    	_badgesBtn.SetActive(true);
  	}//showButton

  	//INPUT FROM ANIMATION
  	public void hideTransparancy() {
  		// toggleList with the stored list number closes the open list, then -1 marks that no list
  		// is open.
  		_transparancy.SetActive(false);
  		_scrollController.toggleList(_currentTag);
   		_currentTag = -1;
  	}//hideTransparancy

 	//INPUT FROM ANIMATION
  	public void soundCubetastic() {
    	// The volume is read from Main on every play, so a changed setting applies at once.
    	_canvas.GetComponent<AudioSource>().volume = Main.getInstnace().getVolume();
    	_canvas.GetComponent<AudioSource>().Play();
  	}//soundCubetastic

  	public void playButtonSound () {
    	_buttonSound.volume = Main.getInstnace().getVolume();
    	_buttonSound.Play();    
  	}//playButtonSound


	public void takeSelfieScreen() {
	    
    	// At step 9 (after a saved photo) this ends the whole flow in loadBadgePrefab; otherwise
    	// it shows the take-selfie prompt as step 5 and clears the animator bools.
    	if(_currentProgress == 9) {
    		loadBadgePrefab();
    		return;
    	}

	    _currentProgress = 5;
	  	_animating = false;
	    gameObject.GetComponent<Animator>().SetBool("EarnBadge1", false);
    	gameObject.GetComponent<Animator>().SetBool("EarnBadge2", false);
    	gameObject.GetComponent<Animator>().SetBool("EarnBadge3", false);
    	gameObject.GetComponent<Animator>().SetBool("NoNewBadge", false);
	    _composeDollBody.transform.parent.gameObject.SetActive(true);
	    _checkOutDollParentObject.SetActive(true);
	    _addToGalleryText.text = Main.getInstnace().getText("takeSelfie") + " ?";
	   	_addToGalleryText.transform.parent.gameObject.SetActive(true);
	    _yesBtn.SetActive(true);
	    _noBtn.SetActive(true);
	    _dollPersonalityText.transform.parent.gameObject.SetActive(true);
	    // Uses the attitude text stored in step 3.
	    _dollPersonalityText.text = _userDoll.attitude;
	    _dollCreatedText.text = _userDoll.name;
	    _dollCreatedText.gameObject.SetActive(true);

  	}//takeSelfieScreen


  	public void showSelfieScreen() {

  		// Step 6: the doll's three sprites are loaded into the camera, device and picture doll
  		// images, and the selfie view is shown.
  		_currentProgress = 6;

	    _checkOutDollParentObject.SetActive(false);

	    _addToGalleryText.text = string.Empty;
	   	_addToGalleryText.transform.parent.gameObject.SetActive(false);


	    _selfieDoll_camera_hair.sprite = Resources.Load<Sprite>(_userDoll.hair_id);
	    _selfieDoll_camera_body.sprite = Resources.Load<Sprite>(_userDoll.body_id);
	    _selfieDoll_camera_outfit.sprite = Resources.Load<Sprite>(_userDoll.outfit_id);

	    _selfieDoll_device_hair.sprite = Resources.Load<Sprite>(_userDoll.hair_id);
	    _selfieDoll_device_body.sprite = Resources.Load<Sprite>(_userDoll.body_id);
	    _selfieDoll_device_outfit.sprite = Resources.Load<Sprite>(_userDoll.outfit_id);

	    _selfieDoll_pic_hair.sprite = Resources.Load<Sprite>(_userDoll.hair_id);
	    _selfieDoll_pic_body.sprite = Resources.Load<Sprite>(_userDoll.body_id);
	    _selfieDoll_pic_outfit.sprite = Resources.Load<Sprite>(_userDoll.outfit_id);

	    _selfieTitle.SetActive(true);
	    _selfieParentObject.SetActive(true);
	    _homeButton.SetActive(true);
	    _badgesBtn.SetActive(true);

	    // The back button at step 6 goes through tag 7's selfie branch.
	    _backBtn.SetActive(true);
  	}

  	private void PickImageFinished(ePickImageFinishReason _reason, Texture2D _image)
    {
     Debug.Log("OnImagePicked");
 
     // Only a successful pick goes on; the image is rescaled only when it is wider than 1920
     // pixels.
     if(_reason == ePickImageFinishReason.SUCCESS)
     {
		 
      	Debug.Log("widht " +  _image.width);
        Debug.Log("height " +  _image.height);
        _imageSize.width = _image.width;
        _imageSize.height = _image.height;
    	    if(_image.width > 1920) {
    	    	// Integer aspect ratio is width*100/height, truncated. For example, 4032x3024
    	    	// gives 133 and is scaled to 2048x1536; 3024x4032 gives 75 and becomes 1536x2048;
    	    	// 2160x3840 gives 56 and becomes 1080x1920.
    	    	int aspectRatio = (int)(_image.width * 100f / _image.height);

    	    	Debug.Log("aspect ratio " + aspectRatio);
    	    	//iPhone 6/7+
				if(aspectRatio == 56 || aspectRatio == 62) {
					// Ratios 56 and 62 both map to 1080x1920.
					Debug.Log("1");
					_imageSize.width = 1080;
					_imageSize.height = 1920;
					TextureScale.Bilinear(_image, 1080, 1920);
				}
				else if(aspectRatio == 177) {
				  	_imageSize.width = 1920;
					_imageSize.height = 1080;
					TextureScale.Bilinear(_image, 1920, 1080);
				}
				//iPad
				else if(aspectRatio == 75) {
					_imageSize.width = 1536;
					_imageSize.height = 2048;
        	    	TextureScale.Bilinear(_image, 1536, 2048);
				}
				else if(aspectRatio == 133) {
					Debug.Log("2");
					_imageSize.width = 2048;
					_imageSize.height = 1536;
					TextureScale.Bilinear(_image, 2048, 1536);
				}
				else if(aspectRatio == 66) {
					Debug.Log("3");
					_imageSize.width = 640;
					_imageSize.height = 960;
					TextureScale.Bilinear(_image, 640, 960);
				}
				else if(aspectRatio == 150) {
					Debug.Log("3");
					_imageSize.width = 960;
					_imageSize.height = 640;
					TextureScale.Bilinear(_image, 960, 640);
				}
				else if(aspectRatio == 60) {
					Debug.Log("4");
					_imageSize.width = 480;
					_imageSize.height = 800;
					TextureScale.Bilinear(_image, 480, 800);
				}
				else if(aspectRatio == 166) {
					Debug.Log("4");
					_imageSize.width = 800;
					_imageSize.height = 480;
					TextureScale.Bilinear(_image, 800, 480);
				}
				else if(aspectRatio == 58) {
					Debug.Log("5");
					_imageSize.width = 640;
					_imageSize.height = 960;
					TextureScale.Bilinear(_image, 640, 960);
				}
				//default
				else {
				// Any ratio not listed, including portrait ones, ends at 960x640; for example,
				// 4000x2000 gives 200.
				Debug.Log("6");
				  	_imageSize.width = 960;
					_imageSize.height = 640;
					TextureScale.Bilinear(_image, 960, 640);
				}
        		Debug.Log("scaling texture");
    	    }
    		// The sprite rect is _imageSize; for images 1920 wide or less it equals the original
    		// size.
    		_userPhoto.GetComponent<Image>().sprite =  Sprite.Create(_image,  _imageSize, new Vector2(0.5f, 0.5f));




    		// Moves to step 7 with the photo view shown; calling tag 13 then places the doll and
    		// moves to step 8.
    		_currentProgress = 7;
        	_selfieDollObject.transform.parent.gameObject.SetActive(false);
        	_selfieParentObject.SetActive(false);
        	_savePicObject.SetActive(true);
        	_homeButton.SetActive(false);
        	_badgesBtn.SetActive(false);
        	_backBtn.SetActive(false);
        	_selfieTitle.SetActive(false);

	        _mixieLogo.gameObject.SetActive(true);

	        onButtonPressed(13);
     }
     else
     {
      // A failed or cancelled pick only logs; _userPhoto stays active from the button press.
      Debug.Log("OnImagePicked failed");
     }
    }


  private void SaveImageToGalleryFinished(bool _saved)
    {
     if(_saved)
     {
      // A successful save shows the saved title and keeps _animating true until loadBadgePrefab
      // clears it.
      Debug.Log("Image saved to gallery ");
		  _photoSavedTitleObject.SetActive(true);
      	_saveToPhotosBtn.SetActive(false);
      	_cancelBtn2.SetActive(false);
      	_animating = true;

      	// Stars and badges are updated through Main, then the badge button is refreshed with the
      	// same tiers as Start.
      	Main.getInstnace().updateStarsAndBadges();
      	_badgesBtnText.text = Main.getInstnace().getBadges().ToString();
     	if(Main.getInstnace().getBadges() > 3 && Main.getInstnace().getBadges() < 7) {
        	_badgeBtnImage.sprite = _badge2Image.sprite;
     	}
    	else if(Main.getInstnace().getBadges() >= 7) {
        	_badgeBtnImage.sprite = _badge3Image.sprite;
     	}
  
     	// The step is still 9 here, so the coroutine takes the star path and showBadesScreen picks
     	// a badge or NoNewBadge.
     	StartCoroutine(showStarsScreen());
     }
     else
     {
        Debug.Log("Image save to gallery failed");
        // A failed save brings back the save controls and the move hint, and unblocks the back
        // key.
        _saveToPhotosBtn.SetActive(true);
        _cancelBtn2.SetActive(true);
        _moveDollObject.SetActive(true);
        _animating = false;
     }
    }

  private	void	HandleActionPermissionsRequestCompleted (AN_GrantPermissionsResult _res)
	{
    // Unsubscribes itself first, so it runs once for each subscription.
    Debug.Log("HandleActionPermissionsRequestCompleted");
		//Unsubsribe from events
		PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;

		//The RequestedPermissionsState contains requested permissions with actual states. Granted or denied
		foreach(KeyValuePair<AN_ManifestPermission, AN_PermissionState> _pair in _res.RequestedPermissionsState) {
			Debug.Log(AN_MenifestPermissionMethods.GetFullName(_pair.Key) + " / " + _pair.Value.ToString());
			// Only the CAMERA entry is acted on; when it is granted, the picker chosen by
			// _deviceAcess opens and _deviceAcess goes back to 0.
			if(_pair.Key == AN_ManifestPermission.CAMERA) {
				if(_pair.Value ==  AN_PermissionState.PERMISSION_STATE_GRANTED) {
					if(_deviceAcess == 1) {
						_deviceAcess = 0;
 						NPBinding.MediaLibrary.PickImage(eImageSource.IMAGE_SOURCE_PHOTO_LIBRARY, 0.2f, PickImageFinished);
           				_userPhoto.SetActive(true);
					}
					else if(_deviceAcess == 2) {
						_deviceAcess = 0;
			            NPBinding.MediaLibrary.PickImage(eImageSource.IMAGE_SOURCE_CAMERA, 0.5f, PickImageFinished);
			            _userPhoto.SetActive(true);
			        }
				}
				// The loop stops at the CAMERA entry whether or not it was granted.
				break;
			}
		}
	}
}//PopNSwap
