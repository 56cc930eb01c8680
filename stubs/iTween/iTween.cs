// Stands in for iTween: a component on the target that moves the value in a straight line over "time" after "delay", then sends "oncomplete".
using System.Collections;
using UnityEngine;

/// <summary>
/// Progress is always linear over "time", with "easetype", "speed" and looping arguments ignored,
/// whereas iTween eases with easeOutExpo unless told otherwise and can loop or run at a given
/// speed.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutExpo }

	Hashtable args;
	string type, method;
	float delay, time, elapsed;
	bool started, stopped;
	Vector3 from, to;
	Color fromColor, toColor;

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, "scale", "from"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotate", "from"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
	public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, args, "color", "from"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade", "to"); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, "fade", "from"); }

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		tween.delay = tween.Get("delay", 0f);
		tween.time = tween.Get("time", 1f);
	}

	float Get(string key, float value)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : value;
	}

	bool Flag(string key)
	{
		return args.Contains(key) && (bool)args[key];
	}

	void Update()
	{
		if (stopped)
			return;
		float dt = Flag("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			return;
		}
		if (!started)
			Begin();
		elapsed += dt;
		float t = elapsed >= time ? 1f : elapsed / time;
		if (type == "color" || type == "fade")
			SetColor(new Color(fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t,
				fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t));
		else
			SetValue(Vector3.Lerp(from, to, t));
		if (t < 1f)
			return;
		stopped = true;
		Destroy(this);
		Complete();
	}

	// As iTween does, a tween that starts stops the running one of the same kind on its object.
	void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other != this && other.started && !other.stopped && other.type == type)
			{
				other.stopped = true;
				Destroy(other);
			}
		}
		if (type == "color" || type == "fade")
		{
			Color current = GetColor();
			Color given = type == "color" ? (Color)args["color"] : new Color(current.r, current.g, current.b, Get("alpha", current.a));
			fromColor = method == "from" ? given : current;
			toColor = method == "from" ? current : given;
			return;
		}
		Vector3 now = GetValue();
		Vector3 value = method == "by" ? now + new Vector3(Get("x", 0f), Get("y", 0f), Get("z", 0f)) * 360f
			: new Vector3(Get("x", now.x), Get("y", now.y), Get("z", now.z));
		from = method == "from" ? value : now;
		to = method == "from" ? now : value;
	}

	Vector3 GetValue()
	{
		if (type == "scale")
			return transform.localScale;
		if (type == "rotate")
			return Flag("islocal") ? transform.localEulerAngles : transform.eulerAngles;
		return Flag("islocal") ? transform.localPosition : transform.position;
	}

	void SetValue(Vector3 value)
	{
		if (type == "scale")
			transform.localScale = value;
		else if (type == "rotate" && Flag("islocal"))
			transform.localEulerAngles = value;
		else if (type == "rotate")
			transform.eulerAngles = value;
		else if (Flag("islocal"))
			transform.localPosition = value;
		else
			transform.position = value;
	}

	/// <summary>
	/// Only this object's own sprite or renderer is read and tinted, whereas iTween's color and
	/// fade tweens also reach the children unless "includechildren" is false.
	/// </summary>
	Color GetColor()
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (sprite != null)
			return sprite.color;
		Renderer renderer = GetComponent<Renderer>();
		return renderer != null ? renderer.material.color : Color.white;
	}

	void SetColor(Color color)
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Renderer renderer = GetComponent<Renderer>();
		if (sprite != null)
			sprite.color = color;
		else if (renderer != null)
			renderer.material.color = color;
	}

	// The target is a GameObject: the tweened one unless "oncompletetarget" names another.
	void Complete()
	{
		if (!args.Contains("oncomplete"))
			return;
		GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (target != null)
			target.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
	}
}
