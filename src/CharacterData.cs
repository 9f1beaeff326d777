using UnityEngine;

/// <summary>
/// A rider or bike of the select screen: its name, coin price, place on the scroll bar and
/// whether it is owned. Id 0 is owned from the start; other unlocks are saved.
/// </summary>
public abstract class UnlockableData
{
	protected readonly int m_ID;

	protected UnlockableData(int id, string name, int price, int posOnBar)
	{
		m_ID = id;
		Name = name;
		Price = price;
		PosOnBar = posOnBar;
	}

	public string Name { get; private set; }
	public int Price { get; private set; }
	public int PosOnBar { get; private set; }

	protected abstract string Kind { get; }

	/// <summary>
	/// The id the player has equipped, saved in PlayerData.
	/// </summary>
	protected abstract int Selected { get; set; }

	public bool IsEquipped
	{
		get { return Selected == m_ID; }
	}

	public bool IsUnlocked
	{
		get { return m_ID == 0 || PlayerPrefs.GetInt(Kind + "Unlocked" + m_ID, 0) == 1; }
	}

	public void Unlock()
	{
		PlayerPrefs.SetInt(Kind + "Unlocked" + m_ID, 1);
	}

	public void UnlockAndSelect()
	{
		Unlock();
		Selected = m_ID;
	}
}

/// <summary>
/// The riders, by the ids of BMXCharaceBikeManager's character list.
/// </summary>
public class CharacterData : UnlockableData
{
	static readonly CharacterData[] m_Characters = new CharacterData[]
	{
		new CharacterData(0, "Max", 0, 0),
		new CharacterData(1, "Josh", 5000, 4),
		new CharacterData(2, "Leon", 10000, 3),
		new CharacterData(3, "Amy", 5000, 1),
		new CharacterData(4, "Ninja", 20000, 2),
		new CharacterData(5, "Johnny", 30000, 6),
		new CharacterData(6, "Charlie", 25000, 5),
		new CharacterData(7, "Roboy", 50000, 7),
	};

	CharacterData(int id, string name, int price, int posOnBar) : base(id, name, price, posOnBar)
	{
	}

	public static CharacterData GetDataForID(int id)
	{
		return m_Characters[id];
	}

	protected override string Kind
	{
		get { return "Character"; }
	}

	protected override int Selected
	{
		get { return PlayerData.CharacterSelected; }
		set { PlayerData.CharacterSelected = value; }
	}
}
