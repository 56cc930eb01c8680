// Stand-in for Unity's engine API: the world of live objects, messages and the frame loop behind StandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyLater = new List<KeyValuePair<Object, float>>();
		internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static object levelToLoad;
		internal static bool hiddenMode;
		static float fixedTime;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !list.Any(b => b.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// Calls a message by reflection (any visibility); false when the behaviour has no such method.
		internal static bool Call(MonoBehaviour b, string name, object[] args, bool coroutine = false)
		{
			MethodInfo[] all = Methods(b.GetType(), name);
			MethodInfo m = all.FirstOrDefault(x => x.GetParameters().Length == args.Length) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null)
				return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (coroutine && r is IEnumerator e)
					b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex)
			{
				Debug.LogException(ex.InnerException);
			}
			catch (ArgumentException ex)
			{
				Debug.LogException(ex);
			}
			return true;
		}

		static readonly object[] none = new object[0];
		internal static void Send(MonoBehaviour b, string name) { Call(b, name, none, name == "Start"); }

		internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go) { return go.components.OfType<MonoBehaviour>().ToList(); }

		// The object (and its children) became active in the hierarchy, or inactive.
		internal static void Activate(GameObject root, bool active)
		{
			List<GameObject> affected = new List<GameObject>();
			Collect(root, affected, true);
			foreach (GameObject go in affected)
			{
				foreach (MonoBehaviour b in Behaviours(go))
				{
					if (b.destroyed || go.destroyed)
						continue;
					if (active)
						Wake(b);
					else
					{
						coroutines.RemoveAll(c => c.owner == b);
						if (b.awakeDone && b.enabled)
							Send(b, "OnDisable");
					}
				}
			}
		}

		static void Collect(GameObject go, List<GameObject> list, bool first)
		{
			if (!first && !go.activeSelf)
				return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToList())
				Collect(child.gameObject, list, false);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awakeDone)
			{
				b.awakeDone = true;
				pendingStart.Add(b);
				Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Send(b, "OnEnable");
		}

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
				DestroyAll(new[] { go }, messages);
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (messages && c is MonoBehaviour b && b.awakeDone)
				{
					if (b.enabled && b.gameObject.activeInHierarchy)
						Send(b, "OnDisable");
					Send(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		// Destroys the objects with their children: OnDisable on all, then OnDestroy on all, then they are gone.
		static void DestroyAll(IEnumerable<GameObject> roots, bool messages)
		{
			List<GameObject> all = roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).ToList();
			if (messages)
			{
				foreach (GameObject go in all)
					foreach (MonoBehaviour b in Behaviours(go))
						if (b.awakeDone && b.enabled && go.activeInHierarchy && !b.destroyed)
							Send(b, "OnDisable");
				foreach (GameObject go in all)
					foreach (MonoBehaviour b in Behaviours(go))
						if (b.awakeDone && !b.destroyed)
							Send(b, "OnDestroy");
			}
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
				objects.Remove(go);
				go.transform.parent?.children.Remove(go.transform);
			}
		}

		static void ForEachStarted(string message)
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour b in Behaviours(go))
					if (b.startDone && !b.destroyed && b.enabled && go.activeInHierarchy)
						Send(b, message);
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in pendingStart.ToList())
				{
					if (b.destroyed)
						pendingStart.Remove(b);
					else if (b.enabled && b.gameObject.activeInHierarchy)
					{
						pendingStart.Remove(b);
						b.startDone = any = true;
						Send(b, "Start");
					}
				}
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (i.owner.destroyed)
					invokes.Remove(i);
				if (!invokes.Contains(i) || i.time > Time.time + 1e-5f)
					continue;
				if (i.repeat > 0)
					i.time += i.repeat;
				else
					invokes.Remove(i);
				if (!Call(i.owner, i.method, none))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || c.done)
					coroutines.Remove(c);
				else if (coroutines.Contains(c) && c.endOfFrame == endOfFrame && Time.frameCount >= c.frame && Time.time + 1e-5f >= c.time
					&& (c.waitFor == null || c.waitFor.done))
					c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunDestroys()
		{
			List<KeyValuePair<Object, float>> due;
			while ((due = destroyLater.Where(d => d.Value <= Time.time + 1e-5f).ToList()).Count > 0)
			{
				destroyLater.RemoveAll(d => due.Contains(d));
				foreach (KeyValuePair<Object, float> d in due)
					DestroyNow(d.Key, true);
			}
		}

		/// <summary>
		/// No level content is loaded: this only destroys root objects not kept and sends
		/// OnLevelWasLoaded, whereas Unity would also create the new level's objects, which would
		/// wake before that message.
		/// </summary>
		static void LoadLevel()
		{
			object level = levelToLoad;
			levelToLoad = null;
			DestroyAll(objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList(), true);
			Application.SetLevel(level);
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour b in Behaviours(go))
					if (b.awakeDone && !b.destroyed && go.activeInHierarchy)
						Call(b, "OnLevelWasLoaded", new object[] { Application.loadedLevel });
		}

		/// <summary>
		/// Unlike Unity's player loop, a frame sends no rendering, GUI or physics callbacks such as
		/// OnGUI or collision and trigger messages, and FixedUpdate runs without any physics
		/// simulation; only the steps below run.
		/// </summary>
		internal static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				ForEachStarted("FixedUpdate");
			}
			ForEachStarted("Update");
			RunInvokes();
			RunCoroutines(false);
			ForEachStarted("LateUpdate");
			RunCoroutines(true);
			RunDestroys();
			if (levelToLoad != null)
				LoadLevel();
		}

		internal static void Clear(bool messages)
		{
			DestroyAll(objects.Where(o => o.transform.parent == null).ToList(), messages);
			DestroyAll(objects.ToList(), false);
			destroyLater.Clear();
			pendingStart.Clear();
			invokes.Clear();
			coroutines.Clear();
			levelToLoad = null;
			fixedTime = 0;
		}
	}

	internal class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float time, repeat;
	}
}
