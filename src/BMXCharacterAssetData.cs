using UnityEngine;

/// <summary>
/// One rider, bike or glider model, loaded from Resources by its path when it is needed.
/// </summary>
public class BMXCharacterAssetData
{
	public string Path;

	public Object ObjectData { get; private set; }

	public bool IsLoaded()
	{
		return ObjectData != null;
	}

	public void Load()
	{
		ObjectData = Resources.Load(Path);
	}

	public void Unload()
	{
		ObjectData = null;
	}
}
