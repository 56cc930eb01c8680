// The menus, reached as a player does, by taps through the game's input manager.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Text the info popup shows when a store tap doesn't complete a purchase.
	/// </summary>
	const string Failed = "Purchase failed. Please try again later.";

	static GameStatus S { get { return TestScene.Status; } }

	/// <summary>
	/// True when an object of that name is found in the scene.
	/// </summary>
	static bool On(string name) { return TestScene.Find(name) != null; }

	static void Taps(params string[] names) { foreach (string name in names) TestScene.Tap(name); }

	/// <summary>
	/// Waits two seconds after the key press so the screen it leads to is in place.
	/// </summary>
	static void Escape() { StandIn.PressKey(KeyCode.Escape); StandIn.Seconds(2); }

	// Slot 0 at that level with that fuel and coins (and what more sets), opened from the title screen.
	static string ToLevelSelect(int level, int fuel, int coins, Action more = null)
	{
		// Boot returns the save handle. The values are set, more runs, and everything is saved
		// before slot 0 is chosen, so loading the slot brings them back.
		string save = TestScene.Boot();
		S.SetCurrentLevel(level);
		S.SetFuel(fuel);
		S.SetTotalCoins(coins);
		// Runs after fuel and coins are set, so it can add to them or override them.
		more?.Invoke();
		S.SaveGameStatus();
		Taps("PlayButton_TitleScreen", "Save_0");
		return save;
	}

	/// <summary>
	/// Selects each level and marks it done, leaving the last one given as the selected level;
	/// callers select again when they need another.
	/// </summary>
	static void Done(params int[] levels) { foreach (int l in levels) { S.SetSelectedLevel(l); S.SetDoneCurrentLevelStatus(true); } }

	static Transform Child(string parent, string name) { return TestScene.Find(parent).transform.FindChild(name); }

	/// <summary>
	/// Reads the progress text under the slot's InfoHolder child.
	/// </summary>
	static string Progress(int slot) { return Child("Save_" + slot, "InfoHolder").FindChild("ProgressNrText").GetComponent<TextMesh>().text; }

	/// <summary>
	/// Name of the sprite on the first child of Level_i, which is how the level select shows a
	/// level's state.
	/// </summary>
	static string LevelSprite(int i) { return TestScene.Find("Level_" + i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name; }

	static string UpgradeText(string upgrade) { return Child(upgrade, "Upgrade_InfoText").GetComponent<TextMesh>().text; }

	// A paying store: the failure listeners are held back during the tap, then the purchase completes.
	static void TapPaid(string button, string item)
	{
		// Reflection on Unibiller's private static delegates: onPurchaseFailed is cleared during
		// the tap so no failure reaches the screen, and is restored after.
		const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
		FieldInfo failed = typeof(Unibiller).GetField("onPurchaseFailed", hidden);
		object listeners = failed.GetValue(null);
		failed.SetValue(null, null);
		TestScene.Tap(button);
		failed.SetValue(null, listeners);
		// The completion delegate is invoked with the purchasable item whose Id matches; First
		// throws if no item has that Id.
		var complete = (Action<Unibill.PurchaseEvent>)typeof(Unibiller).GetField("onPurchaseCompleteEvent", hidden).GetValue(null);
		complete(new Unibill.PurchaseEvent(Unibiller.AllPurchasableItems.First(i => i.Id == item)));
		StandIn.Seconds(2);
	}

	[Fact]
	public void Title_PlayOpensTheSlotsAndBack_AchievementsItsScreen()
	{
		TestScene.Boot();
		TestScene.Tap("PlayButton_TitleScreen");
		Assert.True(On("SelectCharacter"));
		TestScene.Tap("BackButton_SelectCharacter");
		Assert.True(On("TitleScreen"));
		TestScene.Tap("Achievements_TitleScreen");
		Assert.True(On("AchievementsScreen"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void Title_BackOrEscapeAsksToExit_NoCloses_YesQuits()
	{
		TestScene.Boot();
		TestScene.Tap("BackButton_TitleScreen");
		Assert.True(On("ExitConfirmation_Popup"));
		TestScene.Tap("NoButton_ConfirmationPopup");
		Assert.False(On("ExitConfirmation_Popup"));
		Escape();
		Assert.False(StandIn.QuitRequested);
		TestScene.Tap("YesButton_ConfirmationPopup");
		Assert.True(StandIn.QuitRequested);
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void SaveSlots_ShowProgress_ChoosingOneLoadsItIntoLevelSelect()
	{
		TestScene.Boot();
		// Only slot 2 gets progress (level 0 with 3 stars, 700 coins). Slot 0 is made current
		// again, so slots 0 and 1 show 0.00 % and slot 2 shows 1.85 %.
		S.SetCurrentSave(2);
		S.SetSelectedLevel(0);
		S.SetStarsAchievedPerLevel(3);
		S.SetTotalCoins(700);
		S.SaveGameStatus();
		S.SetCurrentSave(0);
		TestScene.Tap("PlayButton_TitleScreen");
		Assert.Equal(new[] { "0.00 %", "0.00 %", "1.85 %" }, new[] { 0, 1, 2 }.Select(Progress));
		TestScene.Tap("Save_2");
		Assert.True(On("SelectLevel"));
		// Choosing slot 2 makes it current and shows its 700 coins in level select.
		Assert.Equal(2, S.GetCurrentSave());
		Assert.Equal("700 $", TestScene.Text("MoneyText"));
		Assert.Empty(TestScene.Errors);
	}

	// Deleting the slot in use must also drop it from memory, or leaving the screen saves it back.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void SaveSlots_DeleteAsks_ThenClearsTheSlotForGood(int current)
	{
		// Slot 1 holds the progress. The rows make slot 0 or slot 1 the one in use when it is
		// deleted.
		string save = TestScene.Boot();
		S.SetCurrentSave(1);
		S.SetSelectedLevel(0);
		S.SetStarsAchievedPerLevel(3);
		S.SaveGameStatus();
		S.SetCurrentSave(current);
		Taps("PlayButton_TitleScreen", "Delete_1");
		Assert.True(On("AreYouSure_Popup"));
		// Cancel leaves slot 1's progress as it was.
		TestScene.Tap("CancelButton_AreYouSurePopup");
		Assert.Equal("1.85 %", Progress(1));
		Taps("Delete_1", "YesButton_AreYouSurePopup");
		Assert.False(On("AreYouSure_Popup"));
		Assert.Equal("0.00 %", Progress(1));
		// The screen is left after the delete; the reboot then checks that slot 1 still has 0
		// stars.
		TestScene.Tap("BackButton_SelectCharacter");
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(0, S.GetTotalStars(1));
	}

	[Fact]
	public void LevelSelect_ShowsLevelStates_AndTheChosenLevel_LockedWorldsStayShut()
	{
		// Levels 0 to 3 are done, level 2 is selected with 2 stars, and the current level is 4, so
		// the title reads Level 5: index 4 is shown as 5.
		ToLevelSelect(4, 5, 0, () => { Done(0, 1, 2, 3); S.SetSelectedLevel(2); S.SetStarsAchievedPerLevel(2); });
		Assert.Equal("Level 5", TestScene.Text("MissionTitle_Text"));
		TestScene.Tap("Level_2");
		// Expected states for levels 0 to 6: 0, 1 and 3 done, 2 selected, 4 available, 5 locked
		// and 6 special.
		Assert.Equal(new[] { "level_done", "level_done", "level_selected", "level_done", "level_available", "level_locked", "level_special" }, Enumerable.Range(0, 7).Select(LevelSprite));
		Assert.Equal(new[] { "Level 3", "$0 / 1500" }, new[] { TestScene.Text("MissionTitle_Text"), TestScene.Text("Coins_Text") });
		// Two star icons of three for the 2 stars of level 2, and the coin text reads $0 / 1500.
		Assert.Equal(new[] { true, true, false }, new[] { 0, 1, 2 }.Select(i => On("Icon_Star" + i)));
		// Program.Tap is expected to report false for the locked Level_5.
		Assert.False(Program.Tap("Level_5"));

		TestScene.Tap("World_1");
		// World_1 shows the unlock message. Taps on Level_0 there are expected to return false,
		// and Level_6 must not open the buy popup.
		Assert.Equal("You need to finish Alaska \nmissions to unlock \nthis world!", TestScene.Text("MissionInfo_Text"));
		Assert.False(Program.Tap("Level_0"));
		TestScene.Tap("Level_6");
		Assert.False(On("BuyLevelSpecial_Popup"));

		TestScene.Tap("BackButton_NavBar");
		Assert.True(On("SelectCharacter"));
		Assert.Empty(TestScene.Errors);
	}

	// Next shows a world's story once, before its first level (Close opens the level).
	[Theory]
	[InlineData(0, "Welcome to Alaska.")]
	[InlineData(22, "Welcome to Chicago.")]
	public void Next_ShowsTheWorldsStoryTheFirstTime_ThenGoesStraightToTheLevel(int level, string story)
	{
		string save = ToLevelSelect(level, 5, 0);
		int loaded = 0;
		// Counts interface loads; Next must cause exactly one, the story screen.
		Singleton<GameManager>.Instance.GetAssetLoader().onInterfaceWasLoaded += name => loaded++;
		TestScene.Tap("NextButton_SelectLevel");
		Assert.StartsWith(story, TestScene.Text("StoryText"));
		Assert.Equal(1, loaded);
		TestScene.Tap("CloseButton_Story");
		Assert.Equal("Level" + level, Application.loadedLevelName);
		Assert.Empty(TestScene.Errors);

		// After a reboot, Next must skip the story and load the level, so the story having been
		// shown is saved.
		TestScene.Boot(save);
		Taps("PlayButton_TitleScreen", "Save_0", "NextButton_SelectLevel");
		Assert.False(On("Story"));
		Assert.Equal("Level" + level, Application.loadedLevelName);
	}

	// A locked special level chosen and cancelled leaves the level shown before it as the one Next checks.
	[Theory]
	[InlineData(3, "Level_3", "Garage")]
	[InlineData(4, "Level_3", "Level3")]
	[InlineData(4, "Level_4", "Level4")]
	[InlineData(3, "Level_6 CancelButton_CancelLevelSpecial", "Garage")]
	public void Next_OpensTheGarageOnlyForANewUpgradeNotYetPlayed(int current, string chosen, string scene)
	{
		// The story screen state is set to 0 and every level before the current one is marked
		// done.
		ToLevelSelect(current, 5, 0, () => { S.SetStoryScreen(0); Done(Enumerable.Range(0, current).ToArray()); });
		// chosen may hold several button names separated by spaces; they are tapped in order.
		Taps(chosen.Split(' '));
		TestScene.Tap("NextButton_SelectLevel");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(scene == "Garage", On("Upgrades"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void NavBar_ShowsCoinsAndFuel_GasOpensRefill_ShopOpensTheShop()
	{
		ToLevelSelect(0, 3, 700);
		Assert.Equal("700 $", TestScene.Text("MoneyText"));
		// Fuel 3 shows three full and two empty of the five fuel sprites.
		Assert.Equal("fuel_full fuel_full fuel_full fuel_empty fuel_empty", string.Join(" ", Enumerable.Range(0, 5).Select(i => TestScene.Find("Fuel" + i).GetComponent<SpriteRenderer>().sprite.name)));
		Assert.False(On("TimeToRefill"));
		TestScene.Tap("GasButton_NavBar");
		Assert.True(On("Refill_Popup"));
		Taps("CloseButton_RefillPopUp", "ShopButton_NavBar");
		Assert.True(On("Shop"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void OutOfFuel_NavBarShowsTimeToNextFuel_NextOpensRefillNotTheLevel()
	{
		ToLevelSelect(0, 0, 0);
		Assert.False(On("Fuel0"));
		// With no fuel the countdown reads 29:5x, a wait just under 30 minutes less the seconds
		// passed since boot.
		Assert.Matches("^29:5[0-9]$", TestScene.Text("TimeToShowText"));
		TestScene.Tap("NextButton_SelectLevel");
		Assert.True(On("Refill_Popup"));
		Assert.False(On("Story"));
		Taps("CloseButton_RefillPopUp", "Level_0");
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void Refill_WithEnoughCoins_FillsTheTankAndSaves_NextThenPlays()
	{
		string save = ToLevelSelect(0, 0, 2000);
		// pack5 costs 2000: coins go from 2000 to 0, fuel to 5 (Fuel4 shown), and the popup
		// closes.
		Taps("NextButton_SelectLevel", "pack5");
		Assert.False(On("Refill_Popup"));
		Assert.Equal("0 $", TestScene.Text("MoneyText"));
		Assert.True(On("Fuel4"));
		Assert.False(On("TimeToRefill"));
		TestScene.Tap("NextButton_SelectLevel");
		Assert.True(On("Story"));
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(new[] { 5, 0 }, new[] { S.GetFuel(), S.GetTotalCoins() });
	}

	[Fact]
	public void Refill_WithoutEnoughCoins_OffersTheShop()
	{
		// 1999 is one coin short: pack5 is hidden, the not-enough-money text and the shop button
		// show, and fuel and coins stay as they were.
		ToLevelSelect(0, 0, 1999);
		Taps("GasButton_NavBar", "pack5");
		Assert.True(On("ShopButton_RefillPopup"));
		Assert.False(On("pack5"));
		Assert.True(TestScene.Find("NotEnoughMoneyText").GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { 0, 1999 }, new[] { S.GetFuel(), S.GetTotalCoins() });
		TestScene.Tap("ShopButton_RefillPopup");
		Assert.True(On("Shop"));
		Assert.False(On("Refill_Popup"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void Shop_ShowsPrices_UnpaidPurchasesShowTheFailedText_BackToLevelSelect()
	{
		ToLevelSelect(0, 5, 0);
		TestScene.Tap("ShopButton_NavBar");
		Assert.Equal(new[] { "$0.99", "$9.99" }, new[] { TestScene.Text("Pack1PriceText"), TestScene.Text("Pack4PriceText") });
		// Tapped without TapPaid, each purchase shows the failed text; unlock-all leaves every
		// special level locked.
		foreach (string item in new[] { "pack1", "unlockallspeciallevels" })
		{
			TestScene.Tap(item);
			Assert.Equal(Failed, TestScene.Text("ShowText"));
			TestScene.Tap("CloseButton_InfoPopUp");
		}
		Assert.True(S.GetIsAllLocked());
		TestScene.Tap("BackButton_NavBar");
		Assert.True(On("SelectLevel"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void Shop_PaidUnlockAllOpensEverySpecialLevel()
	{
		string save = ToLevelSelect(0, 5, 0);
		TestScene.Tap("ShopButton_NavBar");
		// Here the button's name and the store item's Id are the same string.
		TapPaid("unlockallspeciallevels", "unlockallspeciallevels");
		Assert.Equal("Purchase successful.", TestScene.Text("ShowText"));
		Taps("CloseButton_InfoPopUp", "BackButton_NavBar", "Level_6");
		Assert.False(On("BuyLevelSpecial_Popup"));
		Assert.Equal("level_special_selected", LevelSprite(6));
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.False(S.GetIsAllLocked());
	}

	// A locked special level asks to be bought; Cancel keeps the level shown before it as the one Next plays.
	[Fact]
	public void BuySpecialLevel_ShowsItsPrice_UnpaidBuyFails_CancelKeepsTheLevelBefore()
	{
		// Level 6 is a locked special level priced at $0.99. The unpaid buy fails, and after
		// Cancel it stays locked while Next plays Level0.
		ToLevelSelect(0, 5, 0);
		TestScene.Tap("Level_6");
		Assert.Equal("$0.99", TestScene.Text("SpecialPriceText"));
		TestScene.Tap("BuyButton_BuyLevelSpecial");
		Assert.Equal(Failed, TestScene.Text("ShowText"));
		Taps("CloseButton_InfoPopUp", "Level_6", "CancelButton_CancelLevelSpecial");
		Assert.False(On("BuyLevelSpecial_Popup"));
		Assert.True(S.GetLockedLevelStatus(6));
		Taps("NextButton_SelectLevel", "CloseButton_Story");
		Assert.Equal("Level0", Application.loadedLevelName);
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void BuySpecialLevel_PaidUnlocksAndSavesThatLevel()
	{
		string save = ToLevelSelect(0, 5, 0);
		TestScene.Tap("Level_6");
		// unlockspecial0 unlocks level 6 only: level 13 keeps the plain special sprite and stays
		// locked after a reboot.
		TapPaid("BuyButton_BuyLevelSpecial", "unlockspecial0");
		Assert.Equal("Purchase successful.", TestScene.Text("ShowText"));
		Taps("CloseButton_InfoPopUp", "Level_6");
		Assert.False(On("BuyLevelSpecial_Popup"));
		Assert.Equal(new[] { "level_special_selected", "level_special" }, new[] { LevelSprite(6), LevelSprite(13) });
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.False(S.GetLockedLevelStatus(6));
		Assert.True(S.GetLockedLevelStatus(13));
	}

	[Fact]
	public void Garage_BuyingAnUpgradeTakesItsCoinsAndSavesIt()
	{
		// At level 3 with 1500 coins, upgrade 1 costs 1000. Cancel first changes nothing, then the
		// buy leaves 500 and the saved price of upgrade 1 becomes 0.
		string save = ToLevelSelect(3, 5, 1500);
		TestScene.Tap("NextButton_SelectLevel");
		Assert.Equal(new[] { "owned", "1000", "Locked" }, new[] { "Upgrade_0_owned", "Upgrade_1_available", "Upgrade_2_locked" }.Select(UpgradeText));
		TestScene.Tap("ColliderUpgrade_Upgrade_1_available");
		Assert.Equal("1000", TestScene.Text("BuyPopupInfoText"));
		Taps("CancelButton_BuyPopup", "ColliderUpgrade_Upgrade_1_available", "BuyButton_BuyPopup");
		Assert.Equal("500 $", TestScene.Text("MoneyText"));
		Assert.True(On("Upgrade_1_owned"));
		TestScene.Tap("PlayButton_Upgrades");
		// With the upgrade owned, Play goes to the story without a confirmation.
		Assert.False(On("Confirmation_Popup"));
		Assert.True(On("Story"));
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(new[] { 500, 0 }, new[] { S.GetTotalCoins(), S.GetAvailablePrices(1)[1] });
	}

	[Fact]
	public void Garage_NotEnoughMoney_PopupGoesBackOrToTheShop_PlayWithoutTheUpgradeAsks()
	{
		// With 500 coins upgrade 1 shows as not affordable and the locked upgrade 2 opens no
		// popup; Play without the upgrade asks for confirmation.
		ToLevelSelect(3, 5, 500);
		TestScene.Tap("NextButton_SelectLevel");
		TestScene.Tap("ColliderUpgrade_Upgrade_2_locked");
		Assert.False(On("Buy_Popup"));
		TestScene.Tap("ColliderUpgrade_Upgrade_1_notEnoughMoney");
		Assert.True(On("BuyAccesory_Popup"));
		TestScene.Tap("LevelSelectButton_BuyAccesoryPopup");
		Assert.False(On("BuyAccesory_Popup"));
		TestScene.Tap("PlayButton_Upgrades");
		Assert.Equal("You need an upgrade for this level. Play anyway?", TestScene.Text("ConfirmationPopupInfoText"));
		Taps("CloseButton_ConfirmationPopup", "ColliderUpgrade_Upgrade_1_notEnoughMoney", "ShopButton_BuyAccesoryPopup");
		Assert.True(On("Shop"));
		TestScene.Tap("BackButton_NavBar");
		// Back from the shop returns to the garage, and Back again returns to level select.
		Assert.True(On("Upgrades"));
		TestScene.Tap("BackButton_NavBar");
		Assert.True(On("SelectLevel"));
		Assert.Empty(TestScene.Errors);
	}

	/// <summary>
	/// The music, sound, vibrate and control texts, in that order.
	/// </summary>
	static string[] SettingsTexts() { return new[] { "MusicStatusText", "SoundStatusText", "VibrateStatusText", "ControlText" }.Select(TestScene.Text).ToArray(); }

	/// <summary>
	/// One touch is present during the tap, so settings open as on a touch screen. The list is
	/// cleared so later taps see no touch.
	/// </summary>
	static void OpenSettingsOnATouchScreen()
	{
		StandIn.Touches.Add(new Touch());
		TestScene.Tap("SettingsButton_TitleScreen");
		StandIn.Touches.Clear();
	}

	[Fact]
	public void Settings_TogglesShowAndAreSavedForTheNextLaunch()
	{
		string save = TestScene.Boot();
		OpenSettingsOnATouchScreen();
		Assert.Equal(new[] { "On", "On", "On", "Arrow Buttons" }, SettingsTexts());
		// Each toggle is tapped once, flipping all four settings.
		Taps("MusicButton_Settings", "SoundButton_Settings", "VibrateButton_Settings", "ControlButton_Settings");
		Assert.Equal(new[] { "Off", "Off", "Off", "Steering Wheel" }, SettingsTexts());
		TestScene.Tap("CloseButton_Settings");
		Assert.True(On("TitleScreen"));
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		// After the reboot the saved music Off shows as volume 0.
		Assert.Equal(0f, Singleton<GameManager>.Instance.GetSoundManager().GetMusicVolume());
		OpenSettingsOnATouchScreen();
		Assert.Equal(new[] { "Off", "Off", "Off", "Steering Wheel" }, SettingsTexts());
	}

	[Fact]
	public void Settings_OnAPcControlsAndVibrateAreShut_ResetClearsTheTimers_EscapeToTitle()
	{
		TestScene.Boot();
		string fuelTimer = ReplayBonusManager.saveNameFuel[0];
		S.SetFuel(4);
		// Fuel 4 with slot 0's fuel timer stamped 29 minutes ago, as a binary DateTime string.
		PlayerPrefs.SetString(fuelTimer, DateTime.Now.AddMinutes(-29).ToBinary().ToString());
		TestScene.Tap("SettingsButton_TitleScreen");
		// Opened without a touch, taps on the control and vibrate buttons are expected to return
		// false, and the control stays Arrow Buttons.
		Assert.False(Program.Tap("ControlButton_Settings"));
		Assert.False(Program.Tap("VibrateButton_Settings"));
		Assert.Equal("Arrow Buttons", TestScene.Text("ControlText"));
		TestScene.Tap("ResetButton_Settings");
		// Reset restamps the timer to within the last minute.
		Assert.True(DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(fuelTimer))) > DateTime.Now.AddMinutes(-1));
		Escape();
		Assert.True(On("TitleScreen"));
		Assert.Empty(TestScene.Errors);
	}
}
