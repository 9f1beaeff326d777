using System;
using UnityEngine;

/// <summary>
/// The testing switches of the track editor.
/// </summary>
public static class REMain
{
	public static bool IsInTestingMode { get; set; }

	/// <summary>
	/// The speed the , and . keys set, within 0.4 to 0.8.
	/// </summary>
	public static float TestingSpeed { get; set; } = 0.4f;
}

public static class REUtility
{
	/// <summary>
	/// Whether either shift key is held.
	/// </summary>
	public static bool ShiftHeld()
	{
		return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
	}
}

/// <summary>
/// The size of the screen, read once at the start.
/// </summary>
public static class DrawingSettings
{
	public static int ScreenWidth;
	public static int ScreenHeight;

	public static void DetectDimensions()
	{
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
	}
}

/// <summary>
/// Where the camera stands for a menu: a position and Euler angles.
/// </summary>
[Serializable]
public class CutsceneCameraTransform
{
	public Vector3 CamPosition;
	public Vector3 CamRotation;
}

/// <summary>
/// A camera that follows the rider.
/// </summary>
public class CameraAttachment : MonoBehaviour
{
}
