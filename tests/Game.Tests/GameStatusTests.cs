using System.Linq;
using Xunit;

public class GameStatusTests
{
	static GameStatus Boot()
	{
		TestScene.Boot();
		return TestScene.Status;
	}

	// LevelManager sets the stars won; replaying worse keeps the best, the total counts only the gain, a 3-star level once.
	[Fact]
	public void Stars_KeepTheBestPerLevel_AndTheTotalCountsOnlyTheGain()
	{
		GameStatus status = Boot();
		status.SetSelectedLevel(3);
		status.SetStarsAchievedPerLevel(2);
		status.SetStarsAchievedPerLevel(1);
		Assert.Equal(2, status.GetStarsAchievedPerLevel(3));
		status.SetStarsAchievedPerLevel(3);
		status.SetStarsAchievedPerLevel(3);
		status.SetSelectedLevel(4);
		status.SetStarsAchievedPerLevel(1);
		Assert.Equal(3, status.GetStarsAchievedPerLevel(3));
		Assert.Equal(4, status.GetTotalStars());
		Assert.Equal(1, status.GetTotalLevelsWith3Stars());
	}

	// The slot screen shows each slot's stars (read from its save) out of all the stars of the game.
	[Fact]
	public void SlotScreen_ShowsEachSlotsStarsAsPercentOfAllStars()
	{
		GameStatus status = Boot();
		status.SetCurrentSave(2);
		status.SetSelectedLevel(0);
		status.SetStarsAchievedPerLevel(3);
		status.SaveGameStatus();
		status.SetCurrentSave(0);
		TestScene.Tap("PlayButton_TitleScreen");
		string Progress(int slot) => TestScene.Find("Save_" + slot).transform.FindChild("InfoHolder").FindChild("ProgressNrText").GetComponent<UnityEngine.TextMesh>().text;
		Assert.Equal("0.00 %", Progress(0));
		Assert.Equal("1.85 %", Progress(2));
	}

	// LevelManager opens worlds 2 and 3 at these star counts: they must be reachable by the normal levels before
	// (special levels give no stars), all the stars make 100 %, and no level is of two kinds (LevelManager logs an error).
	[Fact]
	public void WorldStarThresholds_AreReachable_AndLevelKindsDoNotOverlap()
	{
		GameStatus status = Boot();
		int[] special = status.GetSpecialLevelsLevelSelect();
		int MaxStars(int levels) => 3 * Enumerable.Range(0, levels).Count(l => !special.Contains(l));
		Assert.InRange(status.totalStarsToUnlockWorld2, 1, MaxStars(status.totalLevelsPerWorld));
		Assert.InRange(status.totalStarsToUnlockWorld3, status.totalStarsToUnlockWorld2 + 1, MaxStars(2 * status.totalLevelsPerWorld));
		Assert.Equal(MaxStars(status.nrOfTotalleveles + 1), status.totalStarsAllGame);
		int[] kinds = special.Concat(status.GetCheckPointsLevels()).Concat(status.GetLastHourDistribution()).Concat(status.GetConvoiLevels()).ToArray();
		Assert.Equal(kinds.Length, kinds.Distinct().Count());
		Assert.Equal(special.Select(l => l - 1), status.GetBeforeSpecialLevels());
		status.SetCurrentLevel(status.totalLevelsPerWorld);
		Assert.Equal(1, status.GetCurrentWorld());
	}

	// RefillPopUp adds 5 and FuelBonusManager what was earned away: the tank never holds more than 5.
	[Theory]
	[InlineData(0, 5, 5)]
	[InlineData(3, 5, 5)]
	[InlineData(2, 1, 3)]
	public void AddFuel_IsCappedAtFive(int fuel, int added, int expected)
	{
		GameStatus status = Boot();
		status.SetFuel(fuel);
		status.AddFuel(added);
		Assert.Equal(expected, status.GetFuel());
	}

