/*
 * Drives the menu screens. It shows and hides the main menu, the options panel, the game GUI and a
 * secondary panel, slides them in Update, and reacts to button names forwarded by InputManager.
 * Start loads SaveManager data, counts and saves the launch, and connects game services, ads and
 * purchases. Public static flags (mainToOptions, optionsToMain, otherToMain, mainToGameplay,
 * gameplayToMain, backFromTheGame, hideAds) let this class and other scripts request a transition,
 * which Update then carries out and clears. disableTouch, read by InputManager, blocks button
 * presses during the launch delay and while a slide runs.
 */
using UnityEngine;
public class GUIManager : MonoBehaviour
{

    public GameObject mainMenu;
    public GameObject optionsMenu;
    public GameObject gameGUI;
    public GameObject otherLORSADEX;
    public GameObject scoreVisible;
    public GameObject splash;
    public GameObject instruct;
    public static bool backFromTheGame;
    public GameObject googlePlus;

    /// <summary>
    /// No script here reads or changes it; like the other statics, it keeps its value across scenes.
    /// </summary>
    public static bool ableToMove = true;

    public static bool questionOpen;


    /// <summary>
    /// Read by InputManager before any button press is accepted. It is set here during transitions
    /// and cleared by the launch timer and the slide code in Update.
    /// </summary>
    public static bool disableTouch = false;

    public SpriteRenderer audioButton;
    public Sprite[] audioButtonTextures;

    public SpriteRenderer musicButton;
    public Sprite[] musicButtonTextures;

    public Transform noAds;
    public Transform noAdsThanks;

    public static bool optionsToMain;
    public static bool mainToOptions;
    public static bool mainToGameplay;
    public static bool gameplayToMain;
    public static bool otherToMain;

    public static bool enteringGameplay;

    public GameObject MainToGameplaySpinner;

    /// <summary>
    /// Distance in local units the menus move per frame; Update rescales it by frame time.
    /// </summary>
    float menuSpeed = 0.4f;
    /// <summary>
    /// Accumulates only while disableTouch is set and is never reset, so it measures the launch
    /// hold just once.
    /// </summary>
    float disableTouchTimer;

    public static bool hideAds;

    /// <summary>
    /// Id of the latest banner from UM_AdManager, kept so HideAds can destroy it.
    /// </summary>
    private int bannerId;



    void Start()
    {
        splash.SetActive(true);
        // Frame rate is capped at 60, which is the rate that menuSpeed's base step of 0.4 assumes.
        Application.targetFrameRate = 60;

        SaveManager.LoadData();

        // The launch count is incremented and saved before it is tested, so the very first launch
        // sees 1.
        SaveManager.timesOpened++;

        SaveManager.SaveData();

        // Blocks button input for the first two seconds; the timer in Update clears it.
        disableTouch = true;

        UM_GameServiceManager.instance.Connect();

        // The first launch goes straight to the main menu. Later launches open the secondary panel
        // first, and closing that panel through its close button slides the main menu in.
        if (SaveManager.timesOpened == 1)
        {
            mainmenuON();
            gameGUIOFF();
            otherLORSADEX.gameObject.SetActive(false);
        }
        else
        {
            otherLORSADEX.gameObject.SetActive(true);
            mainmenuOFF();
            gameGUIOFF();
        }

        UM_AdManager.Init();
        UM_InAppPurchaseManager.Client.Connect();
        // The authentication result is ignored.
        Social.localUser.Authenticate((bool success) => {
            return;
        });

    }

