/*
 * Base class for button handlers: release handling is required, press handling is optional.
 */
using UnityEngine;

public abstract class AVButtonHandler : MonoBehaviour {

	public abstract void MouseUp(string buttonName);
	public virtual void MouseDown(string buttonName) {}
}
