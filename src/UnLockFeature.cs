using UnityEngine;

/// <summary>
/// Grants what was bought, the way AndroidInApps grants: the saved data first, then the page that
/// shows it, when that page's scene is loaded.
/// </summary>
public static class UnLockFeature
{
	public static void RemoveAds()
	{
		PlayerPrefs.SetInt("NoAdsBuy", 1);
	}

	public static void UnlockCoinsData(eBUTTON_CALL_STATE _pack)
	{
		int _coins = 0;
		switch (_pack)
		{
			case eBUTTON_CALL_STATE.MiniPack: _coins = 5000; break;
			case eBUTTON_CALL_STATE.BoosterPack: _coins = 10000; break;
			case eBUTTON_CALL_STATE.SuperPack: _coins = 25000; break;
			case eBUTTON_CALL_STATE.ProPack: _coins = 50000; break;
			case eBUTTON_CALL_STATE.MegaPack: _coins = 100000; break;
			case eBUTTON_CALL_STATE.UltraPack: _coins = 150000; break;
		}
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable) + _coins);
	}

	public static void UnLockAllLevels()
	{
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iTotalLevels);
		if (Application.loadedLevelName == "LevelSelection")
		{
			LevelSelectionHandler.Instance.SetLockForImages();
		}
	}

	/// <summary>Off the train page, that page's Awake syncs the rest from the saved count.</summary>
	public static void UnLockAllTrains()
	{
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		if (Application.loadedLevelName == "TrainSelection")
		{
			TrainSelectionHandler.Instance.UnlockAllTrains();
		}
	}

	public static void UnLockAll()
	{
		UnLockAllLevels();
		UnLockAllTrains();
	}
}
