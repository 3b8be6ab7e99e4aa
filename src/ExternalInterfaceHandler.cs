/*
 * Routes each game request by its eBUTTON_CALL_STATE. Purchases and restore go to Prime31's
 * GoogleIAB, Exit quits, and the rest go by name to a static method of the Android main activity.
 * Awake subscribes to the billing events. A request that waits for an answer stores its state and
 * callback in one pending slot, which Answer consumes once. Each inventory answer also replaces
 * the SKU list that getStringForBuyButtons reads prices from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

/// <summary>
/// The game's one door to the phone's services: billing through Prime31, the rest through the
/// Android activity. A purchase or restore answers the callback of the call that asked for it.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	const string sProductPrefix = "com.euro.train.driving.simulator.";

	/// <summary>The four owned products, in the order that getStringForBuyButtons takes.</summary>
	string[] _ownedSkus = new string[] { sProductPrefix + "noads", sProductPrefix + "unlocklevels", sProductPrefix + "unlocktrains", sProductPrefix + "unlockall" };

	/// <summary>
	/// Stays empty until the first inventory answer, so every price is an empty string before it.
	/// </summary>
	List<GoogleSkuInfo> _skuInfos = new List<GoogleSkuInfo>();
	/// <summary>
	/// There is only one pending slot: a second request before the first is answered replaces it,
	/// and only the later callback is answered.
	/// </summary>
	eBUTTON_CALL_STATE _pendingState;
	Action<eBUTTON_CALL_STATE, string> _pendingCallback;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		// The events are static and the handler is kept across scenes, so these subscriptions
		// outlive every scene load.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	}

	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _state, string _data, Action<eBUTTON_CALL_STATE, string> _callback, eACHIEVEMENTS_STATE _achievement, eADS_STATE _ad)
	{
		switch (_state)
		{
			case eBUTTON_CALL_STATE.RemoveAds:
			case eBUTTON_CALL_STATE.MiniPack:
			case eBUTTON_CALL_STATE.BoosterPack:
			case eBUTTON_CALL_STATE.SuperPack:
			case eBUTTON_CALL_STATE.ProPack:
			case eBUTTON_CALL_STATE.MegaPack:
			case eBUTTON_CALL_STATE.UltraPack:
			case eBUTTON_CALL_STATE.UnlockAllLevels:
			case eBUTTON_CALL_STATE.UnlockAllVehicles:
			case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles:
				// The slot is filled before the call because the billing answer may arrive during
				// it.
				_pendingState = _state;
				_pendingCallback = _callback;
				GoogleIAB.purchaseProduct(ProductId(_state));
				break;

			case eBUTTON_CALL_STATE.restore:
				_pendingState = _state;
				_pendingCallback = _callback;
				// Restore queries the four owned products; only this state lets an inventory
				// answer reach the callback.
				GoogleIAB.queryInventory(_ownedSkus);
				break;

			case eBUTTON_CALL_STATE.ShowPopUpAds:
				// Once ads are bought, an ad request returns without forwarding anything, and it
				// passes the placement name instead of _data.
				if (PlayerPrefs.GetInt("NoAdsBuy") == 1)
					return;
				CallAndroid(_state.ToString(), _ad.ToString());
				break;

			case eBUTTON_CALL_STATE.Exit:
				Application.Quit();
				break;

			default:
				// The Java method name is the enum name; for example, PromoCode forwards
				// "PromoCode" with _data.
				CallAndroid(_state.ToString(), _data);
				break;
		}
	}

	/// <summary>The price of the index-th owned product in the last inventory, empty while none is known.</summary>
	public string getStringForBuyButtons(int index)
	{
		// Looks the product up by id in the last inventory; a product missing from it gives an
		// empty price.
		GoogleSkuInfo _info = _skuInfos.Find(s => s.productId == _ownedSkus[index]);
		return _info == null ? string.Empty : _info.price;
	}

	string ProductId(eBUTTON_CALL_STATE _state)
	{
		switch (_state)
		{
			case eBUTTON_CALL_STATE.RemoveAds: return _ownedSkus[0];
			case eBUTTON_CALL_STATE.UnlockAllLevels: return _ownedSkus[1];
			case eBUTTON_CALL_STATE.UnlockAllVehicles: return _ownedSkus[2];
			case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles: return _ownedSkus[3];
			// Coin packs take the prefix plus their lower-cased name; for example, MiniPack
			// becomes the prefix plus "minipack".
			default: return sProductPrefix + _state.ToString().ToLower();
		}
	}

	void CallAndroid(string _method, string _data)
	{
		using (AndroidJavaClass _mainActivity = new AndroidJavaClass("com.example.passmsg.MainActivity"))
			_mainActivity.CallStatic(_method, _data);
	}

	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Answer("Success");
	}

	private void purchaseFailedEvent(string error, int errorCode)
	{
		Answer(error);
	}

	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		_skuInfos = skus;
		// Restore reports Success if any purchase is listed; an inventory answer with no restore
		// pending only refreshes prices.
		if (_pendingCallback != null && _pendingState == eBUTTON_CALL_STATE.restore)
			Answer(purchases.Count > 0 ? "Success" : "Nothing to restore");
	}

	/// <summary>Hands the answer to the waiting callback once.</summary>
	void Answer(string _status)
	{
		// The slot is cleared before the call, so a callback that starts a new request keeps its
		// own slot and a repeated event answers nothing.
		Action<eBUTTON_CALL_STATE, string> _callback = _pendingCallback;
		_pendingCallback = null;
		if (_callback != null)
			_callback(_pendingState, _status);
	}
}
