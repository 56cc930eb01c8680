// Stand-in for Unity's engine API: Resources.Load of views, text assets and blank art placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Loading art that is missing from disk yields a cached blank object named after the asset,
	/// unlike Unity, which returns null for a path it cannot find.
	/// </summary>
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static void Reset() { cache.Clear(); }
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Folder, path);
			if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
			{
				if (!cache.TryGetValue(file, out Object template))
					cache[file] = template = Prefab.Parse(file + ".prefab", path);
				return type == typeof(Object) || type == typeof(GameObject) ? template : ((GameObject)template)?.GetComponent(type);
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
				foreach (string ext in new[] { ".xml", ".txt", ".json" })
					if (File.Exists(file + ext))
						return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
			if (!IsArt(type))
				return null;
			string key = type.Name + ":" + path;
			if (!cache.TryGetValue(key, out Object art))
				cache[key] = art = Placeholder(type, Path.GetFileName(path));
			return art;
		}

		internal static bool IsArt(Type t)
		{
			return t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Font) || t == typeof(Material) || typeof(Texture).IsAssignableFrom(t);
		}

		// Missing art is a blank object of its type, named after the asset.
		internal static Object Placeholder(Type t, string name)
		{
			Object o = (Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}

		public static void UnloadUnusedAssets() { }
	}
}
