/*
 * Plays the intro on the landing screen once storage permission is settled, then moves on to the
 * next scene. loadLandingScreen either starts the intro clip and music right away or, when
 * external storage write permission is missing, shows an Android dialog first. A "yes" answer
 * requests the permission, while "no" or a denial falls through to the same start steps. When the
 * clip reaches its trigger, moveiOver swaps the clip for the menu background objects and loads
 * scene 1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Threading;

public class StartGame : MonoBehaviour
{
	private Thread _videoThread;

	[SerializeField]
	private Animator _animator;

	public GAF.Core.GAFBakedMovieClip _movieClip;
	public GAF.Core.GAFBakedMovieClip _flowers;

    private bool _playVideo = true;
	private bool _moviePlayed = false;

	public GameObject _mainBg;
	public GameObject _clouds;
	public GameObject _mixieTitle;
    public GameObject _calvirelLogo;

    public AudioSource _mixieMusic;

    // Use this for initialization
    void Start()
	{
        Debug.Log("in start game");
        ChartboostSDK.Chartboost.setShouldPauseClickForConfirmation(true);
        ChartboostSDK.Chartboost.setAutoCacheAds(true);
        Upsight.init();
    }
    public void loadLandingScreen() {
        // Uses the saved "volume" preference, falling back to full volume 1.0 when none has been
        // stored.
        _mixieMusic.volume = PlayerPrefs.GetFloat("volume", 1.0f);
        if (!PermissionsManager.IsPermissionGranted(AN_ManifestPermission.WRITE_EXTERNAL_STORAGE))
        {
            AndroidDialog dialog = AndroidDialog.Create("Permissions Required", "Access to your camera is needed for the My Mini MixieQ's selfie feature. Don’t worry, you can adjust your device settings at any time! Have fun!");
            dialog.ActionComplete += onDialogClose;
        }
        else
        {
            _calvirelLogo.SetActive(false);
            _moviePlayed = true;
            // Registers moveiOver as the clip's callback at the trigger point 120, so the scene
            // change waits for the clip instead of happening at once.
            _movieClip.addTrigger(moveiOver, 120);
            _movieClip.play();

            _mixieMusic.Play();
        }
    }

	public void moveiOver(GAFInternal.Core.GAFBaseClip clip)
	{
        Debug.Log("custom callback fired!!!!!!!!");
        _movieClip.gameObject.SetActive(false);
		_mainBg.SetActive(true);
		_mixieTitle.SetActive(true);
		_clouds.SetActive(true);
        _flowers.gameObject.SetActive(true);
        _flowers.play();

        // Loads build index 1 straight after the menu objects are turned on, so they show only
        // until the new scene replaces this one.
        SceneManager.LoadScene(1);
	}

	// Update is called once per frame
	public void Update()
	{

	}

    private void onDialogClose(AndroidDialogResult result)
    {
        // Results other than YES and NO fall through the switch, so nothing starts for them.
        switch (result)
        {
            case AndroidDialogResult.YES:
                Debug.Log("Yes button pressed");
                PermissionsManager.ActionPermissionsRequestCompleted += HandleActionPermissionsRequestCompleted;

                PermissionsManager.Instance.RequestPermissions(new AN_ManifestPermission[] { AN_ManifestPermission.WRITE_EXTERNAL_STORAGE });
                break;
            case AndroidDialogResult.NO:
                Debug.Log("No button pressed");
                _calvirelLogo.SetActive(false);
                _moviePlayed = true;
                _movieClip.addTrigger(moveiOver, 120);
                _movieClip.play();

                _mixieMusic.Play();
                break;
        }
    }
    private void HandleActionPermissionsRequestCompleted(AN_GrantPermissionsResult res)
    {
        Debug.Log("HandleActionPermissionsRequestCompleted");
        // Unsubscribes at once so later permission requests don't run this handler again.
        PermissionsManager.ActionPermissionsRequestCompleted -= HandleActionPermissionsRequestCompleted;
        // Only a granted or denied state for the storage permission starts the intro; other
        // entries are only logged.
        foreach (KeyValuePair<AN_ManifestPermission, AN_PermissionState> entry in res.RequestedPermissionsState)
        {
            Debug.Log(entry.Key.GetFullName() + " / " + entry.Value.ToString());
            if (entry.Key == AN_ManifestPermission.WRITE_EXTERNAL_STORAGE && entry.Value == AN_PermissionState.PERMISSION_GRANTED)
            {
                _calvirelLogo.SetActive(false);
                _moviePlayed = true;
                _movieClip.addTrigger(moveiOver, 120);
                _movieClip.play();

                _mixieMusic.Play();

                break;
            }else if (entry.Key == AN_ManifestPermission.WRITE_EXTERNAL_STORAGE && entry.Value == AN_PermissionState.PERMISSION_DENIED)
            {
                // A denial reuses the "no" path, so the intro still plays without the permission.
                onDialogClose(AndroidDialogResult.NO);
                break;
            }
        }
    }

    private void OnMessageClose(AndroidDialogResult result)
    {
        Debug.Log("OnMessageClose: " + result.ToString());
        _calvirelLogo.SetActive(false);
        _moviePlayed = true;
        _movieClip.addTrigger(moveiOver, 120);
        _movieClip.play();

        _mixieMusic.Play();
    }

    public void changeScene()
	{
        // Goes to scene 1 directly, skipping the intro clip and music.
        SceneManager.LoadScene(1);
	}
}
