// GameStatus's rules that the other tests do not reach: stars kept best, the world thresholds, clearing every save, special levels.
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
}
