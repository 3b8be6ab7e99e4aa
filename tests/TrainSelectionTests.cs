/*
 * Drives the train page, which the menu's Play button reaches, along with the level list and store
 * that the page opens. Each test checks the one-line screen, the saved coins and the unlock state.
 * The unlock string holds one character per train, train 1 first, where '1' means unlocked. The
 * count under sTotalTrainsUnlocked is a separate value that the page keeps in step with the string
 * in both directions. Each test begins from World.Reset, so nothing is paid and saved data starts
 * empty unless the test sets it.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainSelectionTests
{
	[Fact]
	public void PlayInTheMenuLoadsTheTrainPageBehindTheLoadingWheelOnce()
	{
		World.Reset();
		World.Start();
		// The wheel is fetched in the menu and held, so the same object can be checked after both
		// scene changes.
		GameObject wheel = World.Find<AsyncLevelLoadingAnim>("AsyncLevelLoadingAnim").wheel;
		// Two Play presses come with no time between them, and the single ShowPopUpAds(None) match
		// shows that the second press asks for no further ad.
		Scenes.Press("Play");
		Scenes.Press("Play");
		// Stepping one frame at a time catches LoadingScene while it is current, with the wheel
		// showing.
		World.RunUntil(() => Application.loadedLevelName == "LoadingScene");
		Assert.True(wheel.activeSelf);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(World.Output.ToString(), @"ShowPopUpAds\(None\)"));
		World.RunUntil(() => Application.loadedLevelName == "TrainSelection");
		// One more frame after TrainSelection is current lets the wheel be hidden.
		EngineLoop.Run(EngineLoop.FrameTime);
		Assert.False(wheel.activeSelf);
	}

	[Fact]
	public void StartShowsTheSavedCoinsTheSummedStarsAndTheFirstTrain()
	{
		World.Reset();
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 1234);
		PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + "1", 3);
		// The stars shown are the sum of the saved per-level values. Here that is 3 for level 1
		// plus 2 for level iTotalLevels, which gives 5, so both ends of the level range are
		// counted.
		PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + GlobalVariables.iTotalLevels, 2);
		World.StartOnTrainPage();
		// Train 1 is unlocked with no saved data, so its price is empty and Play is the active
		// button.
		Assert.Equal("TrainSelection | TrainSelection | train 1: Tren Crusero, COAL, 1600MM, 650KW | price  | coins 1234 | stars 5 | active: Play", World.Screen);
	}

	[Fact]
	public void NextAndPrevBrowseTheTrains()
	{
		World.Reset();
		World.StartOnTrainPage();
		World.Press("Prev");
		// At train 1 Prev is not interactable, and the press shows up only in the log.
		Assert.Contains("Prev is not interactable", World.Output.ToString());
		World.Press("Next");
		// Train 2 is locked and there are 0 coins, so it shows its 5,000 price and Buy.
		Assert.Contains("train 2: Belmond Hiram, STEAM, 1870MM, 720KW | price 5,000 | coins 0 | stars 0 | active: Buy", World.Screen);
		World.Press("Prev");
		Assert.Contains("train 1: Tren Crusero, COAL, 1600MM, 650KW | price  | coins 0 | stars 0 | active: Play", World.Screen);
	}

	[Fact]
	public void BuyUnlocksTheTrainForItsPriceOrOpensTheStoreWhenTheCoinsFallShort()
	{
		World.Reset();
		PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 14999);
		World.StartOnTrainPage();
		World.Press("Next");
		World.Press("Buy");
		// Buying train 2 for 5000 out of 14999 leaves 9999 and sets the second character of the
		// string.
		Assert.Equal(9999, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal("1100000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.Contains("train 2: Belmond Hiram, STEAM, 1870MM, 720KW | price  | coins 9999 | stars 0 | active: Play", World.Screen);
		World.Press("Next");
		World.Press("Buy");
		// Train 3 costs more than the 9999 left, so the coins and the lock stay as they were and
		// the store opens over the train page.
		Assert.Equal(9999, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.False(TrainSelectionHandler.Instance.CheckWhetherTrainUnlocked(3));
		Assert.Contains("TrainSelection | Store | train 3", World.Screen);
		Assert.EndsWith("store open", World.Screen);
	}

	[Fact]
	public void PlayLoadsTheLevelsOnlyForAnUnlockedTrain()
	{
		World.Reset();
		World.StartOnTrainPage();
		World.Press("Next");
		// Calling OnButtonClick directly on locked train 2 does not leave the train page.
		TrainSelectionHandler.Instance.OnButtonClick("Play");
		EngineLoop.Run(10);
		Assert.Contains("TrainSelection | TrainSelection | train 2", World.Screen);
		World.Press("Prev");
		World.Press("Play");
		// With cleared data only 1 of the 35 levels is open.
		Assert.Equal("LevelSelection | TrainSelection | levels open: 1 of 35", World.Screen);
	}

	[Fact]
	public void BackReturnsToTheMenuThroughTheLoadingScene()
	{
		World.Reset();
		World.StartOnTrainPage();
		Scenes.Press("Back");
		// Each RunUntil waits for one scene in turn: first LoadingScene, then MenuScene.
		World.RunUntil(() => Application.loadedLevelName == "LoadingScene");
		World.RunUntil(() => Application.loadedLevelName == "MenuScene");
		EngineLoop.Run(10);
		Assert.Contains("MenuScene | Menu | page: MenuPage |", World.Screen);
	}

	[Fact]
	public void StoreGrantsPaidPacksAndUnlocksOnly()
	{
		World.Reset();
		World.StartOnTrainPage();
		World.Press("Shop");
		World.Press("Buy2");
		World.Press("UnlockAllTrains");
		// Unpaid, Buy2 and UnlockAllTrains change neither the coins nor the unlocked count.
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		GoogleIAB.MarkPaid("com.euro.train.driving.simulator.boosterpack");
		GoogleIAB.MarkPaid("com.euro.train.driving.simulator.unlocktrains");
		World.Press("Buy2");
		World.Press("UnlockAllTrains");
		// Once paid, Buy2 adds 10000 coins and UnlockAllTrains sets every character of the string.
		Assert.Equal(10000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		Assert.Equal("1111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		World.Press("Close");
		Assert.Contains("TrainSelection | TrainSelection |", World.Screen);
		// With every train unlocked, the unlock-all button image is disabled.
		Assert.False(World.Find<Image>("UnlockAllTrainsButton").enabled);
	}

	[Fact]
	public void InventoryAtStartRestoresUnlockAllInTheMenu()
	{
		World.Reset();
		// Marking unlockall paid before the start grants it during the start with no press,
		// raising both levels and trains to their totals.
		GoogleIAB.MarkPaid("com.euro.train.driving.simulator.unlockall");
		World.Start();
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.Equal(GlobalVariables.iTotalLevels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
		Assert.Equal(GlobalVariables.iTotalTrainsAvalaiable, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		Assert.Contains("MenuScene | Menu |", World.Screen);
	}

	[Fact]
	public void CollectedCountsAreSavedAtTheFirstStartAndReadAtTheNext()
	{
		World.Reset();
		World.Start();
		Assert.Equal(new int[18], PlayerPrefsX.GetIntArray("objCollectedCount"));
		int[] collected = new int[18];
		collected[4] = 7;
		PlayerPrefsX.SetIntArray("objCollectedCount", collected);
		// Reset(true) keeps PlayerPrefs but zeroes GSConfig.objCollectList, so the list after this
		// start can only come from the saved array.
		World.Reset(true);
		World.Start();
		Assert.Equal(collected, GSConfig.objCollectList);
	}

	[Fact]
	public void UnlockRulesWithNoSavedDataRepeatsAndTheCountCap()
	{
		World.Reset();
		World.StartOnTrainPage();
		// Clearing after the page is up makes the calls below run on empty prefs.
		PlayerPrefs.DeleteAll();
		TrainSelectionHandler page = TrainSelectionHandler.Instance;
		Assert.True(page.CheckWhetherTrainUnlocked(1));
		Assert.False(page.CheckWhetherTrainUnlocked(2));
		PlayerPrefs.DeleteAll();
		// On empty prefs, unlocking train 3 keeps train 1's default unlock, giving 1010000000, yet
		// the count becomes 1.
		page.OnUnlockTrain(3);
		Assert.Equal("1010000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		// Unlocking the same train again does not raise the count.
		page.OnUnlockTrain(3);
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		// With the count already at the cap, unlocking train 4 still sets its character but leaves
		// the count at the cap.
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		page.OnUnlockTrain(4);
		Assert.Equal("1011000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		Assert.Equal(GlobalVariables.iTotalTrainsAvalaiable, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
	}

	[Fact]
	public void TheTrainPageSyncsTheUnlockStringAndCountBothWays()
	{
		World.Reset();
		// A full string at start makes the page raise the count to the total.
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, "1111111111");
		World.StartOnTrainPage();
		Assert.Equal(GlobalVariables.iTotalTrainsAvalaiable, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
		World.Reset();
		// A full count at start makes the page write the full string, so train 2 shows Play
		// instead of Buy.
		PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		World.StartOnTrainPage();
		Assert.Equal("1111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
		World.Press("Next");
		Assert.EndsWith("active: Play", World.Screen);
	}
}
