// Stand-in for Unity's engine API: Debug, Random, LayerMask, attributes, GUI, Gizmos, Cursor and UnityAction.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string line)
		{
			StandIn.log.Add(line);
			if (StandIn.Echo)
				Console.WriteLine(line);
		}
		public static void Log(object message) { Write(message?.ToString() ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message)
		{
			StandIn.errors++;
			Write("Error: " + message);
		}
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception)
		{
			StandIn.errors++;
			Write("Exception: " + exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
		}
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 0 gives every run the same sequence of values, while Unity seeds its
		/// generator differently on each run unless Random.InitState is called.
		/// </summary>
		internal static System.Random generator = new System.Random(0);
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// NextDouble is always below 1, so this never returns max and value below never returns 1;
		/// Unity's float Range and value can both return the maximum.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public struct LayerMask
	{
		static readonly string[] names = new string[32];
		static LayerMask()
		{
			string[] used = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Buttons", "Car", "Bot", "DamageObjects", "DamageObjectsEasy", "Parking" };
			used.CopyTo(names, 0);
		}
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
				if (NameToLayer(n) >= 0)
					mask |= 1 << NameToLayer(n);
			return mask;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class ScriptableObject : Object { }

	public static class Gizmos
	{
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
