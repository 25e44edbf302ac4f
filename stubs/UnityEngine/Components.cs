// Stand-in for the engine's built-in components (UnityEngine.dll). Nothing is drawn, simulated or heard:
// Camera maps screen points onto an orthographic view; SphereCollider answers Physics.Raycast;
// Rigidbody, Renderer, Material, Texture, Sprite, ParticleSystem, Canvas and CanvasGroup keep only the state
// the game reads; AudioSource.Play prints "play CLIP"; Animator.SetTrigger runs a host-registered action;
// GUI, GUILayout and GUIUtility draw nothing (GUI.matrix is still computed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic, looking along +z; rotation is ignored.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		Vector3 Map(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) / (Screen.height / 2f) * orthographicSize, (p.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, 0);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(Map(p), Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 p) { var w = Map(p); w.z = p.z; return w; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float distance) { distance = 0; return false; }
		static protected float MaxAbs(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
	}

	// Radius scaled by the largest lossyScale component; a ray starting inside does not hit.
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Intersect(Vector3 o, Vector3 d, out float t)
		{
			float r = radius * MaxAbs(transform.lossyScale);
			var oc = o - transform.TransformPoint(center);
			float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - r * r, disc = b * b - c;
			t = -b - Mathf.Sqrt(Math.Max(disc, 0));
			return c > 0 && disc >= 0 && t >= 0;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal float distance;
		public Collider collider => m_Collider;
		public Transform transform => m_Collider?.transform;
	}

	public class Collision { }

	// The nearest enabled collider on an active object.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			bool found = false;
			var dir = direction.normalized;
			foreach (var go in Engine.SceneObjects(false))
				foreach (var c in go.m_Components)
					if (c is Collider col && col.enabled && col.Intersect(origin, dir, out float d) && d <= maxDistance && (!found || d < hitInfo.distance))
					{
						hitInfo = new RaycastHit { m_Collider = col, distance = d };
						found = true;
					}
			return found;
		}
	}

	public class Rigidbody : Component
	{
		Vector3 m_Velocity, m_AngularVelocity;
		public bool isKinematic;
		[NonSerialized] bool m_Sleeping;
		public Vector3 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping &= value == Vector3.zero; } }
		public Vector3 angularVelocity { get => m_AngularVelocity; set { m_AngularVelocity = value; m_Sleeping &= value == Vector3.zero; } }
		public void Sleep() => m_Sleeping = true;
		public void WakeUp() => m_Sleeping = false;
		public bool IsSleeping() => m_Sleeping;
	}

	public class Rigidbody2D : Component
	{
		Vector2 m_Velocity;
		float m_AngularVelocity;
		public bool isKinematic;
		[NonSerialized] bool m_Sleeping;
		public Vector2 velocity { get => m_Velocity; set { m_Velocity = value; m_Sleeping &= value == Vector2.zero; } }
		public float angularVelocity { get => m_AngularVelocity; set { m_AngularVelocity = value; m_Sleeping &= value == 0; } }
		public void Sleep() => m_Sleeping = true;
		public void WakeUp() => m_Sleeping = false;
		public bool IsSleeping() => m_Sleeping;
	}

	// material gives this renderer its own copy of a shared material on first use, as in Unity.
	public class Renderer : Component
	{
		Material m_Material;
		[NonSerialized] bool m_OwnMaterial;
		public Material sharedMaterial { get => m_Material; set { m_Material = value; m_OwnMaterial = false; } }
		public Material material
		{
			get { if (!m_OwnMaterial && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; m_OwnMaterial = true; } return m_Material; }
			set { m_Material = value; m_OwnMaterial = true; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; m_Colors = new Dictionary<string, Color>(source.m_Colors); name = source.name; }
		public void SetColor(string propertyName, Color c) => m_Colors[propertyName] = c;
		public Color GetColor(string propertyName) => m_Colors.TryGetValue(propertyName, out var c) ? c : propertyName == "_Color" ? Color.white : default;
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width => m_Width;
		public int height => m_Height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_Width = width; m_Height = height; }

		// Takes the size from PNG or JPEG data (no pixels are kept); other data gives an 8x8 texture and false.
		public bool LoadImage(byte[] data)
		{
			int BE16(int i) => data[i] << 8 | data[i + 1];
			if (data != null && data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_Width = BE16(16) << 16 | BE16(18); m_Height = BE16(20) << 16 | BE16(22);
				return true;
			}
			if (data != null && data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
				for (int i = 2; i + 8 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					int m = data[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { m_Height = BE16(i + 5); m_Width = BE16(i + 7); return true; }
					i += m == 0xFF ? 1 : m == 0x01 || (m >= 0xD0 && m <= 0xD8) ? 2 : 2 + BE16(i + 2);
				}
			m_Width = m_Height = 8;
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	// A placeholder clip lasts one second unless the host sets length.
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		float m_Volume = 1f;
		[NonSerialized] bool m_Playing;
		[NonSerialized] double m_Start;
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool isPlaying => m_Playing && clip != null && (loop || Time.s_Unscaled - m_Start < clip.length);
		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_Start = Time.s_Unscaled;
			EngineHost.Output?.Invoke("play " + clip.name);
		}
		public void Stop() => m_Playing = false;
		void OnEnable() { if (playOnAwake) Play(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	// SetTrigger runs clips[name] at once when the host registered one.
	public class Animator : Behaviour
	{
		public Dictionary<string, Action> clips = new Dictionary<string, Action>();
		public void SetTrigger(string name) { if (clips.TryGetValue(name, out var a)) a(); }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true;
		public void Play() { }
		public void Stop() { }
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static GUILayoutOption MinWidth(float width) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float width) => new GUILayoutOption();
		public static GUILayoutOption MaxHeight(float height) => new GUILayoutOption();
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1)) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		public static void RotateAroundPivot(float angle, Vector2 pivot) =>
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	// CalcSize is a plain estimate: half the font size per character, 1.2 font sizes high.
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public Vector2 CalcSize(GUIContent content)
		{
			float s = fontSize > 0 ? fontSize : 13;
			return new Vector2((content?.text?.Length ?? 0) * s * 0.5f, s * 1.2f);
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}
}
