/*
 * Drives the menu scene through World and checks three things after each step: the one-line text
 * from World.Screen, the saved PlayerPrefs, and the log captured in World.Output. Each test starts
 * with World.Reset, which clears saved data, paid products and statics, and the tests are not run
 * in parallel because that state is static. Purchases are granted only once GoogleIAB.MarkPaid has
 * named the product. So each purchase test presses once while unpaid, checks that nothing changed,
 * then marks the product paid and presses again.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Each product id is this prefix plus a pack name, and a press is granted only after the full
	/// id is marked paid.
	/// </summary>
	const string sProductPrefix = "com.euro.train.driving.simulator.";

	[Fact]
	public void StartShowsTheMenuAsksForAnAdAndTakesInputAfterTheIntro()
	{
		World.Reset();
		// A saved sound value of 1 shows the SoundOff icon. The Settings test agrees: one press
		// moves the cleared value to 1 and the icon to SoundOff.
		PlayerPrefs.SetInt(GlobalVariables.sSoundsString, 1);
		World.Start();
		Assert.False(World.Find<Canvas>("StorePage").enabled);
		// The menu logs a pop-up ad request tagged Menu, and the next test shows that the NoAdsBuy
		// flag stops it.
		Assert.Contains("MainActivity.ShowPopUpAds(Menu)", World.Output.ToString());
		// Equal pins the whole screen line: scene, panel, page, remove-ads button state and sound
		// icon, separated by pipes.
		Assert.Equal("MenuScene | Menu | page: MenuPage | remove-ads button shown | sound icon SoundOff", World.Screen);
	}

	[Fact]
	public void StartAfterNoAdsWasBoughtHidesTheRemoveAdsButtonAndAsksForNoAd()
	{
		World.Reset();
		// NoAdsBuy is the key that a paid NoAds press writes, so setting it here stands for an
		// earlier purchase.
		PlayerPrefs.SetInt("NoAdsBuy", 1);
		World.Start();
		Assert.Contains("remove-ads button hidden", World.Screen);
		Assert.DoesNotContain("ShowPopUpAds", World.Output.ToString());
	}

	[Fact]
	public void ButtonsAreIgnoredUntilTheIntroEnds()
	{
		World.Reset();
		Scenes.Start();
		// Only 1 unit of the intro is run, so the press lands while the intro is still going,
		// whereas World.Start runs 10.
		EngineLoop.Run(1);
		Scenes.Press("Settings");
		// Running on after the press would reveal a delayed effect, but the page must still be
		// MenuPage.
		EngineLoop.Run(3);
		Assert.Contains("page: MenuPage |", World.Screen);
	}

	[Fact]
	public void SettingsFlipTheSoundAndShowCredits()
	{
		World.Reset();
		World.Start();
		World.Press("Settings");
		Assert.Contains("MenuScene | Settings | page: SettingsPage |", World.Screen);
		// Sounds toggles the saved value, from the cleared 0 to 1 and then back to 0.
		World.Press("Sounds");
		Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
		Assert.Contains("sound icon SoundOff", World.Screen);
		World.Press("Sounds");
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
		// The first Credits press hides the settings background and the Promo image, and the
		// second shows the background again.
		World.Press("Credits");
		Assert.False(World.Find<Image>("SettingsBG").enabled);
		Assert.False(World.Find<Image>("Promo").enabled);
		World.Press("Credits");
		Assert.True(World.Find<Image>("SettingsBG").enabled);
		World.Press("Menu");
		Assert.Contains("MenuScene | Menu | page: MenuPage |", World.Screen);
	}

	[Fact]
	public void StoreSwitchesPagesAndGrantsACoinPackOnlyWhenPaid()
	{
		World.Reset();
		World.Start();
		World.Press("Store");
		Assert.Contains("Store | page: StorePage |", World.Screen);
		Assert.EndsWith("store arrows: Next", World.Screen);
		World.Press("NextStore");
		// After NextStore only the Prev arrow shows, and its text keeps a trailing space.
		Assert.EndsWith("store arrows: Prev ", World.Screen);
		World.Press("PrevStore");
		Assert.EndsWith("store arrows: Next", World.Screen);
		// While minipack is unpaid, Buy1 leaves the coins at 0. Once it is paid, the same press
		// adds 5000.
		World.Press("Buy1");
		Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		GoogleIAB.MarkPaid(sProductPrefix + "minipack");
		World.Press("Buy1");
		Assert.Equal(5000, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
		World.Press("Close");
		Assert.Contains("MenuScene | Menu | page: MenuPage |", World.Screen);
	}

	[Fact]
	public void PaidNoAdsIsSavedAndHidesTheRemoveAdsButton()
	{
		World.Reset();
		World.Start();
		// An unpaid NoAds press leaves the remove-ads button shown.
		World.Press("NoAds");
		Assert.Contains("remove-ads button shown", World.Screen);
		GoogleIAB.MarkPaid(sProductPrefix + "noads");
		World.Press("NoAds");
		Assert.Equal(1, PlayerPrefs.GetInt("NoAdsBuy"));
		Assert.Contains("remove-ads button hidden", World.Screen);
	}

	[Fact]
	public void RestoreOfAPaidProductGrantsItAndReportsSuccess()
	{
		World.Reset();
		World.Start();
		World.Press("Store");
		// Restore with nothing paid leaves the UnlockAllLevels text empty.
		World.Press("restore");
		Assert.Equal(string.Empty, World.Find<ButtonVisibilityForShopAndChangeText>("UnlockAllLevels")._text.text);
		GoogleIAB.MarkPaid(sProductPrefix + "unlocklevels");
		// With unlocklevels paid, restore sets the unlocked level count to iTotalLevels and fills
		// in both texts.
		World.Press("restore");
		Assert.Equal(GlobalVariables.iTotalLevels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
		Assert.Equal("Restore", World.Find<ButtonVisibilityForShopAndChangeText>("AdsText")._text.text);
		Assert.Equal("Unlock All Levels", World.Find<ButtonVisibilityForShopAndChangeText>("UnlockAllLevels")._text.text);
	}

	[Fact]
	public void ExitPopUpClosesOnPlayOnAndTheBackKeyAndQuitsOnExit()
	{
		World.Reset();
		World.Start();
		bool quit = false;
		System.Action onQuit = () => quit = true;
		// The handler is removed in finally so that this static event does not carry into later
		// tests.
		Application.quitting += onQuit;
		try
		{
			World.Press("UnityBackButton");
			Assert.Contains("ExitPopUp | page: ExitPopUp |", World.Screen);
			World.Press("PlayOn");
			Assert.Contains("Menu | page: MenuPage |", World.Screen);
			// The first back key opens the pop-up and the second closes it, so the game ends on
			// the menu without quitting.
			World.Press("UnityBackButton");
			World.Press("UnityBackButton");
			Assert.Contains("Menu | page: MenuPage |", World.Screen);
			Assert.False(quit);
			World.Press("UnityBackButton");
			World.Press("Exit");
			Assert.True(quit);
		}
		finally
		{
			Application.quitting -= onQuit;
		}
	}

	[Fact]
	public void ServicesReachTheAndroidSide()
	{
		World.Reset();
		World.Start();
		foreach (string button in new[] { "MoreGames", "Leaderboard", "Achievement", "SignIn", "Settings", "Promo" })
			World.Press(button);
		// Each call is matched up to its opening parenthesis, so arguments are not checked.
		foreach (string method in new[] { "MoreGames", "ShowLeaderboard", "ShowAchievement", "SignIn", "PromoCode" })
			Assert.Contains("AndroidJavaClass com.example.passmsg.MainActivity." + method + "(", World.Output.ToString());
	}
}
