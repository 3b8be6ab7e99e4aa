/*
 * Keeps its component in mee and forwards both ad requests to ExternalInterfaceHandler as
 * ShowPopUpAds with no callback.
 */
using UnityEngine;

public class GameConfigs : MonoBehaviour
{
	public static GameConfigs mee;

	void Awake()
	{
		mee = this;
	}

	public void ShowAd()
	{
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
	}

	public void ShowUnityAd()
	{
		ShowAd();
	}
}
