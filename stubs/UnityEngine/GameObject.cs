// Stand-in for the engine's scene graph (UnityEngine.dll): GameObject, Component, Transform, RectTransform,
// Behaviour and MonoBehaviour. The tree, activation, lookups by name/path and coroutine calls are real;
// messages and coroutines are run by Engine (EngineHost.cs). RectTransform keeps anchoredPosition as the
// local x/y (centred anchors) and sizeDelta as plain state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal bool m_ActiveSelf, m_Asset, m_DontDestroy;

		public GameObject(string name) : this(name, typeof(Transform), true) { }
		internal GameObject(string name, Type transformType, bool active)
		{
			this.name = name;
			m_ActiveSelf = active;
			m_Asset = Engine.s_AssetDepth > 0;
			m_Transform = (Transform)Attach((Component)Activator.CreateInstance(transformType, true));
			Engine.Created(this);
		}

		public GameObject gameObject => this;
		public Transform transform => m_Transform;
		/// <summary>
		/// Any int is kept here. Unity accepts only layers 0 to 31 and logs an error for a value
		/// outside that range.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here. Unity throws when the tag is not defined in the project's
		/// tag list, so a misspelt tag that passes in this stub fails in the engine.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); return c; }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(m_Transform)) ReplaceTransform(type);
				return m_Transform;
			}
			var c = Attach((Component)Activator.CreateInstance(type, true));
			if (activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		// AddComponent<RectTransform>() swaps the plain Transform for a RectTransform, as in Unity.
		void ReplaceTransform(Type type)
		{
			Transform old = m_Transform, t = (Transform)Activator.CreateInstance(type, true);
			t.m_LocalPosition = old.m_LocalPosition; t.m_LocalRotation = old.m_LocalRotation; t.m_LocalScale = old.m_LocalScale;
			t.m_Parent = old.m_Parent;
			t.m_Children.AddRange(old.m_Children);
			foreach (var c in t.m_Children) c.m_Parent = t;
			if (t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
			t.m_GameObject = this;
			m_Components[0] = m_Transform = t;
			old.m_Dead = true;
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			Collect(this, includeInactive, result);
			return result.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (var c in go.m_Components) if (c is T t) result.Add(t);
			foreach (var child in go.m_Transform.m_Children) Collect(child.gameObject, includeInactive, result);
		}

		// Active objects only. "A/B" is a B whose parent is A, at any depth; a leading "/" anchors at a root.
		public static GameObject Find(string name)
		{
			var segs = name.Trim('/').Split('/');
			foreach (var go in Engine.SceneObjects(false))
			{
				if (go.name != segs[segs.Length - 1]) continue;
				var t = go.m_Transform.m_Parent;
				int i = segs.Length - 2;
				for (; i >= 0 && t != null && t.gameObject.name == segs[i]; i--) t = t.m_Parent;
				if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Awoken, m_Started, m_EnableSent;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (value) Engine.Enable(this); else Engine.Disable(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => ReferenceEquals(c.m_Owner, this) && ReferenceEquals(c.m_Routine, routine));
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => ReferenceEquals(c.m_Owner, this) && c.m_Name == methodName);
		public void Invoke(string methodName, float time) => Engine.s_Invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, frame = Time.frameCount });
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles => m_LocalRotation.eulerAngles;
		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		internal Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

		public Transform parent { get => m_Parent; set => SetParent(value, true); }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			for (var t = p; t != null; t = t.m_Parent)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot parent a transform to itself or a child"); return; }
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool was = m_GameObject.activeInHierarchy;
			if (m_Parent != null) Engine.RemoveRef(m_Parent.m_Children, this); else Engine.RemoveRef(Engine.s_Roots, m_GameObject);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this); else if (!m_GameObject.m_Asset) Engine.s_Roots.Add(m_GameObject);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
			}
			Engine.ActiveChanged(m_GameObject, was);
		}
		public void SetAsLastSibling()
		{
			if (m_Parent != null) { Engine.RemoveRef(m_Parent.m_Children, this); m_Parent.m_Children.Add(this); }
			else if (Engine.RemoveRef(Engine.s_Roots, m_GameObject)) Engine.s_Roots.Add(m_GameObject);
		}

		public void Rotate(Vector3 eulers) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var f = worldPosition - position;
			if (f.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(f, worldUp);
		}

		// Path segments from this transform; inactive children are found too.
		public Transform FindChild(string path)
		{
			var t = this;
			foreach (var seg in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_Children) if (c.m_GameObject.name == seg) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition
		{
			get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
			set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
		}
	}
}
