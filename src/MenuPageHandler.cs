/*
 * Runs the main menu as a small state machine. Every UI button sends its name to OnButtonClick,
 * which acts only when the shared GlobalVariables.mMenuState is a page it handles: Menu, Settings,
 * Store, ExitPopUp or updatepop. Each page change first sets that global to LevelSelection, which
 * no case handles, so clicks are ignored during the change. While input is blocked, ButtonAnims
 * play the old page out, an Invoke swaps canvases and camera after 0.25 s, and ChangeState copies
 * the staged _state into the global 0.5 s later. Purchases, ads, sign-in, leaderboards and exit go
 * through ExternalInterfaceHandler, and results come back to CallBackFromInterfaceHandler to
 * relabel shop buttons, hide the no-ads button or unlock coin packs.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class MenuPageHandler : MonoBehaviour
{
    
    public bool IsDeleteAll = false;
    bool isCreditsVisible;
    /// <summary>
    /// Static, so it outlives this component; Awake clears it each time a menu handler wakes.
    /// </summary>
    public static bool IntrainUnlockShare = false;
    
    /// <summary>
    /// Only this Image's enabled flag is changed here. It is switched off once PlayerPrefs records
    /// the no-ads purchase, or when a RemoveAds or restore callback reports Success. Nothing in
    /// this class turns it back on.
    /// </summary>
    public Image _NoAdsBtn;
    /// <summary>
    /// _SettingsBG and _PromoButton are faded as a pair and enabled or disabled as a pair by
    /// ResetBasedOnCreditsVisibility; only _PromoButton gets the looping scale from MakeScale.
    /// </summary>
    [SerializeField]
   Image _SettingsBG,_PromoButton;

    /// <summary>
    /// Camera 0 is used for the menu and camera 1 for Settings and Store; FadeToLoading runs before
    /// Play leaves the scene.
    /// </summary>
    public MenuPageCamera _cameraScr;

    /// <summary>
    /// The menu state that a running transition has staged; ChangeState copies it into
    /// GlobalVariables.mMenuState, which is what OnButtonClick reads. Its initial value,
    /// LevelSelection, is the busy value, so a ChangeState call before any transition has staged a
    /// page would keep input blocked.
    /// </summary>
    eMENU_STATE _state = eMENU_STATE.LevelSelection;

    /// <summary>
    /// CallAllAnims plays a page in and ReverseAll plays it out; _UpdatePage is also hidden
    /// outright with SetActive.
    /// </summary>
    public ButtonAnims _MenuPage, _SettingsPage, _StorePage, _ExitPopUp, _UpdatePage;

    /// <summary>
    /// Assigned in both Awake and Start, so if more than one handler is alive, the last one to run
    /// wins.
    /// </summary>
    public static MenuPageHandler Instance=null;
    /// <summary>
    /// Runs before any Start, so Instance is already set when other components start.
    /// </summary>
    void Awake()
    {
        Instance = this;
        IntrainUnlockShare = false;
    }
    void OnEnable()
    { 
    }
    void OnDisable()
    { 
    }

    void snapshotListUserRequestedNewSnapshotEvent()
    { 
    }
    /// <summary>
    /// Leaves the store canvas off and shows the menu canvas, but input stays blocked until
    /// setToMenuPage moves the state on.
    /// </summary>
    void Start()
    {
        // The store canvas stays hidden until CallStoreAfterDelay enables it.
        DisableGameobject(_StorePage.gameObject.GetComponent<Canvas>());
        CheckForRemoveAdsButtonVisibility();
        isCreditsVisible = false;
        // The current iNextLevelToUnlock is passed as the default, so a missing
        // TotalLevelsToUnlock key leaves that value unchanged.
        GlobalVariables.iNextLevelToUnlock = PlayerPrefs.GetInt("TotalLevelsToUnlock", GlobalVariables.iNextLevelToUnlock);
        Instance = this;
        // OnButtonClick has no case for InititalAniamtion, so every button is ignored until
        // setToMenuPage and ChangeState set Menu.
        GlobalVariables.mMenuState = eMENU_STATE.InititalAniamtion;

        GlobalVariables.mCurrentScene = eCURRENT_SCENE.Menu;

        // Requests a pop-up ad tagged with the Menu ad context; no callback is passed, so no
        // result comes back here.
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
        EnableGameobject(_MenuPage.gameObject.GetComponent<Canvas>());
        onSoundButtonCheck();

    }


    /// <summary>
    /// HasKey makes the first-launch flag get written only once; later calls leave it at 1, while
    /// the log line runs on every call.
    /// </summary>
    void runActions()
    {
        if (!PlayerPrefs.HasKey("PlayingForFirstTime"))
        {
            PlayerPrefs.SetInt("PlayingForFirstTime", 1);
        }
            Debug.Log("Menu Ad");
    }

    /// <summary>
    /// Toggling Canvas.enabled hides or shows a page without deactivating its GameObject, so the
    /// page's components stay active while hidden.
    /// </summary>
    private void EnableGameobject(Canvas _currentCanvas)
    {
        _currentCanvas.enabled = true;
    }

    private void DisableGameobject(Canvas _currentCanvas)
    {
        _currentCanvas.enabled = false;
    }
    /// <summary>
    /// contentViewer is tweened between two local x positions by NextStore and PrevStore, and
    /// prev_btn and Next_btn are shown one at a time to match.
    /// </summary>
    public GameObject contentViewer;
    public GameObject prev_btn;
    public GameObject Next_btn;
    /// <summary>
    /// The outer switch is on GlobalVariables.mMenuState, so one name can mean different things per
    /// page. UnityBackButton opens the exit pop-up from Menu but closes Settings, Store or the
    /// pop-up. Any name arriving during LevelSelection or InititalAniamtion matches no case and
    /// does nothing, and names matching no branch are also ignored.
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        switch (GlobalVariables.mMenuState)
        {
            case eMENU_STATE.Menu:
                {
                    // Play blocks input, shows an ad, marks the scene as GamePlay and starts the
                    // camera fade; OnPlayClick loads 0.5 s later, which gives the fade that long
                    // to run.
                    if (_btnName == "Play")
                    {
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        GameConfigs.mee.ShowAd();
                        SoundController.Instance.OnButtonClick();
                        GlobalVariables.mCurrentScene = eCURRENT_SCENE.GamePlay;
                        _cameraScr.FadeToLoading();
                        Invoke("OnPlayClick", 0.5f);
                    }
                    else if (_btnName == "Settings")
                    {
                        GameConfigs.mee.ShowAd();
                        SoundController.Instance.OnButtonClick();
                        // Credits are forced hidden and the images are re-enabled before the page
                        // opens. Timing: OnSettingsClick runs at 0.25 s, CallSettingsAfterDelay at
                        // 0.5 s and ChangeState at 1.0 s, so Settings accepts clicks one second
                        // after the press.
                        isCreditsVisible = false;
                        ResetBasedOnCreditsVisibility();
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        Invoke("OnSettingsClick", 0.25f);
                        // These fades carry their own 0.3 s delay and run beside the page swap
                        // scheduled above.
                        EffectsOnSettingsClick();
                    }
                    else if (_btnName == "Store")
                    {
                        GameConfigs.mee.ShowAd();
                        SoundController.Instance.OnButtonClick();
                        OnStoreClick();
                    }
                    else if (_btnName == "MoreGames")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "RemoveAds")
                    {
                        SoundController.Instance.OnButtonClick();
                        // The result of the purchase returns through CallBackFromInterfaceHandler.
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                        OnRemoveAdsClick();
                    }
                    else if (_btnName == "SignIn")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                        OnSignInClick();
                    }
                    else if (_btnName == "Leaderboard")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnLeaderBoardClick();
                    }
                    else if (_btnName == "Achievement")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnAchievementsClick();
                    }
                    else if (_btnName == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnShowExitPopUp();
                    }
                    else if (_btnName == "NoAds")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);

                    }
                    else if (_btnName == "restore")
                    {

                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.restore, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "share_btn")
                    {
                        SoundController.Instance.OnButtonClick();
                    }
                    else if (_btnName == "savegame")
                    {
                        Debug.Log("savegame ...");

                        SoundController.Instance.OnButtonClick();
                        OnSaveGameClick();
                    }
                    break;
                }
            // Both update buttons hide the pop-up with SetActive and stage Menu for ChangeState
            // 0.5 s later; update_btn also opens the store page in the browser first.
            case eMENU_STATE.updatepop:
                {
                    if (_btnName == "update_btn")
                    {
                        SoundController.Instance.OnButtonClick();
                        _state = eMENU_STATE.Menu;
                        Invoke("ChangeState", 0.5f);
                        Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivito.trainpuzzle.free");
                        _UpdatePage.gameObject.SetActive(false);
                    }
                    if (_btnName == "update_close")
                    {
                        _state = eMENU_STATE.Menu;
                   
                        Invoke("ChangeState", 0.5f);
                        SoundController.Instance.OnButtonClick();
                        _UpdatePage.gameObject.SetActive(false);
                    }
                    break;
                }
            case eMENU_STATE.Settings:
                {
                    // Menu and the back key both close Settings: OnCloseSettings runs at 0.25 s,
                    // CallMenuAfterDelay at 0.5 s and the Menu state goes live at 1.0 s.
                    if (_btnName == "Menu" || _btnName == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        isCreditsVisible = false;
                        ResetBasedOnCreditsVisibility();
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        Invoke("OnCloseSettings", 0.25f);
                    }
                    else if (_btnName == "Credits")
                    {
                        SoundController.Instance.OnButtonClick();
                        // The busy window lasts only 0.25 s, because OnCreditsShow sets the state
                        // back to Settings as soon as it runs.
                        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                        Invoke("OnCreditsButtonClick", 0.25f);
                    }
                    else if (_btnName == "Promo")
                    {
                        // OnPromoCodeClick only logs; the promo flow itself runs in the external
                        // handler, which reports back through the callback.
                        SoundController.Instance.OnButtonClick();
                        OnPromoCodeClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode, string.Empty,CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "MoreGames")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "Sounds")
                    {
                        SoundController.Instance.OnButtonClick();
                        // ChangeSoundState runs before onSoundButtonCheck, so the sprite is chosen
                        // after the toggle.
                        SoundController.Instance.ChangeSoundState();
                        onSoundButtonCheck();
                    }
                    break;
                }
            case eMENU_STATE.Store:
                {
                    if (_btnName == "Close" || _btnName == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        OnStoreCloseClick();
                    }
                    else if (_btnName == "NextStore")
                    {
                        SoundController.Instance.OnButtonClick();
                        // NextStore and PrevStore tween contentViewer to local x -732 or 254 and
                        // swap the active arrow, so exactly one arrow shows after either click.
                        iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", -732, "islocal", true));
                        prev_btn.SetActive(true);
                        Next_btn.SetActive(false);
                    }
                    else if (_btnName == "PrevStore")
                    {
                        SoundController.Instance.OnButtonClick();
                        iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", 254, "islocal", true));
                        Next_btn.SetActive(true);
                        prev_btn.SetActive(false);
                    }

                    else if (_btnName == "Buy1")
                    {
                        SoundController.Instance.OnButtonClick();
                        // Buy1 to Buy6 send MiniPack, BoosterPack, SuperPack, ProPack, MegaPack
                        // and UltraPack. The callback passes a Success for any value from MiniPack
                        // through UltraPack on to UnLockFeature.UnlockCoinsData.
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MiniPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }

                    else if (_btnName == "Buy2")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.BoosterPack, string.Empty,CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }

                    else if (_btnName == "Buy3")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SuperPack, string.Empty,CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }

                    else if (_btnName == "Buy4")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ProPack, string.Empty,CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }

                    else if (_btnName == "Buy5")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MegaPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }

                    else if (_btnName == "Buy6")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UltraPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                        
                    }
                    else if (_btnName == "NoAds")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "UnlockAllLevels")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "UnlockAllTrains")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "restore")
                    {

                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.restore, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    else if (_btnName == "UnlockAllLevelsAndTrains")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    }
                    break;
                }
            case eMENU_STATE.ExitPopUp:
                {
                    // PlayOn or the back key closes the pop-up and replays the menu; Exit hands
                    // quitting to the external handler and plays no click sound.
                    if (_btnName == "PlayOn" || _btnName == "UnityBackButton")
                    {
                        SoundController.Instance.OnButtonClick();
                        ExitCloseClick();
                    }
                    else if (_btnName == "Exit")
                    {
                        Debug.Log("exit");
                        OnExitClick();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Receives results from calls that passed it as callback, with _status compared to the literal
    /// "Success". RemoveAds and restore successes relabel tagged shop buttons with localised text
    /// and hide _NoAdsBtn. Pack successes unlock coins, and other cases only log or do nothing.
    /// FindWithTag returns only active objects, so the null checks skip shop labels that are not
    /// currently active.
    /// </summary>
    public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state,string _status)
    {
        if (_state == eBUTTON_CALL_STATE.RemoveAds)
        {
            if (_status == "Success")
            {

                if (GameObject.FindWithTag("AdsText"))
                {
                        GameObject.FindWithTag("AdsText").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                        GameObject.FindWithTag("GPGSSignIn").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                        if (GameObject.FindWithTag("UnlockAllLevels") != null)
                        {
                            GameObject.FindWithTag("UnlockAllLevels").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllLevels);
                            GameObject.FindWithTag("UnlockAllTrains").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllTrains);
                            // The combined label is the trains text, then " + ", then the levels
                            // text, so it follows the current localisation.
                            GameObject.FindWithTag("UnlockAllTrainsAndLevels").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllTrains) + " + " + GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllLevels);

                        }
                }
                // Only Menu and LevelSelection hide the button here, and LevelSelection also
                // refreshes the level list. Because LevelSelection is also the busy value used
                // during transitions, a result arriving mid-transition takes this branch.
                if (GlobalVariables.mMenuState == eMENU_STATE.LevelSelection)
                {
                    _NoAdsBtn.enabled = false;
                    Take2LevelList.instance.ResetButtonBasedonUnlocked();
                }
                else if (GlobalVariables.mMenuState == eMENU_STATE.Menu)
                {
                    _NoAdsBtn.enabled = false;
                }
            }
            else
            {
                Debug.Log("Mss" + _status);
            }
        }
        else if (_state == eBUTTON_CALL_STATE.restore)
        {
            if (_status == "Success")
            {
                if (GameObject.FindWithTag("AdsText") != null)
                {
                    GameObject.FindWithTag("AdsText").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                    GameObject.FindWithTag("GPGSSignIn").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                    if (GameObject.FindWithTag("UnlockAllLevels") != null)
                    {
                        GameObject.FindWithTag("UnlockAllLevels").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllLevels);
                        GameObject.FindWithTag("UnlockAllTrains").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllTrains);
                        GameObject.FindWithTag("UnlockAllTrainsAndLevels").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllTrains) + " + " + GetLocalizedString(GlobalVariables.LocalisationIDUnlockAllLevels);

                    }
                    GameObject.FindWithTag("AdsText").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                    GameObject.FindWithTag("GPGSSignIn").GetComponent<ButtonVisibilityForShopAndChangeText>()._text.text = GetLocalizedString(GlobalVariables.LocalisationIDRestore);
                    _NoAdsBtn.enabled = false;

                }
                if (GlobalVariables.mMenuState == eMENU_STATE.LevelSelection)
                {
                    _NoAdsBtn.enabled = false;
                    Take2LevelList.instance.ResetButtonBasedonUnlocked();
                }
                else if (GlobalVariables.mMenuState == eMENU_STATE.Menu)
                {
                    _NoAdsBtn.enabled = false;
                }
            }
            else
            {
                Debug.Log("Msf" + _status);
            }
        }
        else if (_status == "Success" && _state >= eBUTTON_CALL_STATE.MiniPack && _state <= eBUTTON_CALL_STATE.UltraPack)
        {
            UnLockFeature.UnlockCoinsData(_state);
        }


    }

    /// <summary>
    /// The target scene name is stored in GlobalVariables before LoadingScene is loaded, so it is
    /// set before the new scene's objects start.
    /// </summary>
    private void OnPlayClick()
    {
        GlobalVariables.sSceneToBeLoaded = "TrainSelection";
        Application.LoadLevel("LoadingScene");
    }
    void OnSettingsClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _MenuPage.ReverseAll();
        Invoke("CallSettingsAfterDelay", 0.25f);
    }
    void OnSoundClick()
    {
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so the button stays enabled until NoAdsBuy is saved as
    /// 1.
    /// </summary>
    void CheckForRemoveAdsButtonVisibility()
    {
        // AndroidInApps saves NoAdsBuy = 1 once the no-ads purchase is known.
        if (PlayerPrefs.GetInt("NoAdsBuy") == 1)
        {
            _NoAdsBtn.enabled = false;
        }
        else
        { 
        }
    }
    /// <summary>
    /// Second half of opening Settings: enables the settings canvas, disables the menu's, moves to
    /// camera 1 and plays the page in. It stages Settings for ChangeState, so input waits 0.5 s for
    /// the animation.
    /// </summary>
    void CallSettingsAfterDelay()
    {
        EnableGameobject(_SettingsPage.gameObject.GetComponent<Canvas>());
        DisableGameobject(_MenuPage.gameObject.GetComponent<Canvas>());
        _state = eMENU_STATE.Settings;
        _cameraScr.ChangeCamera(1);
        _SettingsPage.CallAllAnims();
        Invoke("ChangeState", 0.5f);
    }

    /// <summary>
    /// The only place where a staged _state goes live. Several Invoke chains schedule it, and it
    /// copies whatever _state holds when it runs, so with overlapping chains the last staged value
    /// wins.
    /// </summary>
    void ChangeState()
    {
        GlobalVariables.mMenuState = _state;
    }

    /// <summary>
    /// Re-asserts the busy state, fades the images out and plays Settings out before the menu
    /// returns 0.25 s later.
    /// </summary>
    void OnCloseSettings()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        OnCloseSettingsEffect();
        _SettingsPage.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);     
    }
    /// <summary>
    /// Shared return path for Settings, Store and the exit pop-up. It disables both the settings
    /// and store canvases whichever page was open, then stages Menu for 0.5 s later.
    /// </summary>
    void CallMenuAfterDelay()
    {
        EnableGameobject(_MenuPage.gameObject.GetComponent<Canvas>());
        DisableGameobject(_SettingsPage.gameObject.GetComponent<Canvas>());
        DisableGameobject(_StorePage.gameObject.GetComponent<Canvas>());
        _state = eMENU_STATE.Menu;
        _cameraScr.ChangeCamera(0);
        _MenuPage.CallAllAnims();

        Invoke("ChangeState", 0.5f); 
    }
    /// <summary>
    /// Store opens 0.25 s after the press and takes input at 0.75 s.
    /// </summary>
    void OnStoreClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _MenuPage.ReverseAll();
        Invoke("CallStoreAfterDelay", 0.25f);
    }
    private void CallStoreAfterDelay()
    {
        EnableGameobject(_StorePage.gameObject.GetComponent<Canvas>());
        DisableGameobject(_MenuPage.gameObject.GetComponent<Canvas>());
        _state = eMENU_STATE.Store;
        _cameraScr.ChangeCamera(1);
        _StorePage.CallAllAnims();
        Invoke("ChangeState", 0.5f);
        // If Next is showing, Prev is hidden so the store opens with one arrow; when Next is
        // inactive, both arrows keep their earlier states.
        if (Next_btn.activeInHierarchy)
        {
            prev_btn.SetActive(false);
        }
    }
    private void OnStoreCloseClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _StorePage.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);
    }

    private void OnLeaderBoardClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }

    private void OnSignInClick()
    {
    }
    public void ChangeSignInButtonBasedOnAuthentication()
    {
    }
    private void OnAchievementsClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    private void OnSaveGameClick()
    {
        Debug.Log("Click savegame");
        GSConfig.ShowSavedGames();
    }
    private void OnRemoveAdsClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    /// <summary>
    /// _SoundSpr needs at least two sprites: index 1 is used when the stored sound value is 1,
    /// index 0 otherwise. changeTexturese reads _GPGSSpr[0].
    /// </summary>
    public Image _SoundBtn;
    public Sprite[] _SoundSpr;
    public Image _GPGSSignInBtn;
    public Sprite[] _GPGSSpr;
    /// <summary>
    /// Plays the menu out and shows the pop-up without switching any canvas, so the menu canvas
    /// stays enabled beneath it; the pop-up takes input 0.75 s after the press.
    /// </summary>
    private void OnShowExitPopUp()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _MenuPage.ReverseAll();
        Invoke("ShowExitPopUpAfterDelay", 0.25f);
    }
    private void ShowExitPopUpAfterDelay()
    {
        _state = eMENU_STATE.ExitPopUp;
        Invoke("ChangeState", 0.5f);
        _ExitPopUp.CallAllAnims();
    }

    /// <summary>
    /// Plays the pop-up out and returns through the shared CallMenuAfterDelay path.
    /// </summary>
    private void ExitCloseClick()
    {
        Debug.Log("aaeclick");
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _ExitPopUp.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);
    }
    /// <summary>
    /// No callback is passed, so nothing returns here after the exit request.
    /// </summary>
    private void OnExitClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    /// <summary>
    /// Toggles the credits flag, starts the fades at once and sets the images' enabled flags 0.5 s
    /// later. Showing credits: the images fade to alpha 0 over 0.5 s, then are disabled at 0.5 s.
    /// Hiding credits: they are re-enabled at 0.5 s while the 0.2 s-delayed fade back to 0.5 alpha
    /// runs until 0.7 s.
    /// </summary>
    private void OnCreditsButtonClick()
    {
        isCreditsVisible = !isCreditsVisible;
        Invoke("ResetBasedOnCreditsVisibility", 0.5f);
        OnCreditsShow();
    }
    void EffectsOnSettingsClick()
    {

        iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.50f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));

        iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.50f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
        Invoke("MakeScale", 1f);
    }

    /// <summary>
    /// Runs 1 s after the Settings press; pingPong looping keeps the promo button scaling toward
    /// 0.8 and back, with no stop set here.
    /// </summary>
    void MakeScale()
    {
        iTween.ScaleTo(_PromoButton.gameObject, iTween.Hash("x", 0.80f, "y", 0.8, "time", 0.5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
  
    }

    /// <summary>
    /// Fading out starts at once, while fading back in waits 0.2 s.
    /// </summary>
    void OnCreditsShow()
    {
        GlobalVariables.mMenuState = eMENU_STATE.Settings;

        if (isCreditsVisible)
        {
            iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.50f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.50f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
        }
    }

    /// <summary>
    /// Fades both images to alpha 0 at once, while the settings page plays out.
    /// </summary>
    void OnCloseSettingsEffect()
    {
        iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
    }
    /// <summary>
    /// Keeps both images' enabled flags matching isCreditsVisible: off while credits show, on
    /// otherwise.
    /// </summary>
    private void ResetBasedOnCreditsVisibility()
    {
        if (isCreditsVisible)
        {
            _SettingsBG.enabled = false;
            _PromoButton.enabled = false;
        }
        else
        {
            _SettingsBG.enabled = true;
            _PromoButton.enabled = true;
        }
    }

    private void OnPromoCodeClick()
    {
        Debug.Log("Promo Code Click");
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so sprite 0 is shown until the stored value is 1.
    /// </summary>
    private void onSoundButtonCheck()
    {
        if (PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 1)

        {
            _SoundBtn.sprite = _SoundSpr[1];
        }
        else
        {
            _SoundBtn.sprite = _SoundSpr[0];
        }
    }

    public void changeTexturese()
    {
        Debug.Log("coming from gc----");
        _GPGSSignInBtn.sprite = _GPGSSpr[0];
    }

    public void CheckSingInTexture()
    {
    }
    /// <summary>
    /// Ends the InititalAniamtion state: plays the menu in, runs SetStateToMenu at 1.25 s and
    /// ChangeState at 1.75 s, and from then on Menu buttons respond.
    /// </summary>
    public void setToMenuPage()
    {
        _MenuPage.CallAllAnims();
        Invoke("SetStateToMenu", 1.25f);
    }

    /// <summary>
    /// Calls the static getVersionName on a Java activity class through AndroidJavaClass, and the
    /// using block disposes the Java reference. TrainVersion is written as 0 only when absent, so a
    /// stored value survives later calls.
    /// </summary>
    void SetStateToMenu()
    {
        _cameraScr.ChangeCamera(0);
        _state = eMENU_STATE.Menu;
        Invoke("ChangeState", 0.5f);

        string getVersionName;
        using (AndroidJavaClass _mainActivity = new AndroidJavaClass("com.example.passmsg.MainActivity"))
            getVersionName = _mainActivity.CallStatic<string>("getVersionName");

        if (!PlayerPrefs.HasKey(GlobalVariables.TrainVersion))
        {
            PlayerPrefs.SetInt(GlobalVariables.TrainVersion, 0);
        }
        
    }

    /// <summary>
    /// Only plays the update page's animation; its buttons act only while mMenuState is updatepop,
    /// which this method does not set.
    /// </summary>
    void UpdateOpen()
    {
        _UpdatePage.CallAllAnims();
    }
}
