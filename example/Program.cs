// The start: the game has no main program of its own, as the engine loads its scene and calls
// the scripts. This does the engine's part: it builds the scene, runs frames and turns typed
// commands into taps, keys and menu changes, one command a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printed on an empty line and whenever Run returns false, which happens only for an unknown
	/// command or an unreadable frames or key argument.
	/// </summary>
	const string Usage = "commands: frames N | tap PATH | open MENU | play | key KEY[+KEY] | ok | look | quit";

	/// <summary>
	/// The top-level objects of the scene, in the order BuildScene adds them; Find searches only
	/// below these, so an object reached from none of them cannot be tapped or opened.
	/// </summary>
	static readonly List<GameObject> s_Roots = new List<GameObject>();
	static tk2dTextMesh s_FpsLabel;

	public static void Main()
	{
		BuildScene();
		EngineLoop.Frame();
		// The device sends focus as the app opens and pause as it goes to the background.
		EngineLoop.SendToAll("OnApplicationFocus", true);
		Console.WriteLine(Usage);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// At most two parts: the command, and the rest of the line kept whole, so "tap A/B C"
			// gives the argument "A/B C".
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			// A blank or all-space line trims to nothing and splits into zero words.
			if (words.Length == 0)
			{
				Console.WriteLine(Usage);
				continue;
			}
			if (words[0] == "quit")
				break;
			if (!Run(words[0], arg))
				Console.WriteLine(Usage);
		}
		// Reached on quit or at the end of input; pause is sent as the device does on going to the
		// background, then the prefs are written.
		EngineLoop.SendToAll("OnApplicationPause", true);
		PlayerPrefs.Save();
		Console.WriteLine("Saved to " + Application.persistentDataPath);
	}

	static void BuildScene()
	{
		s_Roots.Add(Scene.Build<Camera>("Main Camera").gameObject);
		s_Roots.Add(Scene.Build<GameAudioController>().gameObject);
		s_Roots.Add(Scene.Build<BMXCharaceBikeManager>().gameObject);
		s_Roots.Add(Scene.Build<BMXEnvironmentManager>().gameObject);
		s_Roots.Add(Scene.Build<DailyTaskManager>().gameObject);
		NMenuManager menus = Scene.Build<NMenuManager>();
		// The loop below turns each IMenu field's name into its object's name by dropping the
		// first two characters, so m_Shop names MenuShop, the name that open and tap paths use;
		// non-menu fields such as m_Notification are skipped.
		s_Roots.Add(menus.gameObject);
		// Menu objects are named after their screen, as in the scene file.
		foreach (FieldInfo f in typeof(NMenuManager).GetFields())
			if (f.GetValue(menus) is IMenu menu)
				menu.gameObject.name = "Menu" + f.Name.Substring(2);
		// The buttons that a holder hides sit inside that holder, as the scene file nests them.
		MenuFreeCoinGem free = menus.m_FreeCoinGem;
		// Parented with local positions kept, so each button sits where it was relative to its
		// holder.
		Nest(free.FacebookHolder, free.LikeFacebook);
		Nest(free.TwitterHolder, free.LikeTwitter);
		MenuCharacterSelect select = menus.m_CharacterSelect;
		Nest(select.BikeScroll, select.BikeBoy, select.BikeGirl, select.BikeTrendy, select.BikeEric, select.BikeDarevil, select.BikeCheetah, select.BikeNinja, select.BikeRobot);
		Nest(select.CharacterScroll, select.Boy, select.Girl, select.Ninja, select.Trendy, select.Eric, select.Cheetah, select.Daredevil, select.Robot);
		s_Roots.Add(Scene.Build<csGranRun>().gameObject);

		// Kept inactive until both components are on it, so, as Unity defers Awake for inactive
		// objects, neither wakes before the other exists.
		GameObject fps = new GameObject("FPSCounter");
		fps.SetActive(false);
		s_FpsLabel = fps.AddComponent<tk2dTextMesh>();
		fps.AddComponent<FPSCounter>();
		fps.SetActive(true);
		s_Roots.Add(fps);
	}

	static void Nest(GameObject holder, params Component[] items)
	{
		foreach (Component item in items)
			item.transform.SetParent(holder.transform, false);
	}

	/// <summary>
	/// Commands that break out of the switch are followed by one frame so their effect shows;
	/// frames, look and a failed open return without it.
	/// </summary>
	static bool Run(string command, string arg)
	{
		switch (command)
		{
			case "frames":
				int count;
				// Zero is allowed: no frame runs, but the riding line may still print.
				if (!int.TryParse(arg, out count) || count < 0)
					return false;
				for (int i = 0; i < count; i++)
					EngineLoop.Frame();
				if (GameData.GameState == GameState.Playing && GameData.PlayerCurrentCell != null)
					Console.WriteLine("Riding: " + GameData.PlayerCurrentCell.CellType + " cell at " + GameData.PlayerCurrentCell.CellPosition + ", " + GameData.CoinsToSpend + " coins");
				return true;
			case "tap":
				GameObject target = Find(arg);
				// An object found but inactive in the hierarchy counts as not on screen.
				if (target == null || !target.activeInHierarchy)
					Console.WriteLine("nothing on screen at " + arg);
				else if (!Tap(target))
					Console.WriteLine(arg + " is not a button on screen");
				break;
			case "open":
				GameObject menu = Find(arg);
				if (menu == null || menu.GetComponent<IMenu>() == null)
				{
					Console.WriteLine("no menu " + arg);
					return true;
				}
				NMenuManager.Manager.PushMenu(menu.GetComponent<IMenu>());
				break;
			case "play":
				csGranRun.Instance.StartNewGame();
				break;
			case "key":
				List<KeyCode> keys = new List<KeyCode>();
				// "key LeftShift+A" holds two keys; names match case-insensitively, and one bad
				// name rejects the whole command with nothing held.
				foreach (string name in arg.Split('+'))
				{
					KeyCode key;
					if (!Enum.TryParse(name, true, out key))
						return false;
					keys.Add(key);
				}
				Input.HoldForOneFrame(keys.ToArray());
				break;
			case "ok":
				// Answer is still called when no dialog shows; only the message tells the user.
				if (!AVMsgBox.IsShowingDialog())
					Console.WriteLine("no dialog showing");
				AVMsgBox.Answer();
				break;
			case "look":
				Look();
				return true;
			default:
				return false;
		}
		EngineLoop.Frame();
		return true;
	}

	/// <summary>
	/// The first match among tk2dUIItem, toggle and ButtonEventHandler takes the tap; false when
	/// the object has none of them.
	/// </summary>
	static bool Tap(GameObject target)
	{
		tk2dUIItem item = target.GetComponent<tk2dUIItem>();
		tk2dUIToggleButton toggle = target.GetComponent<tk2dUIToggleButton>();
		ButtonEventHandler button = target.GetComponent<ButtonEventHandler>();
		return item != null ? item.Tap() : toggle != null ? toggle.Tap() : button != null && button.Tap();
	}

	/// <summary>
	/// An object by its path: each name is found anywhere below the one before it, the first
	/// anywhere in the scene.
	/// </summary>
	static GameObject Find(string path)
	{
		// Each path segment is searched breadth first, so the shallowest object of that name wins,
		// ties going to the earlier root or child. Inactive objects are found too; Run checks
		// activity afterwards.
		IEnumerable below = s_Roots.ConvertAll(root => root.transform);
		Transform found = null;
		foreach (string name in path.Split('/'))
		{
			Queue<Transform> open = new Queue<Transform>();
			foreach (Transform t in below)
				open.Enqueue(t);
			found = null;
			while (found == null && open.Count > 0)
			{
				Transform t = open.Dequeue();
				if (t.gameObject.name == name)
					found = t;
				foreach (Transform child in t)
					open.Enqueue(child);
			}
			if (found == null)
				return null;
			// A Transform enumerates its children, so the next segment is searched below found,
			// not found itself: "A/B" finds a B that is a descendant of A.
			below = found;
		}
		return found.gameObject;
	}

	/// <summary>
	/// Prints the open panel's visible tree, then the FPS text, the wallet and a hint when a dialog
	/// waits.
	/// </summary>
	static void Look()
	{
		IMenu top = NMenuManager.Manager.TopMenu;
		if (top == null)
			Console.WriteLine("no menu open");
		else
			Print(top.transform, top.gameObject.name);
		Console.WriteLine("FPSCounter: " + s_FpsLabel.text);
		Console.WriteLine("Wallet: " + GameData.CoinsToSpend + " coins, " + GameData.GemsToSpend + " gems, " + GameData.HelmetQuantity + " helmets");
		if (AVMsgBox.IsShowingDialog())
			Console.WriteLine("A dialog is showing: ok answers it");
	}

	/// <summary>
	/// An inactive object hides its whole subtree; an object is marked as a button by the same
	/// three components that Tap accepts.
	/// </summary>
	static void Print(Transform t, string path)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
		string kind = t.GetComponent<tk2dUIItem>() != null || t.GetComponent<tk2dUIToggleButton>() != null || t.GetComponent<ButtonEventHandler>() != null ? " [button]" : "";
		Console.WriteLine("  " + path + kind + (text != null ? ": " + text.text : ""));
		foreach (Transform child in t)
			Print(child, path + "/" + child.gameObject.name);
	}
}
