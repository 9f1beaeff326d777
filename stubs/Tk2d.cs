// Stand-in for 2D Toolkit's UI components and ButtonEventHandler (a UI kit's button). Touches
// come from the host through Tap(), which only reaches an object that is active on screen.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	/// <summary>
	/// Host side: a tap on the item. Returns false when the item is not on screen.
	/// </summary>
	public bool Tap()
	{
		if (!gameObject.activeInHierarchy)
			return false;
		if (OnClick != null)
			OnClick();
		return true;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; } = "";
}

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale { get; set; } = Vector3.one;
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public event Action<tk2dUIToggleButton> OnToggle;

	bool m_IsOn;

	/// <summary>
	/// Sets the state without raising OnToggle.
	/// </summary>
	public void SetOn(bool isOn)
	{
		m_IsOn = isOn;
	}

	/// <summary>
	/// Host side: a tap flips the state and raises OnToggle.
	/// </summary>
	public bool Tap()
	{
		if (!gameObject.activeInHierarchy)
			return false;
		m_IsOn = !m_IsOn;
		if (OnToggle != null)
			OnToggle(this);
		return true;
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	float m_Value;

	public float ContentLength { get; set; } = 3f;
	public float VisibleAreaLength { get; set; } = 1f;

	/// <summary>
	/// The scroll position, 0 at the start of the content and 1 at its end.
	/// </summary>
	public float Value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}

public class ButtonEventHandler : MonoBehaviour
{
	public event EventHandler onTouchUpInside;

	/// <summary>
	/// Host side: a touch released inside the button.
	/// </summary>
	public bool Tap()
	{
		if (!gameObject.activeInHierarchy)
			return false;
		if (onTouchUpInside != null)
			onTouchUpInside(this, EventArgs.Empty);
		return true;
	}
}
