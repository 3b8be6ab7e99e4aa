/*
 * Sets up Google Play in-app billing when the scene starts and turns owned or newly bought
 * products into saved unlocks. Start subscribes the handlers and then queries inventory for four
 * product ids. Purchase and inventory results both map each product id to PlayerPrefs writes, and
 * "unlockall" performs both the level and train grants. If the level or train selection scene is
 * loaded, its handler singleton is told to refresh. A failed purchase re-queries inventory, so
 * owned products are applied again through the inventory handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class AndroidInApps : MonoBehaviour
{
	public static AndroidInApps obj;
	
	void Start()
	{
		// Assigned in Start rather than Awake, so the static reference stays null until this
		// object's first frame.
		obj = this;
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( publicKey );
		// Handlers are attached before queryInventory so that its result event has a listener when
		// it fires.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		string[] skus = new string[] { "com.euro.train.driving.simulator.noads", "com.euro.train.driving.simulator.unlocklevels", "com.euro.train.driving.simulator.unlocktrains", "com.euro.train.driving.simulator.unlockall" };
		// Runs on every launch, so owned products are granted again through
		// queryInventorySucceededEvent.
		GoogleIAB.queryInventory( skus );
		
	}
	
	/// <summary>
	/// Each branch is a separate if, and a product id matches at most one of them. Every grant
	/// writes a fixed total, so repeating it for the same purchase writes the same values.
	/// </summary>
	private void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId == "com.euro.train.driving.simulator.noads")
		{
			PlayerPrefs.SetInt("NoAdsBuy",1);
		}
		
		if(purchase.productId == "com.euro.train.driving.simulator.unlocklevels")
		{
		// Storing the total level count marks every level as unlocked.
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels); 
		
			// Outside this scene only PlayerPrefs changes.
			if(Application.loadedLevelName == "LevelSelection")
			{
				LevelSelectionHandler.Instance.SetLockForImages();
			}
		}
		
		if(purchase.productId == "com.euro.train.driving.simulator.unlocktrains")
		{
			PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
			if(Application.loadedLevelName == "TrainSelection")
			{
				TrainSelectionHandler.Instance.UnlockAllTrains();
			}
		}
		if(purchase.productId == "com.euro.train.driving.simulator.unlockall")
		{
			PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels);
			PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
			if(Application.loadedLevelName == "TrainSelection")
			{
				TrainSelectionHandler.Instance.UnlockAllTrains();
			}
			if(Application.loadedLevelName == "LevelSelection")
			{
				LevelSelectionHandler.Instance.SetLockForImages();
			}
		}
		
	}
	
	/// <summary>
	/// The error text and code are ignored. The same four ids are queried again, so products
	/// already owned are reapplied.
	/// </summary>
	private void purchaseFailedEvent( string error, int errorCode )
	{
		string[] skus = new string[] { "com.euro.train.driving.simulator.noads", "com.euro.train.driving.simulator.unlocklevels", "com.euro.train.driving.simulator.unlocktrains", "com.euro.train.driving.simulator.unlockall" };
		GoogleIAB.queryInventory( skus );
	}
	
	/// <summary>
	/// A failed query leaves PlayerPrefs unchanged.
	/// </summary>
	private void queryInventoryFailedEvent( string error )
	{
	}
	
	/// <summary>
	/// Applies the same branches as purchaseSucceededEvent to each owned purchase. The sku list is
	/// only logged, and an empty purchases list changes nothing.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// The loop variable obj hides the static field obj inside this loop.
		foreach(GooglePurchase obj in purchases)
		{
			if(obj.productId == "com.euro.train.driving.simulator.noads")
			{
				PlayerPrefs.SetInt("NoAdsBuy",1);
			}
			if(obj.productId == "com.euro.train.driving.simulator.unlocklevels")
			{
				PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels); 
		
				if(Application.loadedLevelName == "LevelSelection")
				{
					LevelSelectionHandler.Instance.SetLockForImages();
				}

			}
			if(obj.productId == "com.euro.train.driving.simulator.unlocktrains")
			{
				PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
				if(Application.loadedLevelName == "TrainSelection")
				{
					TrainSelectionHandler.Instance.UnlockAllTrains();
				}
			}
			if(obj.productId == "com.euro.train.driving.simulator.unlockall")
			{
				PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels,GlobalVariables.iTotalLevels); 
		        PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked,GlobalVariables.iTotalTrainsAvalaiable);
				if(Application.loadedLevelName == "TrainSelection")
				{
					TrainSelectionHandler.Instance.UnlockAllTrains();
				}
				if(Application.loadedLevelName == "LevelSelection")
				{
					LevelSelectionHandler.Instance.SetLockForImages();
				}
			}
		}
	}
}
