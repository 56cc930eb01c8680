// The start: builds the boot scene, plays the engine's part and reads commands from standard input
// (tap NAME, hold NAME N, key NAME, wait N, screen, quit). The save folder is the first command-line
// argument, else the environment variable GAME_SAVE_DIR, else "save" under the current directory.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static int logSeen;

	static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save");
		StandIn.Seconds(2);
		PrintScreen();
		string line;
		while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words[0] == "quit")
				break;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words);
			}
			catch (FormatException)
			{
				Console.WriteLine("not a number: " + line.Trim());
			}
			PrintScreen();
		}
		StandIn.Quit();
		PrintErrors();
	}

	// The boot scene: its objects and their inspector values, on a fresh engine that saves in the folder save.
	public static void Boot(string save)
	{
		Directory.CreateDirectory(save);
		StandIn.Reset(Path.GetFullPath(save));

		foreach (string name in new[] { "GUICamera", "PopupCamera" })
		{
			GameObject camera = new GameObject(name);
			camera.AddComponent<Camera>();
			camera.AddComponent<DontDestroyOnLoad>();
		}
		new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>();
		GameObject holder = new GameObject("ScriptsHolder");
		GameManager game = holder.AddComponent<GameManager>();
		game.ads = true;
		game.showTitleScreen = true;
		game.interfaceToShow = GUIInterfaceNames.TitleScreen;
		holder.AddComponent<AllSounds>().testSound = Enum.GetNames(typeof(SoundNames)).ToList();
	}

	static void Run(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "tap":
			case "hold":
				if (!Tap(arg, words[0] == "hold" && words.Length > 2 ? int.Parse(words[2]) : 0))
					Console.WriteLine("no button " + arg);
				break;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key))
				{
					Console.WriteLine("no key " + arg);
					return;
				}
				StandIn.Key(key, true);
				StandIn.Frame();
				StandIn.Key(key, false);
				StandIn.Seconds(2);
				break;
			case "wait":
				StandIn.Frames(int.Parse(arg));
				break;
			case "screen":
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
	}

	// Touches the active button NAME with an enabled collider, holds it for frames, releases it and lets the screen settle.
	public static bool Tap(string name, int frames = 0)
	{
		GameObject button = StandIn.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.collider != null && g.collider.enabled);
		if (button == null)
			return false;
		IInput input = Singleton<GameManager>.Instance.GetInputManager();
		Touch(() => input.TriggerButtonDownEvent(button));
		for (int i = 0; i < Math.Max(frames, 1); i++)
		{
			Touch(() => input.TriggerButtonPressedEvent(button, Vector2.zero));
			if (frames > 0)
				StandIn.Frame();
		}
		Touch(() => input.TriggerButtonUpEvent(button));
		StandIn.Seconds(2);
		return true;
	}

	// The events come from InputManager.Update in the engine, so an exception in a handler is logged there, not thrown.
	static void Touch(Action raise)
	{
		try
		{
			raise();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	// Interfaces are active roots with a GenericInterfaceController, popups active roots with a GenericPopup.
	static void PrintScreen()
	{
		GameObject[] roots = StandIn.AllObjects.Where(g => g.transform.parent == null && g.activeSelf).ToArray();
		Console.WriteLine("interface: " + string.Join(", ", roots.Where(g => g.GetComponent<GenericInterfaceController>() != null).Select(g => g.name)));
		Console.WriteLine("popups: " + string.Join(", ", roots.Where(g => g.GetComponent<GenericPopup>() != null).Select(g => g.name)));
		foreach (GameObject root in roots)
			PrintTexts(root.transform);
		PrintErrors();
		Console.WriteLine();
	}

	static void PrintTexts(Transform t)
	{
		if (!t.gameObject.activeSelf)
			return;
		TextMesh mesh = t.gameObject.GetComponent<TextMesh>();
		if (mesh != null)
			Console.WriteLine("  " + t.gameObject.name + ": " + (mesh.text ?? "").Replace("\n", "\\n"));
		for (int i = 0; i < t.childCount; i++)
			PrintTexts(t.GetChild(i));
	}

	static void PrintErrors()
	{
		for (; logSeen < StandIn.Log.Count; logSeen++)
			if (StandIn.Log[logSeen].StartsWith("Error") || StandIn.Log[logSeen].StartsWith("Exception"))
				Console.WriteLine("! " + StandIn.Log[logSeen]);
	}
}
