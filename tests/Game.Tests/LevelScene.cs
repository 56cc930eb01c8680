// The objects a level scene holds (scenes are not written): built in the frame a level is loaded, as its scene would be.
using System.Linq;
using UnityEngine;

public class LevelScene : MonoBehaviour
{
	static int parkings;

	public static LevelManager Level { get { return Singleton<LevelManager>.Instance; } }

	// Boots, chooses the level (the one before it done) as level select does, loads it through the loader, lets it start.
	public static string Open(int level, int spots = 2, bool touch = false)
	{
		string save = TestScene.Boot();
		parkings = spots;
		GameObject builder = new GameObject("LevelSceneBuilder");
		builder.AddComponent<LevelScene>();
		DontDestroyOnLoad(builder);
		GameStatus status = TestScene.Status;
		status.isPc = !touch;
		status.SetTutorialScreenState(touch);
		status.SetSelectedLevel(level - 1);
		status.SetDoneCurrentLevelStatus(true);
		status.SetCurrentLevel(level);
		status.SetLockedLevelStatus(false, level);
		status.SetSelectedLevel(level);
		Singleton<GameManager>.Instance.GetAssetLoader().LoadNewScene("Level" + level, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
		StandIn.Seconds(5);
		return save;
	}

	// Puts the truck (and its trailer) on the spot, facing as the spot wants, the convoy's bot ahead, and lets it park.
	public static void Park(GameObject spot)
	{
		Vector3 angles = new Vector3(0, spot.transform.eulerAngles.y + 90, 0);
		foreach (GameObject car in new[] { Level.playerGo, Level.trailerPlayer }.Where(g => g != null))
		{
			car.transform.position = spot.transform.position;
			car.transform.eulerAngles = angles;
		}
		BotPosition bot = FindObjectOfType<BotPosition>();
		if (bot != null)
			bot.bot.transform.position = spot.transform.position + new Vector3(0, 0, 10);
		StandIn.Seconds(3);
	}

	void OnLevelWasLoaded(int index)
	{
		if (!Application.loadedLevelName.StartsWith("Level"))
			return;
		new GameObject("LevelScripts").AddComponent<LevelManager>();
		new GameObject("CarPosition");
		new GameObject("WatchPoint");
		new GameObject("ToRay");
		new GameObject("SceneCamera").AddComponent<Camera>();
		Transform holder = new GameObject("Parkings").transform;
		for (int i = 0; i < parkings; i++)
		{
			GameObject spot = Child("Parking_" + i, holder);
			spot.transform.position = new Vector3(50 * (i + 1), 0, 30 * i);
			spot.transform.eulerAngles = new Vector3(0, 10 * i, 0);
			Child("Sign", spot.transform).AddComponent<MeshRenderer>();
			Child("Marcaj_Parcare_Sageata", spot.transform);
			if (i == parkings - 1)
			{
				ParkingCargo cargo = spot.AddComponent<ParkingCargo>();
				cargo.cargo = new[] { Child("Cargo0", spot.transform) };
			}
		}
		if (TestScene.Status.GetConvoiLevels().Contains(TestScene.Status.GetSelectedLevel()))
		{
			Transform waypoints = new GameObject("Waypoints").transform;
			for (int i = 0; i < 3; i++)
				Child("Waypoint_" + i, waypoints).transform.position = new Vector3(0, 0, 20 + 30 * i);
			GameObject position = Child("BotPosition", new GameObject("BotPositions").transform);
			position.transform.position = new Vector3(0, 0, 10);
			BotPosition bot = position.AddComponent<BotPosition>();
			bot.waypointsHolder = waypoints;
			bot.firstWaypoint = waypoints.GetChild(0);
			new GameObject("Safe");
		}
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent, false);
		return child;
	}
}
