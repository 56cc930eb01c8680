// A level from LevelManager's Start: parking, level complete and failed, in-game menu, camera settings, tutorial.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Reads LevelScene.Level on each access, so after the in-game restart the newly loaded manager
	/// is returned.
	/// </summary>
	static LevelManager Level { get { return LevelScene.Level; } }

	/// <summary>
	/// Each row gives the level, the spots LevelScene builds, and the expected stars and coins; for
	/// example, level 6 with four spots ends with 0 stars and 240 coins.
	/// </summary>
	[Theory]
	[InlineData(1, 3, 3, 1200)]
	[InlineData(4, 4, 3, 1050)]
	[InlineData(15, 3, 3, 399)]
	[InlineData(10, 2, 3, 999)]
	[InlineData(6, 4, 0, 240)]
	[InlineData(42, 2, 3, 4000)]
	public void ParkingOnEachSpotCompletesTheLevel(int level, int spots, int stars, int coins)
	{
		// Open returns the save handle that TestScene.Boot takes later to reload the stored
		// progress.
		string save = LevelScene.Open(level, spots);
		TestScene.Tap("CloseButton_StoryPopUp");
		Assert.True(Level.startGame);
		// The loop runs over a copy of the spot list, and each Park call lets the level run three
		// seconds.
		foreach (GameObject spot in Level.checkParking.parkingPosition.ToArray())
			LevelScene.Park(spot);
		StandIn.Seconds(6);
		Assert.True(Level.levelComplete);
		Assert.Equal(stars, Level.numberOfStars);
		// The completed popup shows the coins with a leading space and a trailing " $".
		Assert.Equal(" " + coins + " $", TestScene.Text("CashText2"));
		TestScene.Tap("MenuButton_InGameLevelCompletedPopup");
		Assert.NotNull(TestScene.Find("SelectLevel"));
		Assert.Empty(TestScene.Errors);

		// Rebooting from the save checks what was stored: done flag, stars, the next level
		// unlocked and made current, and the coin total.
		TestScene.Boot(save);
		Assert.True(TestScene.Status.GetDoneLevelStatus(level));
		Assert.Equal(stars, TestScene.Status.GetStarsAchievedPerLevel(level));
		Assert.False(TestScene.Status.GetLockedLevelStatus(level + 1));
		Assert.Equal(level + 1, TestScene.Status.GetCurrentLevel());
		Assert.Equal(coins, TestScene.Status.GetTotalCoins());
	}

	[Fact]
	public void HitsThatUseUpTheTruckFailTheLevel()
	{
		LevelScene.Open(1);
		TestScene.Tap("CloseButton_StoryPopUp");
		GameObject wall = new GameObject("Wall");
		wall.layer = LayerMask.NameToLayer("DamageObjects");
		// A hand-built collision whose collider is on the DamageObjects layer, fed straight to
		// carManager while the truck moves at 100 units forward.
		Collision hit = new Collision { collider = wall.AddComponent<BoxCollider>() };
		Level.playerGo.rigidbody.velocity = new Vector3(0, 0, 100);
		// Two frames let the velocity take effect before the undamaged showDamage value is read.
		StandIn.Frames(2);
		float full = Level.showDamage;
		Level.carManager.OnCollisionEnter(hit);
		StandIn.Frames(5);
		Assert.True(Level.showDamage < full);
		// Up to five more hits, stopping as soon as the level fails.
		for (int i = 0; i < 5 && !Level.levelFailed; i++)
		{
			Level.carManager.OnCollisionEnter(hit);
			StandIn.Frames(5);
		}
		StandIn.Seconds(2);
		Assert.True(Level.levelFailed);
		Assert.NotNull(TestScene.Find("LevelFailed_Popup"));
		// A failed level must not be marked done.
		Assert.False(TestScene.Status.GetDoneLevelStatus(1));
		Assert.Empty(TestScene.Errors);
	}

	/// <summary>
	/// Level 4 with four spots. Parking none fails the level; parking two completes it with one
	/// star.
	/// </summary>
	[Theory]
	[InlineData(0, false, 0)]
	[InlineData(2, true, 1)]
	public void CheckpointTimeOutFailsUnlessTwoSpotsAreDone(int parked, bool completes, int stars)
	{
		LevelScene.Open(4, 4);
		TestScene.Tap("CloseButton_StoryPopUp");
		GameObject[] spots = Level.checkParking.parkingPosition.ToArray();
		for (int i = 0; i < parked; i++)
			LevelScene.Park(spots[i]);
		StandIn.Seconds(2);
		TimeManager timer = Level.GetTimeManager();
		// Sets the timer one below its current reading to bring on the time-out.
		timer.UpdateTime(timer.GetFloatTime() - 1);
		StandIn.Seconds(3);
		Assert.Equal(completes, Level.levelComplete);
		Assert.Equal(!completes, Level.levelFailed);
		Assert.Equal(stars, Level.numberOfStars);
		Assert.NotNull(TestScene.Find(completes ? "LevelCompleted_Popup" : "LevelFailed_Popup"));
		Assert.Equal(completes, TestScene.Status.GetDoneLevelStatus(4));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void InGameMenuResumesRestartsAndGoesToLevelSelect()
	{
		LevelScene.Open(1);
		TestScene.Tap("CloseButton_StoryPopUp");
		TestScene.Tap("MenuButton_InGameInterface");
		Assert.NotNull(TestScene.Find("InGameMenu_Popup"));
		// Opening the in-game menu pauses time (timeScale 0), and Resume restores it to 1.
		Assert.Equal(0f, Time.timeScale);
		TestScene.Tap("ResumeButton_InGameMenuPopup");
		Assert.Null(TestScene.Find("InGameMenu_Popup"));
		Assert.Equal(1f, Time.timeScale);

		// The old manager is kept to prove the restart built a new one, and the fuel is read to
		// prove a restart costs one unit.
		LevelManager first = Level;
		int fuel = TestScene.Status.GetFuel();
		TestScene.Tap("MenuButton_InGameInterface");
		TestScene.Tap("RestartButton_InGameMenuPopup");
		StandIn.Seconds(3);
		TestScene.Tap("CloseButton_StoryPopUp");
		Assert.NotSame(first, Level);
		Assert.True(Level.startGame);
		Assert.Equal(fuel - 1, TestScene.Status.GetFuel());

		// With no fuel, Restart opens Refill instead. Closing Refill leaves the in-game menu,
		// whose Menu leads to level select.
		TestScene.Status.SetFuel(0);
		TestScene.Tap("MenuButton_InGameInterface");
		TestScene.Tap("RestartButton_InGameMenuPopup");
		Assert.NotNull(TestScene.Find("Refill_Popup"));
		TestScene.Tap("CloseButton_RefillPopUp");
		TestScene.Tap("MenuButton_InGameMenuPopup");
		StandIn.Seconds(2);
		Assert.NotNull(TestScene.Find("SelectLevel"));
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void CameraSettingsAreSavedForTheTruckOnClose()
	{
		string save = LevelScene.Open(1);
		TestScene.Tap("CloseButton_StoryPopUp");
		int car = Level.currentCar;
		CameraPropertiesSaves initial = TestScene.Status.GetInitialCameraProperties(car);
		TestScene.Tap("CameraSettingsButton_InGameInterface");
		// Reset after the distance step undoes it, so only the rotation step is saved: after a
		// reboot the height equals the initial height and the rotation is 0.5 above it.
		TestScene.Tap("DistanceButtonPositiv_SettingsCamera_Popup");
		TestScene.Tap("ResetButton_SettingsCamera_Popup");
		TestScene.Tap("RotationButtonPositiv_SettingsCamera_Popup");
		TestScene.Tap("CloseButton_SettingsCamera_Popup");
		Assert.Null(TestScene.Find("SettingsCamera_Popup"));
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		Assert.Equal(initial.height, TestScene.Status.GetCameraProperties(car).height);
		Assert.Equal(initial.rotation + 0.5f, TestScene.Status.GetCameraProperties(car).rotation);
	}

	[Fact]
	public void TutorialControlChoiceIsSavedAndSwapsTheControls()
	{
		string save = LevelScene.Open(1, 2, true);
		// The tutorial screen appears because Open was called with touch set; each choice swaps
		// the shown control at once.
		TestScene.Tap("Button_CheckBG_SteeringWheel");
		Assert.True(TestScene.Status.GetCurrentControl());
		Assert.NotNull(TestScene.Find("SteeringWheel"));
		Assert.Null(TestScene.Find("ArrowControl0"));
		TestScene.Tap("Button_CheckBG_Arrows");
		Assert.NotNull(TestScene.Find("ArrowControl0"));
		Assert.Null(TestScene.Find("SteeringWheel"));
		TestScene.Tap("Button_CheckBG_SteeringWheel");
		TestScene.Tap("CloseButton_Tutorial_Popup");
		TestScene.Tap("CloseButton_StoryPopUp");
		Assert.True(Level.startGame);
		Assert.NotNull(Level.steeringWheelController);
		Assert.Empty(TestScene.Errors);

		TestScene.Boot(save);
		// The steering wheel choice is saved as true, and the tutorial screen is stored as off
		// after its popup was closed.
		Assert.True(TestScene.Status.GetCurrentControl());
		Assert.False(TestScene.Status.GetTutorialScreenState());
	}
}
