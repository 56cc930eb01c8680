// Stand-in for Unity's engine API: Instantiate's copy of a hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// Assets other than materials come back as a new default instance with none of
				// their fields copied, while Unity's Instantiate copies the asset's serialized
				// data.
				Object asset = original is Material m ? new Material(m) : (Object)Activator.CreateInstance(original.GetType(), true);
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Build(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
				CopyFields(pair.Key, pair.Value, map);
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		// The objects and components of the copy, built inactive so that no message runs yet.
		static GameObject Build(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.activeSelfValue = false;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component added = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(added);
				map[c] = added;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = Build(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
				childCopy.activeSelfValue = child.gameObject.activeSelf;
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
					if (t.Assembly == engine || Serialized(f))
						f.SetValue(to, Copy(f.GetValue(from), map, 0));
		}

		// Unity's rule: public or [SerializeField] fields of serializable types, not readonly or [NonSerialized].
		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == engine)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true);
		}

		static object Copy(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 7)
				return value;
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o is Material m ? new Material(m) : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Assembly == engine) || !Serializable(t))
				return value;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
				return result;
			}
			if (value is IList list)
			{
				IList result = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					result.Add(Copy(item, map, depth + 1));
				return result;
			}
			object copy = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(Fields))
					f.SetValue(copy, Serialized(f) ? Copy(f.GetValue(value), map, depth + 1) : f.GetValue(value));
			return copy;
		}
	}
}
