// Stand-in for the engine's built-in components (UnityEngine.dll). Nothing is drawn, simulated or heard:
// Camera maps screen points onto an orthographic view; SphereCollider answers Physics.Raycast;
// Rigidbody, Renderer, Material, Texture, Sprite, ParticleSystem, Canvas and CanvasGroup keep only the state
// the game reads; AudioSource.Play prints "play CLIP"; Animator.SetTrigger runs a host-registered action;
// GUI, GUILayout and GUIUtility draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic with size 5, looking along +z; rotation is ignored.
	public class Camera : Behaviour
	{
		Vector3 Map(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) / (Screen.height / 2f) * 5f, (p.y - Screen.height / 2f) / (Screen.height / 2f) * 5f, 0);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(Map(p), Vector3.forward);
		public Vector3 ScreenToWorldPoint(Vector3 p) { var w = Map(p); w.z = p.z; return w; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Only SphereCollider overrides this, so any other collider never reports a hit in this
		/// stub. Unity ray-tests every collider shape.
		/// </summary>
		internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float distance) { distance = 0; return false; }
		static protected float MaxAbs(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
	}

	// Radius scaled by the largest lossyScale component; a ray starting inside does not hit.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override bool Intersect(Vector3 o, Vector3 d, out float t)
		{
			float r = radius * MaxAbs(transform.lossyScale);
			var oc = o - transform.position;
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
		public Material sharedMaterial => m_Material;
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
		/// <summary>
		/// Any name gives a new Shader in this stub, whereas Unity's Shader.Find returns null when
		/// no shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material(Shader shader) { name = shader?.name ?? ""; }
		public Material(Material source) { mainTexture = source.mainTexture; m_Colors = new Dictionary<string, Color>(source.m_Colors); name = source.name; }
		public void SetColor(string propertyName, Color c) => m_Colors[propertyName] = c;
		public Color GetColor(string propertyName) => m_Colors.TryGetValue(propertyName, out var c) ? c : propertyName == "_Color" ? Color.white : default;
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width => m_Width;
		public int height => m_Height;
	}

	/// <summary>
	/// LoadImage keeps the width and height given to the constructor, whereas Unity's LoadImage
	/// resizes the texture to the decoded image.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_Width = width; m_Height = height; }
		// No pixels are kept.
		public void LoadImage(byte[] data) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	// A placeholder clip: it lasts one second.
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		float m_Volume = 1f;
		[NonSerialized] bool m_Playing;
		[NonSerialized] double m_Start;
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool isPlaying => m_Playing && clip != null && (loop || Time.s_Unscaled - m_Start < 1f);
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
		public static float volume = 1f;
	}

	// SetTrigger runs clips[name] at once when the host registered one.
	public class Animator : Behaviour
	{
		public Dictionary<string, Action> clips = new Dictionary<string, Action>();
		public void SetTrigger(string name) { if (clips.TryGetValue(name, out var a)) a(); }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop do nothing, and loop and playOnAwake are only stored. In Unity these start
		/// and stop the emission of particles.
		/// </summary>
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
		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		/// <summary>
		/// This always returns false, so code inside an OnGUI button branch never runs in this
		/// stub. Unity returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static GUILayoutOption MinWidth(float width) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float width) => new GUILayoutOption();
		public static GUILayoutOption MaxHeight(float height) => new GUILayoutOption();
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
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
