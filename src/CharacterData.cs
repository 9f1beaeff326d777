using UnityEngine;

/// <summary>
/// A rider or bike of the select screen: its name, coin price, place on the scroll bar and
/// whether it is owned. Id 0 is owned from the start; other unlocks are saved.
/// </summary>
public abstract class UnlockableData
{
	readonly string m_Kind;
	readonly int m_ID;

	protected UnlockableData(string kind, int id, string name, int price, int posOnBar)
	{
		m_Kind = kind;
		m_ID = id;
		Name = name;
		Price = price;
		PosOnBar = posOnBar;
	}

	public string Name { get; private set; }
	public int Price { get; private set; }
	public int PosOnBar { get; private set; }

	/// <summary>
	/// Whether this is the id the player has equipped: PlayerData.CharacterSelected or BikeSelected,
	/// saved under the kind's key.
	/// </summary>
	public bool IsEquipped
	{
		get { return PlayerPrefs.GetInt(m_Kind + "Selected", 0) == m_ID; }
	}

	public bool IsUnlocked
	{
		get { return m_ID == 0 || PlayerPrefs.GetInt(m_Kind + "Unlocked" + m_ID, 0) == 1; }
	}

	public void Unlock()
	{
		PlayerPrefs.SetInt(m_Kind + "Unlocked" + m_ID, 1);
	}

	public void UnlockAndSelect()
	{
		Unlock();
		PlayerPrefs.SetInt(m_Kind + "Selected", m_ID);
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

	CharacterData(int id, string name, int price, int posOnBar) : base("Character", id, name, price, posOnBar)
	{
	}

	public static CharacterData GetDataForID(int id)
	{
		return m_Characters[id];
	}
}
