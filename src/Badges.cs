/*
 * Fills a badge screen from the Main singleton's state and handles its buttons. Awake sets the
 * level and badge count texts, lights up to three stars, hides the lock overlays of earned badges,
 * picks the main badge sprite and copies the global volume to the button sound. Buttons 2 and 3
 * and the Escape key store a tag in _tag and call changeScene 0.2 seconds later, which reads that
 * tag to either close this panel or load the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Badges : MonoBehaviour
{


    [SerializeField]
    private GameObject _bg2;

    [SerializeField]
    private Text[] _textArray;

    [SerializeField]
    private Text _versionLabel;

    [SerializeField]
    private GameObject[] _activeStars;

    [SerializeField]
    private GameObject[] _lockedBadges;

    [SerializeField]
    private GameObject _backbtn;

    [SerializeField]
    protected Image _mainBadgeImage;

    [SerializeField]
    private AudioSource _buttonSound;

    /// <summary>
    /// -1 means no delayed scene change is pending; changeScene does nothing for it.
    /// </summary>
    private int _tag			= -1;

    //*****************************************************************
    private void Awake()
    {

        // debug
        if(Main._debug)
        {
            _versionLabel.gameObject.SetActive(true);
            _versionLabel.text  = Main._versionNo;
        }


        // set texts
        if(Main.getInstnace().getCurrentScene() == Scene.PopAndSwap)
            _bg2.SetActive(true);

        if(Main.getInstnace().getCurrentScene() != Scene.MainMenu)
            _backbtn.SetActive(true);        

       
        _textArray[0].text  = Main.getInstnace().getText("badge_level");
        _textArray[1].text  = Main.getInstnace().getBadges().ToString();
        _textArray[2].text  = _textArray[1].text;

        // show stars
        if(Main.getInstnace().getStars() != 0)
        {

            // Only the remainder shows as stars, e.g. 5 stars lights two and 6 lights none, while
            // 27 or more lights all three.
            int divided = Main.getInstnace().getStars() % 3;

            if(Main.getInstnace().getStars() >= 27)
                divided = 3;

            for(int i = 0 ; i < divided; i++)
            {
                _activeStars[i].SetActive(true);
            }
        }

        // show locked/unlocked
        if(Main.getInstnace().getBadges() > 1)
        {
            // Holding n badges hides the first n-1 lock overlays, e.g. 4 badges hides indices 0 to
            // 2.
            for(int i = 0 ; i < Main.getInstnace().getBadges() - 1; i++)
            {
                _lockedBadges[i].SetActive(false);
            }

            // The sprite is read from the parent Image of a lock overlay, so indices 3 and 7 must
            // exist and have an Image on their parent.
            if(Main.getInstnace().getBadges() >= 4 && Main.getInstnace().getBadges() < 7)
                _mainBadgeImage.sprite  = _lockedBadges[3].transform.parent.GetComponent<Image>().sprite;
            else if(Main.getInstnace().getBadges() >= 7)
                _mainBadgeImage.sprite  = _lockedBadges[7].transform.parent.GetComponent<Image>().sprite;

        }

        // fix sound
        _buttonSound.volume        = Main.getInstnace().getVolume();


    }

    // button Events
 
    public void onButtonPressed(int tag)
    {
        switch(tag)
        {
            case 1:

                _bg2.SetActive(true);

                break;
            case 2:

                _buttonSound.Play();
                _tag = 2;
                // Invoke finds the method by its string name, so renaming changeScene silently
                // stops this call.
                Invoke("changeScene",0.2f);

                break;
            case 3:

                _buttonSound.Play();
                _tag = 3;
                Invoke("changeScene",0.2f);

                break;

        }
    }

    void changeScene()
    {
        if(_tag == 2)
        {
            //main menu

            if(Main.getInstnace().getCurrentScene() == Scene.MainMenu)
            {
                // Detaching takes the panel out of its parent at once, since Destroy only removes
                // it at the end of the frame.
                transform.SetParent(null);
                Destroy(gameObject);
            }
            else
            {
                Main.getInstnace().loadScene(Scene.MainMenu);
            }

        }
        else if(_tag == 3)
        {
            //goback
            transform.SetParent(null);
            Destroy(gameObject);
        }
    }

    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape behaves like the back button and closes the panel.
            onButtonPressed(3);
        }
    }
}
