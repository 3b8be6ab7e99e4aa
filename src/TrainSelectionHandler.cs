/*
 * Drives the train selection menu, where the camera frames one train at a time and the player
 * steps through trains, buys them with coins, opens a shop of store packs or starts play. Unlock
 * state is kept in PlayerPrefs in two forms: a string of '0'/'1' characters, one per train, and a
 * count of unlocked trains. Code here keeps the two forms in step. UI buttons send string names to
 * OnButtonClick, which dispatches on GlobalVariables.mMenuState. Panel changes run as chains of
 * Invoke delays that end in ChangeState, which copies _state into mMenuState. Store purchases go
 * to ExternalInterfaceHandler, and CallBackFromInterfaceHandler applies the matching UnLockFeature
 * call only on a SUCCESS status. Train IDs are 1-based while i_CurrentTrainSelected is 0-based, so
 * callers pass the index plus one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu screen for browsing, buying and picking trains. Clicks are routed by
/// GlobalVariables.mMenuState. Transitions park that state on LevelSelection while panels animate,
/// so clicks are ignored until ChangeState restores the target state.
/// </summary>
public class TrainSelectionHandler : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so other scripts can reach the handler in this scene.
	/// </summary>
	public static TrainSelectionHandler 	Instance;
	public bool	IsResetData=false; 

	public TrainSelectionCamera 			_cameraScr;
	/// <summary>
	/// Indexed by i_CurrentTrainSelected and by its neighbours at plus and minus one, so it needs
	/// one entry per available train, in the same order as the unlock string.
	/// </summary>
	public SelectionTrainScript[]			_selectionTrainScrs;

	public ButtonAnims						_TrainSelectionUI;
	public ButtonAnims						_ShopPage;
	public ButtonAnims						_sharepop;
	public ButtonAnims						_UnlockPopUp;
	public Image							_NextButton;
	public Image							_PrevButton;
	public Transform						_centerPos;
	public Transform						_CenterRotatingBase;

	public bool								mb_IsCameraRotationEnable;
	/// <summary>
	/// OnButtonClick drops every click unless this is ButtonEnabled; Play and Back set Animating
	/// just before a scene load.
	/// </summary>
	public e_TRAINSELECTIONPAGE_sSTATE		mState;
	public Text								Train_name_txt;
	public Text								Train_pType_txt;
	public Text								Train_Guage_txt;
	public Text								Train_pOut_txt;
	public Text 							sharePop_txt;

	/// <summary>
	/// The four spec arrays are parallel and indexed by trainID-1 in SetVisibilityOfBuyButton; each
	/// holds ten entries, so train IDs run from 1 to 10.
	/// </summary>
	private string[] Train_names  = {"Tren Crusero", "Belmond Hiram","Panoramic Express", "Sweet Train"
							   ,"Orient Express", "Golden Eagle", "Royal Scotsman", "Deccan Odyssey"
							   ,"Glacier Express", "Maharaja Express"};

	private string[] Train_ptype = {"COAL", "STEAM", "COAL", "STEAM", "ELECTRIC", "SOLAR", "ELECTRIC"
								,"SOLAR", "ELECTRIC", "STEAM"};

	private string[] Train_Guage = {"1600MM", "1870MM", "1525MM", "1662MM", "1724MM", "1300MM", "1500MM"
							 ,"1600MM", "1765MM", "1926MM"}; 

	private string[] Train_pOut = {"650", "720", "810", "880", "950", "1000", "1100", "1410", "1615"
						,"1800"}; 


	/// <summary>
	/// Set to 1 by OnPrevClick and to -1 by OnNextClick after the index has moved, so index plus
	/// this value points back at the train that was shown before the step; for example, Next from
	/// index 3 gives index 4 and 4 + (-1) = 3.
	/// </summary>
	private int multiplyVal = 1;

	/// <summary>
	/// True only from Start until the first run of SetButtonvisibilityInStart, which uses it to
	/// choose CheckForUnlockPopUp over a plain UI show.
	/// </summary>
	bool isCallFromStart;
	public GameObject _trainselectionpage;
	public GameObject _Shoppage;
	public Text FreeCashText;
	[SerializeField] private Image _gPlayButton;
	[SerializeField] private Image _gBuyButton;
	[SerializeField] private Text _gBuyText;
	[SerializeField] private Image _gPriceTag;

	[SerializeField] private Text _tTrainCost;
	[SerializeField] private Text _tAvaliableCoinCount;
	[SerializeField] private Text _tAvaliableStarCount;

	public GameObject _fconnect_btn;
	public GameObject freeCash_btn;

	public GameObject contentViewer;
	public GameObject prev_btn;
	public GameObject Next_btn;
	[SerializeField] private Image				_gUnlockAllTrainButton;
	[SerializeField] private RectTransform _scrollContent;

	/// <summary>
	/// Target menu state for the next ChangeState run; each transition writes it just before
	/// scheduling ChangeState.
	/// </summary>
	eMENU_STATE _state;
	[SerializeField] Text _AllTrainsText;

	private void Awake()
	{
		// Runs before Instance is assigned; it reconciles the stored unlock string and count, then
		// calls AchievementsHandler.Instance, which must already be set by this point.
		CheckAllTrainsUnlocked();
		Instance = this;
		mState = e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled;
		GlobalVariables.mCurrentScene = eCURRENT_SCENE.TrainSelection;
		MenuPageHandler.IntrainUnlockShare = false;
	}

	void OnEnable()
	{
				
	}

	void OnDisable()
	{				
	}

	void enableCameraRotation()
	{
		mb_IsCameraRotationEnable = true;
	}

	/// <summary>
	/// Marks the second train, at string index 1, as unlocked, so "1000000000" becomes
	/// "1100000000". If no string is stored, the default with only the first train unlocked is
	/// seeded first. Unlike OnUnlockTrain, it does not change the unlocked count or refresh the buy
	/// button.
	/// </summary>
	public void OnUnlockTraina()
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
		}

		string _data = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);

		// Substring(1, 1) reads the single character at index 1; an already unlocked train returns
		// here, so the string is not rewritten.
		if(_data.Substring(1, 1) == "1") 
			return;

		string _tdata = string.Empty;
		// Strings are immutable, so the value is rebuilt character by character with only index 1
		// replaced; the length stays the same.
		for (int i = 0; i < _data.Length; i++) 
		{
			if(i == 1)
			{
				_tdata+="1";
			}
			else
			{
				_tdata+=_data[i];
			}
		}

		_data = _tdata;
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, _data);
		Debug.Log(" aa :: : "+ _data);
	}

	/// <summary>
	/// The coin and star labels are filled first and the camera jumps to the saved train. The
	/// button and UI refresh waits one second, while the train page is shown and the shop page
	/// hidden right away.
	/// </summary>
	void Start()
	{
		isCallFromStart = true;
		SetCoinAndStarData();
		SetCameraToCurrentlySelectedTrain();
		Invoke("SetButtonvisibilityInStart", 1.0f);
		
		SetFreeCashProperties();

		DisablePages(true, false);
	}

	/// <summary>
	/// Both arguments default to false, so a call with no arguments hides both pages.
	/// </summary>
	void DisablePages(bool trainsele = false, bool Shoppage = false)
	{
		_trainselectionpage.gameObject.SetActive(trainsele);
		_Shoppage.gameObject.SetActive(Shoppage);
	}

	/// <summary>
	/// Only writes a log line that depends on whether the install key exists in PlayerPrefs.
	/// </summary>
	public void GetFreeCash()
	{
		if (PlayerPrefs.HasKey("IsGameInstalling")) 
		{
			Debug.Log("FreeCash b: " + PlayerPrefs.GetString ("IsGameInstalling"));	
		} else {
			Debug.Log("FreeCash a ");	
		}
	}

	public void SetFreeCashProperties()
	{

	}

	void CheckForAchievements()
	{
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENTSTAG.Unlock_AllTrains);
	}

	/// <summary>
	/// Scheduled from Start after one second and after every train step after 1.5 seconds. The
	/// first call goes through CheckForUnlockPopUp, and later calls show the train UI directly.
	/// Either path ends in ChangeState restoring TrainSelection. Camera rotation is turned back on
	/// one second after this runs.
	/// </summary>
	void SetButtonvisibilityInStart()
	{
		SetVisibilityOfButtons ();

		if(isCallFromStart)
		{
			CheckForUnlockPopUp();
		}
		else
		{
			trainSelectionUIVisibility(true);
		}

		isCallFromStart = false;

		SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected+1);
		Invoke("enableCameraRotation",1);
	}

	/// <summary>
	/// Entry point for every UI button. Names are matched exactly and are case-sensitive, and a
	/// name that no branch of the current menu state handles is ignored.
	/// </summary>
	public void OnButtonClick(string _btnName)
	{
		if(mState!=e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled)
			return;

		Debug.Log(_btnName + " mstate : " + GlobalVariables.mMenuState);

		switch(GlobalVariables.mMenuState)
		{
		case eMENU_STATE.TrainSelection:
			// NextStore and PrevStore arrive here too; in TrainSelection state they step trains
			// just like Next and Prev.
			if(_btnName=="Next" || _btnName=="NextStore")
			{
					SoundController.Instance.OnButtonClick();
					// Setting LevelSelection here blocks further TrainSelection clicks until
					// trainSelectionUIVisibility restores TrainSelection through ChangeState.
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnNextClick();
			}
			else if(_btnName=="Prev")
			{
					SoundController.Instance.OnButtonClick();
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnPrevClick();

			}
			else if(_btnName=="PrevStore")
			{
					SoundController.Instance.OnButtonClick();
					GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
					OnPrevClick();

			}
			else if(_btnName=="freeCash" || _btnName=="Buy5" || _btnName=="Buy6")
			{
				GetFreeCash();
			}
			else if(_btnName=="Shop")
				{
					GameConfigs.mee.ShowAd ();
					SoundController.Instance.OnButtonClick();
				mb_IsCameraRotationEnable = false;
				OnShopClick();

			}
			else if(_btnName=="Play")
			{
				GameConfigs.mee.ShowAd ();
				if(!CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected+1))
					return;

					SoundController.Instance.OnButtonClick();
					_cameraScr.FadeToLoading();
					mb_IsCameraRotationEnable = false;
					mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
					// The half-second delay gives FadeToLoading time to run before OnPlayClick
					// loads the scene, and Animating blocks clicks meanwhile.
					Invoke("OnPlayClick", 0.5f);
			}
			else if(_btnName=="Back" || _btnName=="UnityBackButton")
				{
					GameConfigs.mee.ShowUnityAd ();
					SoundController.Instance.OnButtonClick();
					mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
					_cameraScr.FadeToLoading();
					Invoke("OnBackButtonClick", 0.5f);
			}
			else if(_btnName=="Buy")
			{
					SoundController.Instance.OnButtonClick();
					OnBuyTrainClick();
			}
			break;
		// Only closeShare is handled while the share popup is up; it closes the popup and returns
		// to TrainSelection with no delay.
		case eMENU_STATE.Sharepop:
			if(_btnName=="closeShare")
			{
				SoundController.Instance.OnButtonClick();
				_sharepop.gameObject.SetActive (false);
				GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;

			}
			break;
			
		case eMENU_STATE.Store:
			if(_btnName=="Close" || _btnName=="UnityBackButton")
			{
				SoundController.Instance.OnButtonClick();
				OnShopclose();
			}
			else if(_btnName=="NextStore")
			{
				SoundController.Instance.OnButtonClick();
				// The store content slides between local x -732 and 254; 254 is also the position
				// OnShopClick resets to, so the store opens on that page. Only one arrow is left
				// visible.
				iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", -732, "islocal", true));
				prev_btn.SetActive(true);
				Next_btn.SetActive(false);
			}
			else if(_btnName=="PrevStore")
			{
				SoundController.Instance.OnButtonClick();
				iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", 254, "islocal", true));
				Next_btn.SetActive(true);
				prev_btn.SetActive(false);
			}

				// MINI BUTTON
			else if(_btnName == "Buy1")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MiniPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//BOOSTER BUTTON
			else if(_btnName == "Buy2")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.BoosterPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//SUPER BUTTON
			else if(_btnName == "Buy3")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SuperPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//PRO BUTTON
			else if(_btnName == "Buy4")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ProPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//MEGA BUTTON
			else if(_btnName == "Buy5")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MegaPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//ULTRA BUTTON
			else if(_btnName == "Buy6")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UltraPack, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//NOADS BUTTON
			else if(_btnName == "NoAds")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

			//UNLOCK ALL LEVELS
			else if(_btnName == "UnlockAllLevels")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//UNLOCK ALL TRAINS
			else if(_btnName == "UnlockAllTrains")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//UNLOCK ALL LEVELS AND TRAINS
			else if(_btnName == "UnlockAllLevelsAndTrains")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

				//RESTORE BUTTON
			else if(_btnName == "restore")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.restore, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}

			break;

		// This state is set by callTrainUnlockAfterDelay through ChangeState.
		case eMENU_STATE.UnlockTrainsPopUp:
			if(_btnName=="Close" || _btnName=="UnityBackButton")
			{
					SoundController.Instance.OnButtonClick();
					CloseUnlockTrainPopUp();
			}
			else if(_btnName == "UnlockAllTrains")
			{
					SoundController.Instance.OnButtonClick();
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty,  CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			break;

		}

	}

	/// <summary>
	/// The status is compared to "SUCCESS" ignoring case; any other value, including null, applies
	/// nothing. The six coin packs share one branch that passes the pack state to UnlockCoinsData.
	/// restore and any other state match no case and have no effect here.
	/// </summary>
	public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state, string _status)
	{
		switch (_state) {

			case eBUTTON_CALL_STATE.RemoveAds:
				Debug.Log ( _state + "------: " + _status);
				if(string.Compare("SUCCESS",_status, true)==0)
					UnLockFeature.RemoveAds();
				break;

		case eBUTTON_CALL_STATE.BoosterPack:
		case eBUTTON_CALL_STATE.ProPack:
		case eBUTTON_CALL_STATE.MegaPack:
		case eBUTTON_CALL_STATE.UltraPack:
		case eBUTTON_CALL_STATE.SuperPack:
		case eBUTTON_CALL_STATE.MiniPack:
		
		
			Debug.Log ( _state + "------: " + _status);

			if(string.Compare("SUCCESS",_status, true)==0)
				UnLockFeature.UnlockCoinsData(_state);

			break;

		case eBUTTON_CALL_STATE.UnlockAllLevels:
			Debug.Log ( _state + "------: " + _status);
			if(string.Compare("SUCCESS",_status, true)==0)
				UnLockFeature.UnLockAllLevels();
			break;

		case eBUTTON_CALL_STATE.UnlockAllVehicles:
			Debug.Log ( _state + "------: " + _status);
			if(string.Compare("SUCCESS",_status, true)==0)
				UnLockFeature.UnLockAllTrains();
			break;

			case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles:
				Debug.Log ( _state + "------: " + _status);
			if(string.Compare("SUCCESS",_status, true)==0)
				UnLockFeature.UnLockAll();
				break;
		}
	}


	/// <summary>
	/// GetInt returns 0 for a missing key. The star label is written here and again by StarsCount
	/// after it recomputes the total.
	/// </summary>
	void SetCoinAndStarData()
	{
		_tAvaliableCoinCount.text = string.Empty+PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
		_tAvaliableStarCount.text = string.Empty+PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained);
		StarsCount();
	}

	/// <summary>
	/// Refreshes only the coin label, then closes the share popup and restores TrainSelection at
	/// once, without the usual ChangeState delay.
	/// </summary>
	public void SetCoinAndClose()
	{
		_tAvaliableCoinCount.text = string.Empty+PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
		_sharepop.gameObject.SetActive (false);
		GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
	}

	/// <summary>
	/// Sums the per-level star keys, made from the level prefix plus 1 through iTotalLevels; for
	/// example, levels with 3, 2 and 0 stars give 5. The sum is written back, so the stored total
	/// is replaced on each call and never added to.
	/// </summary>
	void StarsCount()
	{
		int _Total = 0;

		for(int i=1; i<=GlobalVariables.iTotalLevels; i++)
		{
			string _sKey = GlobalVariables.sStarsGainedInEachLevel+i.ToString();
			_Total = _Total+PlayerPrefs.GetInt(_sKey);
		}
		PlayerPrefs.SetInt(GlobalVariables.sTotalStarsGained, _Total);
		Debug.Log("Total Stars : " +_Total);
		_tAvaliableStarCount.text = PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained).ToString();
	}

	/// <summary>
	/// The cost comes from GlobalVariables through getTrainCost, while the price label comes from
	/// the separate string table in SetVisibilityOfBuyButton, so changing one does not change the
	/// other. For example, 12,000 coins and a cost of 10,000 leave 2,000. With too few coins the
	/// shop opens instead.
	/// </summary>
	void OnBuyTrainClick()
	{
		int trainID = GlobalVariables.i_CurrentTrainSelected + 1;	
		int trainCost = getTrainCost(GlobalVariables.i_CurrentTrainSelected + 1);
		int coinsAvailable = PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);

		if(coinsAvailable>=trainCost)
		{
			coinsAvailable = coinsAvailable-trainCost;
			// OnUnlockTrain writes the unlock string and count before the reduced coin total is
			// saved, and the labels and buttons are refreshed after both writes.
			OnUnlockTrain(trainID);
			PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, coinsAvailable);
			SetCoinAndStarData();
			CheckWhetherTrainUnlocked(trainID);
			SetVisibilityOfBuyButton(GlobalVariables.i_CurrentTrainSelected + 1);
			// A purchase of the last locked train makes the count reach the total, so this call
			// rewrites the full string and runs the achievement check.
			CheckAllTrainsUnlocked();
		}
		else
		{
			OnShopClick();
		}
	}


	/// <summary>
	/// sSceneToBeLoaded is set before LoadingScene is loaded, so the menu scene name is already
	/// stored when the loading scene starts.
	/// </summary>
	void OnBackButtonClick()
	{
        GlobalVariables.sSceneToBeLoaded = "MenuScene";
        Application.LoadLevel("LoadingScene");
	}

	/// <summary>
	/// Showing plays the UI animations and restores TrainSelection through ChangeState after 0.75
	/// seconds; this is what unblocks the clicks that Next and Prev blocked. Hiding only reverses
	/// the animations and leaves mMenuState as it is.
	/// </summary>
	void trainSelectionUIVisibility(bool isVisible)
	{
		if(isVisible)
		{
			_TrainSelectionUI.CallAllAnims();
			_state = eMENU_STATE.TrainSelection;
			Invoke("ChangeState", 0.75f);
		}
		else
		{
			_TrainSelectionUI.ReverseAll();
		}
	}

	/// <summary>
	/// A zero-delay Invoke moves the camera change out of the current call, after the index update.
	/// </summary>
	void OnButtonClickForTrainChange()
	{
		mb_IsCameraRotationEnable = false;
		Invoke("SetCameraToCurrentlySelectedTrain", 0);
	}

	/// <summary>
	/// Turns rotation off and aims the camera at the selected train's front view and engine target;
	/// enableCameraRotation turns rotation back on later.
	/// </summary>
	void SetCameraToCurrentlySelectedTrain()
	{
		mb_IsCameraRotationEnable = false;

		Debug.Log(GlobalVariables.i_CurrentTrainSelected +" --- : "+_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected]);

		_cameraScr.ChangeTrainCamera(_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainFrontViewCameraPos,
		                             _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainEngineTarget);
		ResetToOriginalPos();
	}

	/// <summary>
	/// Resets only the trains next to the selected one, and the bounds checks keep the ends of the
	/// array from being passed. With ten trains, index 0 resets 1, index 9 resets 8, and index 4
	/// resets 3 and 5.
	/// </summary>
	void ResetToOriginalPos()
	{
		if( GlobalVariables.i_CurrentTrainSelected > 0 && GlobalVariables.i_CurrentTrainSelected < GlobalVariables.iTotalTrainsAvalaiable-1)
		{
			_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected-1].ResetToOriginalPos();
			_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+1].ResetToOriginalPos();	
		}
		else if(GlobalVariables.i_CurrentTrainSelected==0)
		{
		 	_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+1].ResetToOriginalPos();
		}
		else if(GlobalVariables.i_CurrentTrainSelected==GlobalVariables.iTotalTrainsAvalaiable-1)
		{
		 	_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected-1].ResetToOriginalPos();	
		}
	}

	/// <summary>
	/// Keeps the base's x and z angles and sets y to the selected train's mf_AngleForTrain before
	/// moving that train to the centre.
	/// </summary>
	void setRotatingBaseToProperEntryRotation()
	{
		_CenterRotatingBase.localRotation = Quaternion.Euler(_CenterRotatingBase.localEulerAngles.x, 
		                                                     _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].mf_AngleForTrain , 
		                                                     _CenterRotatingBase.localEulerAngles.z);

		MoveTrainToCenterpart();
	}

	void MoveTrainToCenterpart()
	{
		// The train reaches _centerPos after a 0.25 second delay and a three-second ease;
		// parenting is scheduled three seconds after the tween starts.
		iTween.MoveTo(_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].gameObject, iTween.Hash("position",_centerPos,"time",3f,"delay",0.25f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke("SetParentAndStartRotation", 3);
	}

	/// <summary>
	/// Parenting the train to the rotating base lets CenterBaseRotation spin the train with the
	/// base; the train UI is then shown again.
	/// </summary>
	void SetParentAndStartRotation()
	{
		_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].setParent(_CenterRotatingBase);
		_CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled = true;
		trainSelectionUIVisibility(true);
	}

	/// <summary>
	/// Starts a chain: the spin stops, the base turns over one second to the angle of the previous
	/// train (index plus multiplyVal), that train moves back to its start, and then the new train
	/// enters.
	/// </summary>
	void setRotationBaseToTrainProperExitAnimation()
	{
		_CenterRotatingBase.GetComponent<CenterBaseRotation>().enabled = false;
		iTween.RotateTo(_CenterRotatingBase.gameObject, 
		                iTween.Hash("y", _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+multiplyVal].mf_AngleForTrain,
		            "time", 1f, "easetype", iTween.EaseType.linear, "islocal",true));	

		Invoke("MoveTrainToItsPosition", 1.0f);
	}

	void MoveTrainToItsPosition()
	{
		// Unparenting first keeps later base rotation from dragging the previous train while it
		// moves back to its _startPos.
		_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+multiplyVal].setParent(null);
		iTween.MoveTo(_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+multiplyVal].gameObject, iTween.Hash("position",_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected+multiplyVal]._startPos,"time",3f,"delay",0.25f, "easetype", iTween.EaseType.easeInOutQuad));
		Invoke("setRotatingBaseToProperEntryRotation", 3.1f);
	}

	/// <summary>
	/// The decrement is clamped at 0; on the first train the method returns before any animation is
	/// scheduled.
	/// </summary>
	void OnPrevClick()
	{
		GlobalVariables.i_CurrentTrainSelected--;
		if(GlobalVariables.i_CurrentTrainSelected<0)
		{
			GlobalVariables.i_CurrentTrainSelected = 0;
			return;
		}
		multiplyVal = 1;
		OnButtonClickForTrainChange();

		trainSelectionUIVisibility(false);
		Invoke("SetButtonvisibilityInStart", 1.5f);
	}

	/// <summary>
	/// The index is clamped at iTotalTrainsAvalaiable-1; on the last train the method returns
	/// before any animation is scheduled.
	/// </summary>
	void OnNextClick()
	{
		GlobalVariables.i_CurrentTrainSelected++;
		if(GlobalVariables.i_CurrentTrainSelected>=GlobalVariables.iTotalTrainsAvalaiable)
		{
			GlobalVariables.i_CurrentTrainSelected = GlobalVariables.iTotalTrainsAvalaiable-1;
			return;
		}

		multiplyVal = -1;

		trainSelectionUIVisibility(false);
		Invoke("SetButtonvisibilityInStart", 1.5f);
		OnButtonClickForTrainChange();
	}

	/// <summary>
	/// On the first train Prev is hidden and not interactable; on the last train Next is; between
	/// them both are on. The first-train check comes first.
	/// </summary>
	void SetVisibilityOfButtons()
	{
		if(GlobalVariables.i_CurrentTrainSelected==0)
		{
			_NextButton.enabled = true;
			_PrevButton.enabled = false;
			_NextButton.gameObject.GetComponent<Button>().interactable = true;
			_PrevButton.gameObject.GetComponent<Button>().interactable = false;
		}
		else if(GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable-1)
		{
			_NextButton.enabled = false;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent<Button>().interactable = false;
			_PrevButton.gameObject.GetComponent<Button>().interactable = true;
		}
		else
		{
			_NextButton.enabled = true;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent<Button>().interactable = true;
			_PrevButton.gameObject.GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// Loads LevelSelection and leaves i_CurrentTrainSelected in GlobalVariables as it stands.
	/// </summary>
	void OnPlayClick()
	{	
		mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
		Application.LoadLevel("LevelSelection");
	}

	/// <summary>
	/// Writes the count and a string of one '1' per available train; with ten trains that is
	/// "1111111111". The buy button, labels and the achievement check are then refreshed.
	/// </summary>
	public void UnlockAllTrains()
	{
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
		string _data = string.Empty;
		for (int i = 0; i < GlobalVariables.iTotalTrainsAvalaiable; i++) 
		{
			_data +="1";
		}
		
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, _data);
		CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected + 1);
		SetVisibilityOfBuyButton(GlobalVariables.i_CurrentTrainSelected + 1);
		CheckAllTrainsUnlocked();
	}

	/// <summary>
	/// Reconciles the two stored forms both ways: a full ten-character string sets the count to the
	/// total, and a count equal to the total writes the full string. The unlock-all-trains
	/// achievement is then checked.
	/// </summary>
	void CheckAllTrainsUnlocked()
	{
		if(PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString) == "1111111111")
		{
			PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
		}

		if(PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable)
		{
			PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1111111111");
		}

		CheckForAchievements();
	}
	
	/// <summary>
	/// trainID is 1-based. A fresh install is seeded with the default string, where only the first
	/// train is unlocked. With "1100000000", ID 2 reads index 1 and returns true, and ID 3 returns
	/// false. An ID below 1 or beyond the string length makes Substring throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public bool CheckWhetherTrainUnlocked(int trainID)
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
		}
		
		bool trainUnlocked = false;
		string _data = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
		if(_data.Substring(trainID-1, 1) == "1")
		{
			trainUnlocked = true;
		}
		
		return trainUnlocked;
	}


	/// <summary>
	/// Sets character trainID-1 to '1' and raises the stored count by one. With "1100000000" and ID
	/// 4 the string becomes "1101000000" and the count goes from 2 to 3. An already unlocked train
	/// returns early, so the count is not raised twice for it.
	/// </summary>
	public void OnUnlockTrain(int trainID)
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString))
		{
			PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1000000000");
		}
		
		string _data = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
		if(_data.Substring(trainID-1, 1) == "1") 
			return;
		
		string _tdata = string.Empty;
		for (int i = 0; i < _data.Length; i++) 
		{
			if(i == trainID-1)
			{
				_tdata+="1";
			}
			else
			{
				_tdata+=_data[i];
			}
		}

		_data = _tdata;
		int _totalTrainsUnlocks = PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked);
		_totalTrainsUnlocks++;

		// The clamp keeps the stored count from going above the total even if it was already at
		// the total.
		if (_totalTrainsUnlocks > GlobalVariables.iTotalTrainsAvalaiable)
			_totalTrainsUnlocks = GlobalVariables.iTotalTrainsAvalaiable;

		Debug.Log(_data);

		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, _totalTrainsUnlocks);
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, _data);

		
		SetVisibilityOfBuyButton(trainID);
	}

	/// <summary>
	/// Hides the unlock popup, plays the share popup animations and sets Sharepop at once, without
	/// a ChangeState delay.
	/// </summary>
	void openpopup()
	{
		Debug.Log("open....");
		_UnlockPopUp.gameObject.SetActive (false);
		_sharepop.CallAllAnims();
		GlobalVariables.mMenuState = eMENU_STATE.Sharepop;
	}

	/// <summary>
	/// Swaps the Play button against the Buy button, buy text and price tag by unlock state, fills
	/// the spec labels, and hides the unlock-all button once the count reaches the total.
	/// popupRaised is seeded with a marker string on the first call. It switches to DONE when train
	/// 2 is shown unlocked, and after that every unlocked train shown deactivates the share popup.
	/// </summary>
	void SetVisibilityOfBuyButton(int trainID)
	{
		if(!PlayerPrefs.HasKey(GlobalVariables.popupRaised))
		{
			PlayerPrefs.SetString(GlobalVariables.popupRaised, "qwe");
		}

		_fconnect_btn.SetActive (false);
		freeCash_btn.SetActive (true);

		if(CheckWhetherTrainUnlocked(trainID))
		{
			_gBuyButton.enabled = false;
			_gBuyText.enabled = false;
			_gPlayButton.enabled = true;
			_gPriceTag.enabled = false;


			_gPlayButton.gameObject.GetComponent<Button>().interactable = true;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = false;
			_tTrainCost.text = string.Empty;

			if(trainID == 2 && PlayerPrefs.GetString(GlobalVariables.popupRaised) == "qwe")
			{
				PlayerPrefs.SetString(GlobalVariables.popupRaised, "DONE");
			}
			else if(PlayerPrefs.GetString(GlobalVariables.popupRaised) == "DONE")
			{
				Debug.Log("aaa----");
				_sharepop.gameObject.SetActive (false);
			}
		}
		else
		{
			_gBuyButton.enabled = true;
			_gBuyText.enabled = true;
			_gPriceTag.enabled = true;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent<Button>().interactable = false;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = true;

			string trainPrice = string.Empty;

			// Prices are fixed display strings. Train 1 and any ID without a case get an empty
			// label.
			switch (trainID) {
				case 1:
					trainPrice = string.Empty;
					break;
				case 2:
					trainPrice = "5,000";
					break;
				case 3:
					trainPrice = "10,000";
					break;
				case 4:
					trainPrice = "15,000";
					break;
				case 5:
					trainPrice = "20,000";
					break;
				case 6:
					trainPrice = "30,000";
					break;
				case 7:
					trainPrice = "45,000";
					break;
				case 8:
					trainPrice = "60,000";
					break;
				case 9:
					trainPrice = "1,00,000";
					break;
				case 10:
					trainPrice = "1,50,000";
					break;
			}

			_tTrainCost.text = string.Empty+trainPrice;
		}

		Debug.Log("train id "+trainID);

		// trainID-1 indexes the ten-entry spec arrays; an ID outside 1 to 10 throws
		// IndexOutOfRangeException.
		Train_name_txt.text = string.Empty + Train_names[trainID-1];
		Train_pType_txt.text = string.Empty + Train_ptype[trainID-1];
		Train_Guage_txt.text = string.Empty + Train_Guage[trainID-1];
		Train_pOut_txt.text = string.Empty + Train_pOut[trainID-1]+"KW";

		// The unlock-all button is only hidden here and is not shown again by this method.
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable) {
			_gUnlockAllTrainButton.enabled = false;
			_gUnlockAllTrainButton.gameObject.GetComponent<Button> ().interactable = false;
		}
		
	}

	/// <summary>
	/// Maps IDs 1 to 10 to the cost values in GlobalVariables; any other ID yields 0.
	/// </summary>
	int getTrainCost(int trainID)
	{
		int trainPrice = 0;
		switch (trainID) {
		case 1:
			trainPrice = GlobalVariables.iTrain1Cost;
			break;
		case 2:
			trainPrice = GlobalVariables.iTrain2Cost;
			break;
		case 3:
			trainPrice = GlobalVariables.iTrain3Cost;
			break;
		case 4:
			trainPrice = GlobalVariables.iTrain4Cost;
			break;
		case 5:
			trainPrice = GlobalVariables.iTrain5Cost;
			break;
		case 6:
			trainPrice = GlobalVariables.iTrain6Cost;
			break;
		case 7:
			trainPrice = GlobalVariables.iTrain7Cost;
			break;
		case 8:
			trainPrice = GlobalVariables.iTrain8Cost;
			break;
		case 9:
			trainPrice = GlobalVariables.iTrain9Cost;
			break;
		case 10:
			trainPrice = GlobalVariables.iTrain10Cost;
			break;
		}

		return trainPrice;
	}

	/// <summary>
	/// Switches to the shop page and refreshes shop buttons through the component on the object
	/// named ShopCanvas; the refresh is skipped if that object has no such component. The scroll
	/// content is reset to x 254 so the store opens on the first page with only the Next arrow.
	/// </summary>
	void OnShopClick()
	{

		DisablePages(false, true);


		ButtonVisibilityForShopAndChangeText _tempRef = GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();

		if(_tempRef)
		{
			_tempRef.CheckButtonVisibility();
		}


		_scrollContent.anchoredPosition = new Vector2(254, _scrollContent.anchoredPosition.y);

		// Clicks stay blocked until SetShopSelectionAfterDelay has shown the store and ChangeState
		// sets Store, about 1.5 seconds in total.
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll();
		Invoke("SetShopSelectionAfterDelay", 0.50f);
		prev_btn.SetActive(false);
		Next_btn.SetActive(true);
	}

	/// <summary>
	/// Plays the store animations and sets Store through ChangeState after one more second.
	/// </summary>
	void SetShopSelectionAfterDelay()
	{
		_ShopPage.CallAllAnims();
		_state = eMENU_STATE.Store;
		Invoke("ChangeState", 1.0f);
	}

	/// <summary>
	/// Reads _state when it runs, not when it was scheduled, so if two calls are pending both apply
	/// the last written target.
	/// </summary>
	void ChangeState()
	{
		GlobalVariables.mMenuState = _state;
	}

	/// <summary>
	/// Clicks stay blocked for about 1.75 seconds: 0.75 seconds for the shop to reverse, then one
	/// second of train UI animation before ChangeState restores TrainSelection.
	/// </summary>
	void OnShopclose()
	{
		DisablePages(true, false);
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_ShopPage.ReverseAll();
		Invoke("SetTrainSelectionAfterDelay", 0.75f);
	}

	void SetTrainSelectionAfterDelay()
	{
		_state = eMENU_STATE.TrainSelection;
		_TrainSelectionUI.CallAllAnims();
		Invoke("ChangeState", 1.0f);
	}

	/// <summary>
	/// When every train is unlocked the UI is shown at once; otherwise the stored
	/// UnlockTrainPopUpCount is raised by one first, and both paths end in the same UI show.
	/// </summary>
	void CheckForUnlockPopUp()
	{
		if(PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked)==GlobalVariables.iTotalTrainsAvalaiable)
		{
			trainSelectionUIVisibility(true);
			return;
		}

		int _tTrainPopupCount = PlayerPrefs.GetInt("UnlockTrainPopUpCount");
		_tTrainPopupCount++;

		PlayerPrefs.SetInt("UnlockTrainPopUpCount", _tTrainPopupCount);

		trainSelectionUIVisibility(true);
	}

	/// <summary>
	/// Blocks clicks, hides the train UI and fills the popup text from getStringForBuyButtons(2);
	/// the popup opens after half a second and takes clicks one second after that.
	/// </summary>
	void ShowUnlockTrainPopUP()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll();
		_AllTrainsText.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);

		Invoke("callTrainUnlockAfterDelay", 0.5f);
	}

	void callTrainUnlockAfterDelay()
	{
		_state = eMENU_STATE.UnlockTrainsPopUp;
		_UnlockPopUp.gameObject.SetActive (true);
		_UnlockPopUp.CallAllAnims();
		Invoke("ChangeState", 1.0f);
	}

	/// <summary>
	/// Returns to train selection through the same delayed path used when the shop closes.
	/// </summary>
	void CloseUnlockTrainPopUp()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection; 
		_UnlockPopUp.ReverseAll();
		Invoke("SetTrainSelectionAfterDelay", 0.75f);
	}
}
