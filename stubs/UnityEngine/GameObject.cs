// Stand-in for Unity's engine API: GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, hidden, keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			hidden = Engine.hiddenMode;
			if (!hidden)
				Engine.objects.Add(this);
			transform = new Transform();
			Attach(transform);
			foreach (Type t in components)
				AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !hidden && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy)
				Engine.Activate(this, value);
		}

		public bool CompareTag(string t) { return tag == t; }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			if (typeof(Renderer).IsAssignableFrom(type) && GetComponent<Renderer>() != null)
				return null;
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is TextMesh)
				AddComponent(typeof(MeshRenderer));
			if (c is MonoBehaviour b && activeInHierarchy)
				Engine.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Tree(includeInactive))
					yield return go;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Tree(includeInactive).SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found && found != null)
					return found;
			return default(T);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in Engine.Behaviours(this))
				received |= Engine.Call(b, methodName, new object[] { value });
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in Tree(false).ToList())
				foreach (MonoBehaviour b in Engine.Behaviours(go))
					received |= Engine.Call(b, methodName, new object[] { value });
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Live() { return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList(); }

		public static GameObject Find(string name)
		{
			if (!name.Contains("/"))
				return Live().FirstOrDefault(g => g.name == name);
			string path = name.TrimStart('/');
			int cut = path.IndexOf('/');
			foreach (GameObject go in Live().Where(g => g.transform.parent == null && g.name == path.Substring(0, cut)))
			{
				Transform found = go.transform.Find(path.Substring(cut + 1));
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// Any tag string gives the live objects carrying it, or an empty array; Unity throws for a
		/// tag not defined in its tag manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(g => g.tag == tag).ToArray(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
