// Stand-in for the nend icon-ad plugin (NendUnityPlugin.AD/.Layout/.Common) as Nendicon.cs uses it.
// There is no screen to lay native icons on, so the layout calls are accepted and dropped; an icon
// keeps whether it is shown and prints a line when it comes into view.
using UnityEngine;

namespace NendUnityPlugin.Common
{
	public enum ComplexUnit { PIXEL }
}

namespace NendUnityPlugin.Layout
{
	using NendUnityPlugin.Common;

	public enum Orientation { VERTICAL }

	public class NendAdIconLayoutBuilder
	{
		public void Unit(ComplexUnit unit) { }
		public void Orientation(Orientation orientation) { }
		public void Gravity(int gravity) { }
		public void Size(int index, int size) { }
		public void TitleVisible(int index, bool visible) { }
		public void SpaceEnabled(int index, bool enabled) { }
		public void MarginTop(float margin) { }
		public void MarginLeft(float margin) { }
		public void MarginRight(float margin) { }
	}
}

namespace NendUnityPlugin.AD
{
	using NendUnityPlugin.Layout;

	public class NendAdIcon : MonoBehaviour
	{
		bool m_Visible;

		public void Layout(NendAdIconLayoutBuilder builder) { }

		public void Show()
		{
			if (!m_Visible) EngineHost.Output("ad icon shown " + name);
			m_Visible = true;
		}

		public void Hide() { m_Visible = false; }
	}
}
