/*
 * Declares the menu, scene and call enums, and GlobalVariables, whose static fields hold the
 * PlayerPrefs key names, the level and train totals, the train prices and the state shared between
 * scenes. Because that state lives in statics rather than on objects, it survives scene loads but
 * not a restart.
 */
using UnityEngine;

public enum eMENU_STATE { InititalAniamtion, Menu, Settings, Store, ExitPopUp, updatepop, LevelSelection, TrainSelection, Sharepop, UnlockTrainsPopUp }

public enum eCURRENT_SCENE { Menu, TrainSelection, GamePlay }

/// <summary>
/// The coin packs stand together, from MiniPack to UltraPack, so that a range test finds them.
/// </summary>
public enum eBUTTON_CALL_STATE
{
	/// <summary>
	/// ToString of these names is the Java method that ExternalInterfaceHandler forwards, and for
	/// coin packs the lower-cased name is part of the product id, so renaming a member changes
	/// both.
	/// </summary>
	ShowPopUpAds, MoreGames, SignIn, ShowLeaderboard, ShowAchievement, PromoCode, Exit, restore, RemoveAds,
	MiniPack, BoosterPack, SuperPack, ProPack, MegaPack, UltraPack,
	UnlockAllLevels, UnlockAllVehicles, UnlockAllLevelsAndVehicles
}

public enum eACHIEVEMENTS_STATE { None }

public enum eADS_STATE { None, Menu }

public enum eACHIEVEMENTSTAG { Unlock_AllTrains }

public enum e_TRAINSELECTIONPAGE_sSTATE { ButtonEnabled, Animating }

public class GlobalVariables
{
	#region Saved-data keys
	public static string sTotalCoinsAvaliable = "TotalCoinsAvaliable";
	public static string sTotalStarsGained = "TotalStarsGained";
	public static string sStarsGainedInEachLevel = "StarsGainedInLevel";
	public static string sTotalUnlockedLevels = "TotalUnlockedLevels";
	public static string sTotalTrainsUnlocked = "TotalTrainsUnlocked";
	public static string sTrainsUnlockedString = "TrainsUnlockedString";
	public static string sSoundsString = "Sounds";
	public static string popupRaised = "PopupRaised";
	public static string TrainVersion = "TrainVersion";
	#endregion

	#region Totals and prices
	/// <summary>
	/// These totals set how many levels and trains the scenes build and the counts that the store
	/// and unlock code compare saved progress with.
	/// </summary>
	public static int iTotalLevels = 35;
	public static int iTotalTrainsAvalaiable = 10;
	/// <summary>
	/// One price per train, in train order; the first train costs nothing.
	/// </summary>
	public static int iTrain1Cost = 0;
	public static int iTrain2Cost = 5000;
	public static int iTrain3Cost = 10000;
	public static int iTrain4Cost = 15000;
	public static int iTrain5Cost = 20000;
	public static int iTrain6Cost = 30000;
	public static int iTrain7Cost = 45000;
	public static int iTrain8Cost = 60000;
	public static int iTrain9Cost = 100000;
	public static int iTrain10Cost = 150000;
	#endregion

	#region Shared state
	/// <summary>
	/// Starts at the intro state; the menu's handlers move it as pages change, and Describe prints
	/// it on every line.
	/// </summary>
	public static eMENU_STATE mMenuState = eMENU_STATE.InititalAniamtion;
	public static eCURRENT_SCENE mCurrentScene = eCURRENT_SCENE.Menu;
	public static int i_CurrentTrainSelected = 0;
	public static int iCurrentLevel = 1;
	public static int iNextLevelToUnlock = 1;
	public static string sSceneToBeLoaded = "MenuScene";
	#endregion

	#region Localisation ids, read by MenuPageHandler.GetLocalizedString
	/// <summary>
	/// Each id is an index into MenuPageHandler._localisedStrings, so the ids and that array must
	/// stay in the same order.
	/// </summary>
	public static int LocalisationIDRestore = 0;
	public static int LocalisationIDUnlockAllLevels = 1;
	public static int LocalisationIDUnlockAllTrains = 2;
	#endregion
}
