/*
 * Keeps one game controller alive across scenes, reached through getInstnace, holding the doll
 * collections, attitude data, UI text, star and badge counts, volume, match-up progress and
 * one-time hint flags. Start keeps the first instance and destroys later copies, then schedules
 * loadData, which fills these fields by reference from GameData, so before that the getters return
 * empty lists and default numbers. Flag setters and the star, badge, volume and level counters
 * write their new values back through GameData.updateGameData as key and value rows. Link handling
 * takes two steps: linkClicked stores a link id and shows a parental gate, and openURL later acts
 * on that id and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
	public static bool _debug = false;
	public static string _versionNo = "Version: 0.0.4";
    /// <summary>
    /// Set to true in updateStarsAndBadges whenever a badge is awarded; nothing in this class sets
    /// it back to false.
    /// </summary>
    public bool _showNewBadgeScreen;

	/// <summary>
	/// Null until the first Start runs, so calls to getInstnace before then return null.
	/// </summary>
	private static Main _sharedInstance;
	private Scene _currentScreen;
	private bool _firstRun;
    private bool _showTapAndHold;
    private int _stars;
    private int _badges;
    private bool _showCollectionInformaion;
    private bool _showGalleryInformation;
    public GameObject _canvasForParentalGate;
    private float _volume;
    public ChartboostClass _chartboost;
    public bool _playStartAnimation = true;
    public bool _callChartboost = true;
    /// <summary>
    /// Stays -1 until set from outside this class; updateMatchUpLevel only promotes from levels 1
    /// and 2.
    /// </summary>
    public int _matchUpLevel = -1;
    public int _matchUpLevelCount = -1;

    List<Mixie> _mixieCollection = new List<Mixie>();
    List<userMixie> _userCollection = new List<userMixie>();
    /// <summary>
    /// ATTITUDE_COUNT is static, so it holds 9 before any instance field is initialized, and both
    /// arrays get 9 slots; a later change to it does not resize them.
    /// </summary>
    string[] _attitudeData = new string[ATTITUDE_COUNT];
    public static int ATTITUDE_COUNT = 9;
	int[] _dollCountByAttitude = new int[ATTITUDE_COUNT];
    Dictionary<string, string> _gameText = new Dictionary<string, string>();

    /// <summary>
    /// A value of -1 means no link is pending; linkClicked sets it and openURL resets it.
    /// </summary>
    private int _linkId = -1;

	public static Main getInstnace()
	{
		return _sharedInstance;
	}

	public List<Mixie> getMixieCollection()
	{
		return _mixieCollection;
	}

	public List<userMixie> getUserCollection()
	{
		return _userCollection;
	}

	public string[] getAttitudeData()
	{
		return _attitudeData;
	}

	public int[] getDollCountByAttitude()
	{
		return _dollCountByAttitude;
	}

	public Scene getCurrentScene()
	{
		return _currentScreen;
	}

	public void setCurrentScene(Scene sceneValue)
	{
		_currentScreen = sceneValue;
	}

	public bool getFirstRun()
	{
		return _firstRun;
	}

	public void setFirstRun(bool value)
	{
		// Only a change from true to false is saved, as "0" under its key; setting true, or false
		// when it is already false, changes the field alone. The three other flag setters below
		// follow the same rule.
		if (_firstRun && !value)
		{
			gameData data = new gameData();
            data.key = "firstRun";
			data.value = "0";

			GameData.updateGameData (data);
		}

		_firstRun = value;
	}

    public bool getShowTapAndHold()
    {
        return _showTapAndHold;
    }

    public int getStars()
    {
        return _stars;
    }

    public int getBadges()
    {
        return _badges;
    }

    public void setShowTapAndHold(bool value)
    {
        if (_showTapAndHold && !value)
        {
            gameData data = new gameData();
            data.key = "tapAndHold";
            data.value = "0";

            GameData.updateGameData(data);
        }

        _showTapAndHold = value;
    }

    public bool getShowCollectionInformation()
    {
        return _showCollectionInformaion;
    }

    public void setShowCollectionInformation(bool value)
    {
        if(_showCollectionInformaion && !value)
        {
            gameData data = new gameData();
            data.key = "collectionInformation";
            data.value = "0";

            GameData.updateGameData(data);
        }

        _showCollectionInformaion = value;
    }

    public bool getShowGalleryInformation()
    {
        return _showGalleryInformation;
    }

    public void setShowGalleryInformation(bool value)
    {
        if(_showGalleryInformation && !value)
        {
            gameData data = new gameData();
            data.key = "galleryInformation";
            data.value = "0";

            GameData.updateGameData(data);
        }

        _showGalleryInformation = value;
    }
	// Use this for initialization
	void Start ()
	{
	    // A duplicate controller from a reloaded scene removes itself, so the shared instance and
	    // its loaded data survive.
	    if (_sharedInstance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _sharedInstance = this;
            _currentScreen = Scene.MainMenu;

            DontDestroyOnLoad(gameObject);
        }

		// Invoke finds the method by its name string, so renaming loadData stops the database load
		// with no compile error.
		Invoke("loadData", 0.1f);
	}

	void loadData()
	{
		// Load the database

		GameData.loadDb (ref _mixieCollection, ref _userCollection, ref _dollCountByAttitude, ref _attitudeData, ref _gameText, ref _stars, ref _badges);
	}

	public void loadScene(Scene nextScene)
	{
		// Gallery and Collections share build index 2, while Settings and Badges load nothing but
		// still become the current screen; the indices must match the build settings order.
		switch (nextScene)
        {
            case Scene.MainMenu:
                SceneManager.LoadScene(1);
                break;
            case Scene.Settings:
                break;
            case Scene.Gallery:
                SceneManager.LoadScene(2);
                break;
            case Scene.Collections:
                SceneManager.LoadScene(2);
                break;
            case Scene.PopAndSwap:
                SceneManager.LoadScene(3);
                break;
            case Scene.MatchTheDoll:
                SceneManager.LoadScene(4);
                break;
            case Scene.Badges:
                break;
        }

		_currentScreen = nextScene;

		// Unload unused resources that make stutter
		Resources.UnloadUnusedAssets();
	}

    public string getText(string key)
    {
        // A missing key returns an empty string instead of throwing.
        if(_gameText.ContainsKey(key))
        {
            return _gameText[key];
        }

        return string.Empty;
    }

    public void updateMixieCollection(int haveIt, int wantIt, string dollName)
    {
        Mixie mixieToUpdate = null;

        // Only the first doll with a matching name is updated. Removing it and inserting it again
        // at the same index keeps the list order.
        for (int counter = 0; counter < _mixieCollection.Count; counter++) {
            if (_mixieCollection[counter].name == dollName) {
                mixieToUpdate = _mixieCollection[counter];
                mixieToUpdate.wantIt = wantIt;
                mixieToUpdate.haveIt = haveIt;
                _mixieCollection.RemoveAt(counter);
                _mixieCollection.Insert(counter, mixieToUpdate);
                break;
            }
        }

        // Update the database
        GameData.UpdateTableSingle(mixieToUpdate);
    }

    public void insertUserDoll(Mixie userDoll)
    {
        // Every user doll earns a star, and with it possibly a badge, before the doll is stored.
        updateStarsAndBadges();

        // The copy takes the name, attitude and part ids from the source doll, with its text
        // fields blank and its want and have counters at zero.
        userMixie _dollToAdd = new userMixie ();

        _dollToAdd.name = userDoll.name;
        _dollToAdd.attitude_id = userDoll.attitude_id;
        _dollToAdd.hair_id = userDoll.hair_id;
        _dollToAdd.body_id = userDoll.body_id;
        _dollToAdd.outfit_id = userDoll.outfit_id;
        _dollToAdd.type = string.Empty;
        _dollToAdd.bio = string.Empty;
        _dollToAdd.wantIt = 0;
        _dollToAdd.haveIt = 0;

        _dollToAdd.fullImage = string.Empty;
        _dollToAdd.attitude = userDoll.attitude;
        
        _userCollection.Add (_dollToAdd);

        GameData.insertIntoTable(_dollToAdd);
    }

    public void updateStarsAndBadges()
    {
        _stars ++;

        gameData data = new gameData ();
        data.key = "stars";
        data.value = _stars.ToString ();

        GameData.updateGameData (data);

        // While fewer than 9 badges exist, stars 3, 6 and 9 each grant a badge; with 0 badges that
        // gives 3 badges at 9 stars. Because 9 is divisible by 3, the reset branch below is
        // reached only after all 9 badges are earned. From then on a count reaching 9 falls back
        // to 3, so stars cycle 4 through 9 and back to 3.
        if (_stars != 0 && (_stars % 3 == 0) && _badges < 9)
        {
            _showNewBadgeScreen = true;

            _badges ++;

            data.key = "badges";
            data.value = _badges.ToString();

            GameData.updateGameData(data);
        }
        else if (_stars == 9)
        {
            _stars = 3;

            data.key = "stars";
            data.value = _stars.ToString();

            GameData.updateGameData(data);
        }
    }

    public void loadBagesPrefab(GameObject canvasInstance)
    {
        // Resources.Load needs the prefab at prefabs/Badges under a Resources folder.
        GameObject temp = (GameObject) Instantiate(Resources.Load("prefabs/Badges"));
        temp.transform.SetParent(canvasInstance.transform);

        temp.transform.localScale = new Vector3(1f, 1f, 1f);
        temp.transform.localPosition = new Vector3(0f, 0f, 0f);

        // Zero offsets make the panel match its anchor rectangle, so with stretch anchors it fills
        // the whole canvas.
        temp.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        temp.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }

    public float getVolume()
    {
        return _volume;
    }

    public void volumeChanged(float value)
    {
        // The volume is saved twice, once in PlayerPrefs and once as a game data row, and is then
        // applied to the AudioSource on this object.
        _volume = value;

        PlayerPrefs.SetFloat("volume", value);
        PlayerPrefs.Save();

        GetComponent<AudioSource>().volume = _volume;

        gameData data = new gameData();
        data.key = "volume";
        data.value = _volume.ToString();

        GameData.updateGameData(data);
    }

    public void showParentalGate()
    {
        // Clearing the canvas after the gate is spawned allows one gate per canvas assignment; a
        // second call without a new canvas does nothing.
        if(_canvasForParentalGate != null)
        {
            GameObject temp = (GameObject) Instantiate(Resources.Load("prefabs/ParentalGate"));

            temp.transform.SetParent(_canvasForParentalGate.transform);

            temp.transform.localScale = new Vector3(1f, 1f, 1f);
            temp.transform.localPosition = new Vector3(0f, 0f, 0f);
            temp.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            temp.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

            _canvasForParentalGate = null;
        }
    }

    public void showChartboostAd()
    {
        Debug.Log("showing chartboost ad ");
        _chartboost.showAd();
    }

    public void linkClicked(int link_id, Canvas cnvs)
    {
        // Link 7 only turns the EULA scroller back to page 0 when one exists. Every other id
        // clears _callChartboost, stores the id for openURL and shows the gate over the given
        // canvas.
        if (link_id == 7)
        {
            if (EULAScrollerController._sharedInstantace != null)
            {
                EULAScrollerController._sharedInstantace.changePage(0);
            }
        }
        else {
            _callChartboost = false;
            _linkId = link_id;
            _canvasForParentalGate = cnvs.gameObject;
            showParentalGate();
        }
    }

    public void openURL()
    {
        // Ids 1 to 6 and 8 open external pages and 9 reopens the settings panel through Menu; any
        // other id, including -1 and 7, does nothing.
        switch (_linkId) {
            case 1:
                Application.OpenURL("http://corporate.example/privacy-statement-summary-shared.aspx");
                break;
            case 2:
                Application.OpenURL("http://corporate.example/privacy-statement-shared.aspx");
                break;
            case 3:
                Application.OpenURL("http://www.apple.com/legal/itunes/us/terms.html");
                break;
            case 4:
                Application.OpenURL("http://www.adr.org/");
                break;
            case 5:
                Application.OpenURL("http://www.jamsadr.com");
                break;
            case 6:
                Application.OpenURL("http://corporate.example/privacy-statement.aspx");
                break;
            case 8:
                Application.OpenURL("http://play.google.com/intl/en_us/about/play-terms.html");
                break;
            case 9:
                Menu._sharedInstance._settings.SetActive(true);
                break;
        }

        // The id is reset in every case, so a second call has no effect until linkClicked runs
        // again.
        _linkId = -1;
    }

    public void updateMatchUpLevel()
    {
        // Level 3 is final, and this call returns without writing anything.
        if(_matchUpLevel == 3)
        {
            return;
        }

        _matchUpLevelCount++;

        // Level 1 needs 3 calls and level 2 needs 5, with the count reset on each promotion; for
        // example, level 1 with count 2 becomes level 2 with count 0. Any other level, including
        // -1, only increments the count.
        if(_matchUpLevel == 1 && _matchUpLevelCount == 3)
        {
            _matchUpLevel = 2;
            _matchUpLevelCount = 0;
        }
        else if(_matchUpLevel == 2 && _matchUpLevelCount == 5)
        {
            _matchUpLevel = 3;
            _matchUpLevelCount = 0;
        }

        // Both the level and the count are saved on every call below level 3.
        gameData data = new gameData();
        data.key = "matchUpLevel";
        data.value = _matchUpLevel.ToString();

        GameData.updateGameData(data);

        data.key = "levelCount";
        data.value = _matchUpLevelCount.ToString();

        GameData.updateGameData(data);
    }
}
