using UnityEngine;

namespace TallenorCommon.GlobalCommon
{
	/// <summary>
	/// The data type of a sprite button widget.
	/// </summary>
	public class TallenorUISpriteButtonData
	{
	}

	/// <summary>
	/// A tappable widget: raises its events from the OnClick and OnPress messages that NGUI sends.
	/// </summary>
	public class TallenorUIWidget<T> : MonoBehaviour
	{
		public delegate void OnWidgetClicked(TallenorUIWidget<T> pWidget);
		public event OnWidgetClicked onWidgetClicked;

		public delegate void OnWidgetPressed(TallenorUIWidget<T> pWidget, bool pIsDown);
		public event OnWidgetPressed onWidgetPressed;

		public bool Pressed;

		void OnClick()
		{
			if (this.onWidgetClicked != null)
			{
				this.onWidgetClicked(this);
			}
		}

		void OnPress(bool pIsDown)
		{
			if (this.onWidgetPressed != null)
			{
				this.onWidgetPressed(this, pIsDown);
			}
		}
	}

	public static class TallenorGlobalDefs
	{
		public static bool Settings_MusicIsOn = true;

		/// <summary>
		/// Instantiates the prefab as a child of pParent, at its origin, at scale one and on its layer.
		/// </summary>
		public static GameObject AddChild(GameObject pParent, GameObject pPrefab)
		{
			GameObject tChild = Object.Instantiate(pPrefab);
			tChild.transform.parent = pParent.transform;
			tChild.transform.localPosition = Vector3.zero;
			tChild.transform.localScale = Vector3.one;
			tChild.layer = pParent.layer;
			return tChild;
		}
	}
}
