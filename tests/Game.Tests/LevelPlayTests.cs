// Game complete, the failed popups of special levels, jackknife, controls, timer, camera view.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPlayTests
{
	/// <summary>
	/// Reads the LevelManager through LevelScene on every access, so after a restart or a reload it
	/// returns the instance that is live now rather than an earlier one.
	/// </summary>
	static LevelManager Level { get { return LevelScene.Level; } }
	/// <summary>
	/// Fetched from GameManager on each call. The tests fire pressed, down and up events straight
	/// into it, as the HUD buttons would.
	/// </summary>
	static IInput Input { get { return Singleton<GameManager>.Instance.GetInputManager(); } }
	/// <summary>
	/// Indexes carController.wheels. The tests read wheel 0 for the steer angle and wheel 2 for
	/// motor torque, and expect wheel 2's steer angle to stay at 0.
	/// </summary>
	static WheelCollider Wheel(int i) { return Level.carController.wheels[i].collider; }

	/// <summary>
	/// Parking on every spot of level 62 must show the game-completed popup, not the
	/// special-level-completed one, and mark level 62 done. Its Menu button then leads to the title
	/// screen.
	/// </summary>
	[Fact]
	public void FinishingTheLastLevelCompletesTheGame()
	{
		LevelScene.Open(62);
		TestScene.Tap("CloseButton_StoryPopUp");
		foreach (GameObject spot in Level.checkParking.parkingPosition)
			LevelScene.Park(spot);
		StandIn.Seconds(6);
		Assert.NotNull(TestScene.Find("GameCompleted_Popup"));
		Assert.Null(TestScene.Find("LevelCompletedSpecial_Popup"));
		Assert.True(TestScene.Status.GetDoneLevelStatus(62));
		TestScene.Tap("MenuButton_InGameGameCompletedPopup");
		StandIn.Seconds(2);
		Assert.NotNull(TestScene.Find("TitleScreen"));
		Assert.Empty(TestScene.Errors);
	}

	// The trailer turned past 90 degrees fails the level; a special level done before shows its own popup, whose Menu locks it again.
	[Theory]
	[InlineData(42, false, "LevelFailed_Popup")]
	[InlineData(62, false, "LevelFailed_Popup")]
	[InlineData(62, true, "LevelFailedSpecialLevels_Popup")]
	public void JackknifeFailsTheLevelWithThePopupOfItsKind(int level, bool done, string popup)
	{
		LevelScene.Open(level);
		TestScene.Tap("CloseButton_StoryPopUp");
		// Set after the level has started, so the done flag is already in place when the failure
		// picks its popup.
		TestScene.Status.SetDoneCurrentLevelStatus(done);
		StandIn.Seconds(1);
		// A second of normal play must not fail the level, so the later failure comes from the
		// turn alone.
		Assert.False(Level.levelFailed);
		// Only the trailer is rotated, to 100 degrees about the vertical axis; the truck keeps its
		// heading.
		Level.trailerPlayer.transform.eulerAngles = new Vector3(0, 100, 0);
		StandIn.Seconds(2);
		Assert.True(Level.levelFailed);
		Assert.NotNull(TestScene.Find(popup));
		TestScene.Tap("MenuButton_InGameLevelFailedPopup");
		StandIn.Seconds(2);
		Assert.NotNull(TestScene.Find("SelectLevel"));
		// The expected lock state equals done: a level done before ends up locked after Menu. A
		// level not done stays unlocked, as LevelScene.Open left it.
		Assert.Equal(done, TestScene.Status.GetLockedLevelStatus(level));
		Assert.Empty(TestScene.Errors);
	}

	/// <summary>
	/// Runs once with keyboard keys and once with HUD arrow buttons; both go through Hold.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void KeysOrHudArrowsDriveTheTruckAndTheTimerRuns(bool hud)
	{
		LevelScene.Open(1);
		TestScene.Tap("CloseButton_StoryPopUp");
		// The clock text is read right after the story popup closes and compared at the end to
		// show that the timer moved.
		string time = TestScene.Text("TimeNumber");
		Hold(hud, KeyCode.UpArrow, "UpButton_InGameInterface", true);
		Hold(hud, KeyCode.LeftArrow, "LeftButton_InGameInterface", true);
		StandIn.Seconds(1);
		Assert.True(Wheel(2).motorTorque > 0);
		// With Left held, wheel 0 steers to exactly -28 and wheel 2 stays straight.
		Assert.Equal(-28f, Wheel(0).steerAngle);
		Assert.Equal(0f, Wheel(2).steerAngle);
		Hold(hud, KeyCode.UpArrow, "UpButton_InGameInterface", false);
		Hold(hud, KeyCode.LeftArrow, "LeftButton_InGameInterface", false);
		Hold(hud, KeyCode.DownArrow, "DownButton_InGameInterface", true);
		StandIn.Seconds(1);
		// Up and Left are released and Down is held, so torque turns negative and the steering
		// returns to 0.
		Assert.True(Wheel(2).motorTorque < 0);
		Assert.Equal(0f, Wheel(0).steerAngle);
		Assert.NotEqual(time, TestScene.Text("TimeNumber"));
		Assert.Empty(TestScene.Errors);
	}

	/// <summary>
	/// Keyboard input only toggles the key state. For the HUD, holding sends a pressed event at
	/// Vector2.zero and releasing sends a button-up event.
	/// </summary>
	static void Hold(bool hud, KeyCode key, string button, bool held)
	{
		if (!hud)
			StandIn.Key(key, held);
		else if (held)
			Input.TriggerButtonPressedEvent(TestScene.Find(button), Vector2.zero);
		else
			Input.TriggerButtonUpEvent(TestScene.Find(button));
	}

	[Fact]
	public void SteeringWheelAndPedalDriveTheTruck()
	{
		// Passing true makes the status non-PC and turns the tutorial screen on, so the steering
		// wheel is chosen in the tutorial before play.
		LevelScene.Open(1, 2, true);
		TestScene.Tap("Button_CheckBG_SteeringWheel");
		TestScene.Tap("CloseButton_Tutorial_Popup");
		TestScene.Tap("CloseButton_StoryPopUp");
		GameObject pedal = TestScene.Find("AccelerationButton"), wheel = TestScene.Find("SteeringWheelColider");
		Vector3 top = GeneralFunctions.WorldToScreen(TestScene.Find("PedalaSus").transform.position, CameraManager.guiCamera);
		Vector3 centre = GeneralFunctions.WorldToScreen(TestScene.Find("Steering-Wheel").transform.position, CameraManager.guiCamera);
		// Presses 5 pixels above the pedal top's screen position.
		Input.TriggerButtonPressedEvent(pedal, new Vector2(top.x, top.y + 5));
		Input.TriggerButtonDownEvent(wheel);
		// Grabs the wheel 100 pixels right of its centre and drags it to 100 pixels above the
		// centre. The test expects a steer angle of -7 to two decimals.
		Input.TriggerButtonPressedEvent(wheel, new Vector2(centre.x + 100, centre.y));
		Input.TriggerButtonPressedEvent(wheel, new Vector2(centre.x, centre.y + 100));
		StandIn.Seconds(1);
		Assert.True(Wheel(2).motorTorque > 0);
		Assert.Equal(-7f, Wheel(0).steerAngle, 2);
		Input.TriggerButtonUpEvent(pedal);
		Input.TriggerButtonUpEvent(wheel);
		// Two seconds after release, torque must be 0 and the steer angle back to 0 to one
		// decimal.
		StandIn.Seconds(2);
		Assert.Equal(0f, Wheel(2).motorTorque);
		Assert.Equal(0f, Wheel(0).steerAngle, 1);
		Assert.Empty(TestScene.Errors);
	}

	// A pedal resting below the middle of its slider stays there, drives forward pressed at the middle, and springs back to its rest.
	[Fact]
	public void PedalWorksFromWhereItRests()
	{
		LevelScene.Open(1, 2, true);
		Transform pedal = StandIn.AllObjects.First(g => g.name == "Pedala").transform;
		pedal.localPosition = new Vector3(0, -0.5f, 0);
		TestScene.Tap("Button_CheckBG_SteeringWheel");
		TestScene.Tap("CloseButton_Tutorial_Popup");
		TestScene.Tap("CloseButton_StoryPopUp");
		Assert.Equal(-0.5f, pedal.localPosition.y, 2);
		// The pedal's parent position is taken as the middle of the slider.
		Vector3 middle = GeneralFunctions.WorldToScreen(pedal.parent.position, CameraManager.guiCamera);
		Input.TriggerButtonPressedEvent(TestScene.Find("AccelerationButton"), new Vector2(middle.x, middle.y));
		StandIn.Seconds(1);
		Assert.True(Wheel(2).motorTorque > 0);
		Input.TriggerButtonUpEvent(TestScene.Find("AccelerationButton"));
		StandIn.Seconds(2);
		// After release the pedal must be back below -0.35, near its -0.5 rest.
		Assert.True(pedal.localPosition.y < -0.35f);
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void CameraButtonSwitchesFrontAndRearView()
	{
		LevelScene.Open(1);
		TestScene.Tap("CloseButton_StoryPopUp");
		Transform camera = Level.inGameCameraManager.transform;
		Vector3 front = camera.position;
		TestScene.Tap("CameraStatusButton_InGameInterface");
		Assert.True(Level.inGameCameraManager.backCameraIsActive);
		Vector3 rear = camera.position;
		// The rear view must place the camera more than 1 unit from the front view; the second tap
		// returns it to within 0.1 of it.
		Assert.True(Vector3.Distance(front, rear) > 1);
		TestScene.Tap("CameraStatusButton_InGameInterface");
		Assert.False(Level.inGameCameraManager.backCameraIsActive);
		Assert.True(Vector3.Distance(front, camera.position) < 0.1f);
		Assert.Empty(TestScene.Errors);
	}
}
