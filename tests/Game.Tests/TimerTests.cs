// A fuel every 30 minutes away; a finished special level unlocked once after 20 minutes.
using System;
using UnityEngine;
using Xunit;

public class TimerTests
{
	/// <summary>
	/// The time is stored as DateTime.ToBinary text, the form the timers read back from
	/// PlayerPrefs.
	/// </summary>
	static void SetBack(string key, int minutes)
	{
		PlayerPrefs.SetString(key, DateTime.Now.AddMinutes(-minutes).ToBinary().ToString());
	}

	[Theory]
	[InlineData(1, 61, 3)]
	[InlineData(4, 61, 5)]
	[InlineData(1, 29, 1)]
	public void FuelComesBackEveryHalfHour(int fuel, int minutesAway, int expected)
	{
		TestScene.Boot();
		GameStatus status = TestScene.Status;
		int raised = 0;
		status.onApplyFuel += () => raised++;
		status.SetFuel(fuel);
		SetBack(ReplayBonusManager.saveNameFuel[status.currentSave], minutesAway);
		StandIn.Seconds(3);
		Assert.Equal(expected, status.GetFuel());
		// onApplyFuel is raised once for the whole catch-up, not once per fuel, and not at all
		// when nothing is added.
		Assert.Equal(expected > fuel ? 1 : 0, raised);
	}

	[Fact]
	public void FuelTimerIsKeptPerSlot()
	{
		TestScene.Boot();
		GameStatus status = TestScene.Status;
		status.SetCurrentSave(2);
		status.SetFuel(0);
		// Only the current slot's timer counts: slot 0's hour is ignored, then slot 2's 31 minutes
		// give one fuel.
		SetBack(ReplayBonusManager.saveNameFuel[0], 61);
		StandIn.Seconds(2);
		Assert.Equal(0, status.GetFuel());
		SetBack(ReplayBonusManager.saveNameFuel[2], 31);
		StandIn.Seconds(2);
		Assert.Equal(1, status.GetFuel());
	}

	[Fact]
	public void FinishedSpecialLevelUnlocksOnceAfterTwentyMinutes()
	{
		TestScene.Boot();
		GameStatus status = TestScene.Status;
		int raised = 0;
		status.onApplyLevelSpecial += () => raised++;
		status.SetDoneSpecialLevels(13);
		// At 19 minutes the level stays locked; at 21 it unlocks and the event is raised once.
		SetBack(ReplayBonusManager.saveNameSpecialLevels, 19);
		StandIn.Seconds(2);
		Assert.True(status.GetLockedLevelStatus(13));

		SetBack(ReplayBonusManager.saveNameSpecialLevels, 21);
		StandIn.Seconds(2);
		Assert.False(status.GetLockedLevelStatus(13));
		Assert.Equal(1, raised);

		// Locking it again does not start a second unlock.
		status.SetLockedLevelStatus(true, 13);
		StandIn.Seconds(3);
		Assert.True(status.GetLockedLevelStatus(13));
		Assert.Equal(1, raised);
	}

	[Theory]
	[InlineData(13, 6)]
	[InlineData(6, 20)]
	public void NoSecondSpecialLevelWhileOneIsUnlocked(int finished, int unlocked)
	{
		TestScene.Boot();
		GameStatus status = TestScene.Status;
		int raised = 0;
		status.onApplyLevelSpecial += () => raised++;
		status.SetDoneSpecialLevels(finished);
		status.SetDoneSpecialLevels(unlocked);
		status.SetLockedLevelStatus(false, unlocked);
		SetBack(ReplayBonusManager.saveNameSpecialLevels, 61);
		StandIn.Seconds(2);
		Assert.True(status.GetLockedLevelStatus(finished));
		Assert.Equal(0, raised);
	}
}
