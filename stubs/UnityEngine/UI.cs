// Stand-in for the engine's UI and event types (UnityEngine.UI, UnityEngine.Events). UnityEngine.SceneManagement
// is there only for TitleSceneManager.cs's `using`; its empty SceneManager makes it visible to the game assembly.
// Nothing is laid out or drawn: graphics keep colour, text and sprite; a click is the host calling
// Button.onClick.Invoke(). UnityEvent listeners are plain delegates; Instantiate re-points those whose target
// lies inside the copied tree.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CloneFor(Dictionary<Object, Object> map);
		internal static Delegate Repoint(Delegate d, Dictionary<Object, Object> map) =>
			d.Target is Object o && map.TryGetValue(o, out var copy) ? Delegate.CreateDelegate(d.GetType(), copy, d.Method) : d;
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void Invoke() { foreach (var call in m_Calls.ToArray()) call(); }
		internal override UnityEventBase CloneFor(Dictionary<Object, Object> map)
		{
			var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
			foreach (var call in m_Calls) copy.m_Calls.Add((UnityAction)Repoint(call, map));
			return copy;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	static class SceneManager { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic { }

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Selectable
	{
		float m_Value;
		public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}

	public class GraphicRaycaster : MonoBehaviour { }
}
