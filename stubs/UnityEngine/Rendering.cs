// Stand-in for Unity's engine API: renderers, text meshes, art placeholders and cameras; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Bounds here come from transforms alone: a sprite is a fixed 1-by-1 square around its origin,
	/// whereas Unity sizes it from the sprite's texture rect and pixels per unit, and a renderer
	/// with neither sprite nor text has zero size at its position.
	/// </summary>
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			shader = source.shader;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Find always returns a new shader carrying the given name in this stub, unlike Unity,
		/// which returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object
	{
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1, 1, 0)); } }
	}

	public class Font : Object
	{
		Material fontMaterial;
		public Material material { get { return fontMaterial ?? (fontMaterial = new Material { name = name }); } set { fontMaterial = value; } }
	}

	internal static class Rendering
	{
		// The world-space box around a local box, as a renderer's or collider's bounds.
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = t.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		// As in Unity, reading material gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (!own)
				{
					shared = shared != null ? new Material(shared) : new Material { name = "Default-Material" };
					own = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}
		public virtual Bounds bounds { get { return Rendering.WorldBox(transform, Vector3.zero, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer
	{
		// A text mesh's size follows its text: half an em per character, one em per line.
		public override Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text == null || string.IsNullOrEmpty(text.text))
					return base.bounds;
				string[] lines = text.text.Split('\n');
				float em = Mathf.Max(0, text.characterSize) * (text.fontSize > 0 ? text.fontSize : 16) * 0.1f;
				return Rendering.WorldBox(transform, Vector3.zero, new Vector3(lines.Max(l => l.Length) * em * 0.5f, lines.Length * em * text.lineSpacing, 0));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public override Bounds bounds { get { return sprite == null ? base.bounds : Rendering.WorldBox(transform, sprite.bounds.center, sprite.bounds.size); } }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1;
		public float lineSpacing { get; set; } = 1;
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static FogMode fogMode;
		public static float fogDensity, fogStartDistance, fogEndDistance, haloStrength, flareStrength, flareFadeSpeed;
		public static Material skybox;
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public float nearClipPlane { get; set; } = 0.3f;
		public float depth { get; set; }
		/// <summary>
		/// Aspect is read-only here and always 1280/720 from the fixed screen, where Unity lets it
		/// be set and otherwise follows the camera's viewport.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

		// A plain orthographic mapping of the fixed screen onto the camera's view.
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward); }
	}
}
