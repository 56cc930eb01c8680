// Stand-in for Unity's engine API: StandIn, the host's driving API (not part of Unity; the game never calls it).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class StandIn
	{
		internal static List<string> log = new List<string>();
		internal static int errors;

		public static bool Echo = false;

		// Destroys every object at once (no messages) and clears time, input, prefs cache, level and logs.
		public static void Reset(string persistentDataPath)
		{
			Engine.Clear(false);
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Application.Reset(persistentDataPath);
			Random.generator = new System.Random(0);
			log.Clear();
			errors = 0;
			QuitRequested = false;
		}

		public static void Frame() { Engine.Frame(); }
		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Engine.Frame();
		}
		public static void Seconds(float s)
		{
			float end = Time.unscaledTime + s - 1e-4f;
			while (Time.unscaledTime < end)
				Engine.Frame();
		}

		public static void Key(KeyCode key, bool held) { Input.keys.Set(key, held); }
		public static void PressKey(KeyCode key) { Input.keys.Press(key); }
		public static void Button(string name, bool held) { Input.buttons.Set(name, held); }
		public static Vector3 MousePosition { get { return Input.mouse; } set { Input.mouse = value; } }
		public static List<Touch> Touches { get { return Input.touchList; } }

		public static List<string> Log { get { return log; } }
		public static int ErrorCount { get { return errors; } }
		public static bool QuitRequested { get; internal set; }

		// As the engine ends: every object is destroyed, with OnDisable and OnDestroy.
		public static void Quit()
		{
			Engine.Clear(true);
			PlayerPrefs.Save();
		}

		public static IEnumerable<GameObject> AllObjects { get { return Engine.objects.Where(g => !g.destroyed).ToList(); } }
	}
}