	// Choosing a slot loads that slot: a new one starts with 5 fuel, no coins, level 1 open and level 2 locked.
	[Fact]
	public void SetCurrentSave_LoadsThatSlotsProgress()
	{
		GameStatus status = Boot();
		status.AddCoins(2500);
		status.AddCoins(-2000);
		status.SetFuel(1);
		status.SetLockedLevelStatus(false, 1);
		status.SaveGameStatus();
		status.SetCurrentSave(1);
		Assert.Equal(1, status.GetCurrentSave());
		Assert.Equal(new object[] { 0, 5, false, true }, new object[] { status.GetTotalCoins(), status.GetFuel(), status.GetLockedLevelStatus(0), status.GetLockedLevelStatus(1) });
		status.SetCurrentSave(0);
		Assert.Equal(new object[] { 500, 1, false }, new object[] { status.GetTotalCoins(), status.GetFuel(), status.GetLockedLevelStatus(1) });
	}

	// Delete on the slot screen empties that slot only; deleting the loaded slot empties what is in play too.
	[Fact]
	public void ClearSave_EmptiesOnlyThatSlot()
	{
		GameStatus status = Boot();
		foreach (int slot in new[] { 1, 0 })
		{
			status.SetCurrentSave(slot);
			status.SetSelectedLevel(slot);
			status.SetStarsAchievedPerLevel(2);
			status.AddCoins(900);
			status.SaveGameStatus();
		}
		status.ClearSave(1);
		Assert.Equal(0, status.GetTotalStars(1));
		Assert.Equal(2, status.GetTotalStars());
		status.ClearSave(0);
		Assert.Equal(0, status.GetTotalStars());
		Assert.Equal(0, status.GetTotalCoins());
	}

	// GameManager.clearData: the settings go back to their defaults, slot 0 is loaded, and every slot is empty.
	[Fact]
	public void ClearAllSave_ResetsTheSettingsAndEverySlot()
	{
		GameStatus status = Boot();
		for (int slot = 0; slot < 3; slot++)
		{
			status.SetCurrentSave(slot);
			status.SetSelectedLevel(0);
			status.SetStarsAchievedPerLevel(1);
			status.SaveGameStatus();
		}
		status.SetCurrentControl(true);
		status.SetMusicVolume(0.2f);
		status.SaveGameStatus();
		status.ClearAllSave();
		Assert.Equal(0, status.GetCurrentSave());
		Assert.False(status.GetCurrentControl());
		Assert.Equal(1f, status.savedProperties.musicVolume);
		Assert.All(Enumerable.Range(0, 3), slot => Assert.Equal(0, status.GetTotalStars(slot)));
	}

	// LevelManager marks a finished level done; a special one joins the done special levels (that the timer may unlock again), once.
	[Fact]
	public void FinishingASpecialLevel_AddsItOnceToTheDoneSpecialLevels()
	{
		GameStatus status = Boot();
		foreach (int level in new[] { 5, 6, 6 })
		{
			status.SetSelectedLevel(level);
			status.SetDoneCurrentLevelStatus(true);
		}
		Assert.True(status.GetDoneLevelStatus(5));
		Assert.Equal(new[] { 6 }, status.GetDoneSpecialLevels());
	}

	// Special levels start locked; unlocking opens them all; locking again (LevelManager) spares the ones bought one by one.
	[Fact]
	public void LockingSpecialLevels_SparesTheOnesBoughtOneByOne()
	{
		GameStatus status = Boot();
		Assert.DoesNotContain(false, status.GetLockedLevelSpecialStatus());
		status.SetLockedLevelSpecialStatus();
		Assert.DoesNotContain(true, status.GetLockedLevelSpecialStatus());
		status.SetSpecialLevelsUnlockedFromInapps(13);
		status.SetLockedLevelSpecialStatus(true);
		Assert.False(status.GetLockedLevelStatus(13));
		Assert.Equal(8, status.GetLockedLevelSpecialStatus().Count(l => l));
	}

	// The unlock-all pack is a general setting: any slot loaded after it has every special level open and done.
	[Fact]
	public void UnlockAllPack_OpensTheSpecialLevelsOfEverySlotLoaded()
	{
		GameStatus status = Boot();
		status.SetIsAllLocked(false);
		status.SaveGameStatus();
		status.SetCurrentSave(1);
		Assert.DoesNotContain(true, status.GetLockedLevelSpecialStatus());
		Assert.Equal(status.GetSpecialLevelsLevelSelect(), status.GetDoneSpecialLevels().OrderBy(l => l));
	}
}
