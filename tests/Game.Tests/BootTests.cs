// Boot reaches the title screen, loads settings and slot from the save files, restores purchases.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots through TestScene; a test that needs a second boot keeps the save folder path
/// the first Boot returns and passes it back, so the second run starts from the files
/// SaveGameStatus wrote. Most tests also assert that the title screen exists and that no errors
/// were recorded.
/// </summary>
public class BootTests
{
	[Fact]
	public void BootOpensTheTitleScreen()
	{
		TestScene.Boot();
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Equal("On", Singleton<GameManager>.Instance.GetTextmanager().GetText("on_id"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void SecondBootLoadsTheSavedSettingsAndSlot()
	{
		string save = TestScene.Boot();
		// Slot, coins, music volume and control scheme are all moved off their starting values, so
		// reading them back after the second boot shows they came from the save files.
		TestScene.Status.SetCurrentSave(1);
		TestScene.Status.AddCoins(700);
		TestScene.Status.SetMusicVolume(0f);
		TestScene.Status.SetCurrentControl(true);
		TestScene.Status.SaveGameStatus();

		TestScene.Boot(save);
		Assert.Equal(1, TestScene.Status.GetCurrentSave());
		Assert.Equal(700, TestScene.Status.GetTotalCoins());
		Assert.True(TestScene.Status.GetCurrentControl());
		Assert.Equal(0f, Singleton<GameManager>.Instance.GetSoundManager().GetMusicVolume());
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Empty(TestScene.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MissingOrDamagedSaveStartsFromTheDefaults(bool damaged)
	{
		string save = TestScene.Boot();
		TestScene.Status.AddCoins(700);
		TestScene.Status.SetMusicVolume(0f);
		TestScene.Status.SaveGameStatus();
		foreach (string file in Directory.GetFiles(save, "playerInfo*.dat"))
		{
			if (damaged)
				File.WriteAllBytes(file, File.ReadAllBytes(file).Take(40).ToArray());
			else
				File.Delete(file);
		}

		TestScene.Boot(save);
		Assert.Equal(0, TestScene.Status.GetTotalCoins());
		Assert.Equal(5, TestScene.Status.GetFuel());
		Assert.Equal(1f, TestScene.Status.savedProperties.musicVolume);
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Empty(TestScene.Errors);
	}

	// The billing stand-in answers every purchase count 0 and no code in the tests can change that,
	// so restoring purchases at boot is checked unpaid: nothing is unlocked and no coins are added.
	[Fact]
	public void UnpaidPurchasesRestoreNothing()
	{
		TestScene.Boot();
		TestScene.Status.savedProperties.consumableItems[1] = 1;
		Singleton<GameManager>.Instance.InitaliseIAP();
		Assert.True(TestScene.Status.GetIsAllLocked());
		Assert.All(TestScene.Status.GetLockedLevelSpecialStatus(), Assert.True);
		Assert.Empty(TestScene.Status.GetDoneSpecialLevels());
		Assert.Equal(0, TestScene.Status.GetTotalCoins());
	}

	[Fact]
	public void SavedUnlockAllOpensTheSpecialLevelsAtBoot()
	{
		string save = TestScene.Boot();
		TestScene.Status.SetIsAllLocked(false);
		TestScene.Status.SaveGameStatus();

		TestScene.Boot(save);
		Assert.All(TestScene.Status.GetLockedLevelSpecialStatus(), Assert.False);
		// 9 is the expected number of special levels, matching the 8 still locked plus the 1
		// bought in GameStatusTests.
		Assert.Equal(9, TestScene.Status.GetDoneSpecialLevels().Count);
	}
}
