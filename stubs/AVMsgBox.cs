// Stand-in for the device's native dialog: Show prints it and it stays showing until the host
// answers it.
using System;
using UnityEngine;

namespace AVUtils
{
	public enum AVMsgBoxResponse
	{
		OK,
	}
}

public enum AVMsgBoxType
{
	OK,
}

public static class AVMsgBox
{
	static Action<AVUtils.AVMsgBoxResponse> s_Callback;
	static bool s_Showing;

	public static void Show(string title, string message, AVMsgBoxType type, Action<AVUtils.AVMsgBoxResponse> callback = null)
	{
		Debug.Log("Dialog: " + title + " - " + message + " [" + type + "]");
		s_Showing = true;
		s_Callback = callback;
	}

	public static bool IsShowingDialog()
	{
		return s_Showing;
	}

	/// <summary>
	/// Host side: presses the dialog's button, closing it and running its callback.
	/// </summary>
	public static void Answer()
	{
		Action<AVUtils.AVMsgBoxResponse> callback = s_Callback;
		s_Showing = false;
		s_Callback = null;
		if (callback != null)
			callback(AVUtils.AVMsgBoxResponse.OK);
	}
}