    /// <summary>
    /// name is the GameObject name of the released button, passed on by
    /// InputManager.ButtonReleased. Cases wrapped in !questionOpen do nothing while a question is
    /// open; the other cases always run.
    /// </summary>
    public void ButtonPressed(string name)
    {
        switch (name)
        {
            case "GoButton":
                if (!questionOpen)
                {
                    // Leaving the instructions: the object tagged PlayerMain is destroyed,
                    // Instruct is switched off through its static flags, and the game GUI is
                    // shown.
                    if (Instruct.instructActive)
                    {
                        GameObject player = GameObject.FindGameObjectWithTag("PlayerMain");
                        Destroy(player);

                        Gameplay.firstRunGP = false;
                        Instruct.playerSpawn = true;
                        Instruct.resetTouch = true;
                        Instruct.instructActive = false;
                        instruct.SetActive(false);
                        StartGame();
                    }
                    Gameplay.goButtonActivated = true;
                    // A banner is created each time this path runs without the purchase; ShowAds
                    // removes the one before, as bannerId keeps only the newest id.
                    if (!UM_InAppPurchaseManager.Client.IsProductPurchased("removeads"))
                    {
                        ShowAds();
                    }
                }
                break;
            case "Options":
                if (!questionOpen)
                {
                    // Refreshes the switch sprites and the purchase buttons from saved state
                    // before the options panel slides in.
                    ToggleRefresh();
                    optionsToMain = false;
                    mainToOptions = true;
                    AudioManager.Instance.PlayMenuClick();
                }
                break;
            case "Restore":
                AudioManager.Instance.PlayMenuClick();
                UM_InAppPurchaseManager.Client.RestorePurchases();
                ToggleRefresh();
                break;
            case "Back":
                AudioManager.Instance.PlayMenuClick();
                QuestionsOFF();
                break;
            case "BackOptions":
                AudioManager.Instance.PlayMenuClick();
                ToggleRefresh();
                QuestionsOFF();
                optionsToMain = true;
                mainToOptions = false;
                break;
            case "BackFromGame":
                if (!questionOpen)
                {
                    Gameplay.backToMainCheck = true;
                    BackFromGame();
                    gameplayToMain = true;
                    AudioManager.Instance.PlayMenuClick();
                }
                break;
            case "MainPlayButton":
                if (!questionOpen)
                {
                    AudioManager.Instance.PlayMenuClick();
                    // Players with at least one game played start at once. Otherwise the
                    // instructions panel replaces the main menu, and the game starts later through
                    // GoButton.
                    if (SaveManager.gamesPlayed > 0)
                    {
                        StartGame();
                        mainToGameplay = true;
                        Gameplay.firstRunGP = true;

                        Gameplay.goButtonActivated = true;
                        if (!UM_InAppPurchaseManager.Client.IsProductPurchased("removeads"))
                        {
                            ShowAds();
                        }
                    }
                    else
                    {
                        mainmenuOFF();
                        instruct.SetActive(true);
                        Instruct.instructActive = true;

                    }
                }
                break;
            case "AudioEnabler":
                // Order matters: the state flips first, so the click is heard when sound is
                // switched on and stays silent when it is switched off.
                AudioManager.Instance.ChangeAudioState();
                AudioManager.Instance.PlayMenuClick();
                // AudioToggle swaps whichever sprite is shown; ToggleRefresh realigns the sprites
                // with saved state when the options panel or the main menu opens.
                AudioToggle();
                break;
            case "MusicEnabler":
                AudioManager.Instance.ChangeMusicState();
                AudioManager.Instance.PlayMenuClick();
                MusicToggle();
                break;
            case "LeaderBoards":
                if (!questionOpen)
                {
                    LeaderBoards();
                }
                break;
            case "Achievements":
                if (!questionOpen)
                {
                    Achievements();
                }
                break;
            case "RateThisApp":
                if (!questionOpen)
                {
                    RateThisApp();
                    QuestionsOFF();
                }
                break;
            case "NoAds":
                if (!questionOpen)
                {
                    // A purchase starts only when the product is not already owned.
                    if (!UM_InAppPurchaseManager.Client.IsProductPurchased("removeads"))
                    {
                        UM_InAppPurchaseManager.Client.Purchase("removeads");
                    }
                    ToggleRefresh();
                    QuestionsOFF();
                }
                break;
            case "Twitter":
                Application.OpenURL("http://twitter.com/cysanex");
                break;


            case "TweetScore":
                Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("My best orbt score is " + SaveManager.bestScore + ". A #free game by @cysanex for #Android https://play.google.com/store/apps/details?id=com.LORSADEX.orbt"));

                break;
            case "Website":
                // GifSequence.bannerGame selects which store page opens; values other than 0, 1
                // and 2 open nothing.
                if (GifSequence.bannerGame == 0.0f)
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.LORSADEX.bingbong");
                }
                else if (GifSequence.bannerGame == 1.0f)
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.LORSADEX.highrise");
                }
                else if (GifSequence.bannerGame == 2.0f)
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.LORSADEX.bitblaster");
                }
                break;
            case "Website1":
                Application.OpenURL("http://play.google.com/store/apps/developer?id=Cysanex+Studios");
                break;
            case "MusicBy":
                Application.OpenURL("http://sampleswap.org/artist/samplecomposer");
                break;
            case "closeOtherLORSADEX":
                AudioManager.Instance.PlayMenuClick();
                // Clears GifSequence.visible and saves before starting the main menu's slide-in.
                GifSequence.visible = false;
                SaveManager.SaveData();
                HideOtherLORSADEX();
                break;
            default:
                break;
        }

    }


    void ShowAds()
    {
        // Destroys the previous banner first, so repeated calls leave a single banner.
        HideAds();
        bannerId = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
    }

    void HideAds()
    {
        UM_AdManager.DestroyBanner(bannerId);
    }

    private void HideOtherLORSADEX()
    {
        otherLORSADEX.gameObject.SetActive(false);
        optionsOFF();
        gameGUIOFF();
        otherToMain = true;
    }

    private void StartGame()
    {
        gameGUION();
    }

    /// <summary>
    /// Index 0 of each sprite array is used when the saved flag is 1, and index 1 otherwise.
    /// </summary>
    private void ToggleRefresh()
    {
        if (SaveManager.audioEnabled == 1)
        {
            audioButton.sprite = audioButtonTextures[0];
        }
        else
        {
            audioButton.sprite = audioButtonTextures[1];
        }

        if (SaveManager.musicEnabled == 1)
        {
            musicButton.sprite = musicButtonTextures[0];
        }
        else
        {
            musicButton.sprite = musicButtonTextures[1];
        }

        // Shows either the remove-ads button or its thank-you replacement, never both.
        if (!UM_InAppPurchaseManager.Client.IsProductPurchased("removeads"))
        {
            noAds.gameObject.SetActive(true);
            noAdsThanks.gameObject.SetActive(false);
        }
        else if (UM_InAppPurchaseManager.Client.IsProductPurchased("removeads"))
        {
            noAds.gameObject.SetActive(false);
            noAdsThanks.gameObject.SetActive(true);
        }
    }

    public void RateThisApp()
    {
        Application.OpenURL("market://details?id=com.LORSADEX.orbt");

        // ratedAlready is saved as 1 as soon as the store page opens, whether or not the player
        // goes on to rate.
        SaveManager.ratedAlready = 1;
        SaveManager.SaveData();
    }

    public void AudioToggle()
    {

        if (audioButton.sprite == audioButtonTextures[1])
        {
            audioButton.sprite = audioButtonTextures[0];
        }
        else
        {
            audioButton.sprite = audioButtonTextures[1];
        }
    }

    public void MusicToggle()
    {
        if (musicButton.sprite == musicButtonTextures[1])
        {
            musicButton.sprite = musicButtonTextures[0];
        }
        else
        {
            musicButton.sprite = musicButtonTextures[1];
        }
    }

    public void LeaderBoards()
    {
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    public void Achievements()
    {
        UM_GameServiceManager.instance.ShowAchievementsUI();
    }

    public void mainmenuON()
    {
        mainMenu.gameObject.SetActive(true);
        ToggleRefresh();
    }

    public void mainmenuOFF()
    {
        mainMenu.gameObject.SetActive(false);
    }

    public void optionsON()
    {
        optionsMenu.gameObject.SetActive(true);

    }

    public void optionsOFF()
    {
        optionsMenu.gameObject.SetActive(false);
    }

    public void gameGUION()
    {
        gameGUI.gameObject.SetActive(true);
    }

    public void gameGUIOFF()
    {
        gameGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Static and empty; the return to the main menu happens through gameplayToMain and
    /// backFromTheGame in Update.
    /// </summary>
    public static void BackFromGame()
    {

    }

    public void QuestionsOFF()
    {
        // Closes an open overlay. It restores the main menu, and if the googlePlus object was
        // showing, hides it and slides the main menu in through otherToMain; input is then
        // unblocked.
        mainmenuON();
        if (googlePlus.gameObject.activeSelf)
        {
            googlePlus.gameObject.SetActive(false);
            otherToMain = true;
        }
        disableTouch = false;
        questionOpen = false;
    }

    void Update()
    {

        // hideAds is a static request that other scripts can set; it is served once and then
        // cleared.
        if (hideAds)
        {
            HideAds();
            hideAds = false;
        }

        // disableTouchTimer is never reset, so this two-second hold applies once, at launch. After
        // that, the else branch clears disableTouch at the start of every frame, and the slide
        // blocks below set it again on each frame they run.
        if (disableTouchTimer < 2.0f && disableTouch)
        {
            disableTouch = true;
            disableTouchTimer += Time.deltaTime;
        }
        else if (disableTouch && (disableTouchTimer >= 2.0f))
        {
            disableTouch = false;
        }

        // Back input is Escape, the B input button or the b key, and each screen reacts only while
        // disableTouch is clear.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("B") || Input.GetKeyDown("b"))
        {

            if (mainMenu.gameObject.activeSelf && !disableTouch)
            {
                // Pressing back on the main menu quits the application.
                Application.Quit();
            }

            if (optionsMenu.gameObject.activeSelf && !disableTouch)
            {
                optionsToMain = true;
            }

            // From the game GUI, back works only while Gameplay.gameOn is false.
            if (gameGUI.gameObject.activeSelf && !disableTouch && (!Gameplay.gameOn))
            {
                Gameplay.backToMainCheck = true;
                gameplayToMain = true;
            }
        }
        // Other scripts set backFromTheGame to reset the layout to the main menu and remove the
        // banner.
        if (backFromTheGame == true)
        {
            HideAds();
            mainmenuON();
            optionsOFF();
            gameGUIOFF();
            backFromTheGame = false;
        }
        if (disableTouch == true)
        {
            // Scales 0.4 per frame at 60 fps by the frame time. At 30 fps deltaTime is about
            // 0.033, which gives about 0.8 per frame, so a slide takes the same time. The value is
            // recomputed only on frames where disableTouch is still set at this point.
            menuSpeed = 0.4f * Time.deltaTime * 60;
        }
        if (mainToOptions)
        {
            optionsON();
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y - menuSpeed, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y - menuSpeed, 0);
            // Starting where optionsToMain leaves them (options at 10, main at 0), the panels move
            // 0.4 per frame. After 25 frames options reach about 0 and pass the 0.06 test, and
            // both panels are then snapped to exact rest positions.
            if (optionsMenu.transform.localPosition.y < 0.06f)
            {
                mainmenuOFF();
                mainMenu.transform.localPosition = new Vector3(0, -10, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 0, 0);
                disableTouch = false;
                mainToOptions = false;
            }

        }
        if (optionsToMain)
        {
            mainmenuON();
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y + menuSpeed, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y + menuSpeed, 0);
            // The reverse slide: from options at 0 and main at -10, 25 steps of 0.4 bring options
            // near 10, and the 9.94 threshold absorbs float drift before the snap.
            if (optionsMenu.transform.localPosition.y > 9.94f)
            {
                optionsOFF();
                mainMenu.transform.localPosition = new Vector3(0, 0, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 10, 0);
                disableTouch = false;
                optionsToMain = false;
            }

        }
        if (otherToMain)
        {
            disableTouch = true;
            mainmenuON();
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y + menuSpeed, 0);
            // Only the main menu moves here; starting from -10, it comes to rest at 0 after about
            // 25 frames.
            if (mainMenu.transform.localPosition.y >= -0.06f)
            {
                mainMenu.transform.localPosition = new Vector3(0, 0, 0);
                disableTouch = false;
                otherToMain = false;
            }

        }
        if (mainToGameplay)
        {
            // The spinner prefab is spawned at (0, 0.8, 0). disableTouch is set and cleared in the
            // same frame, so no input is blocked.
            Instantiate(MainToGameplaySpinner, new Vector3(0, 0.8f, 0), Quaternion.identity);
            disableTouch = true;
            mainmenuOFF();
            disableTouch = false;
            mainToGameplay = false;
        }
        if (gameplayToMain)
        {
            // Like mainToGameplay, this finishes in one frame, with no slide.
            disableTouch = true;
            mainmenuON();
            disableTouch = false;
            gameplayToMain = false;
        }
    }
}
