/// <summary>
/// The bikes, by the ids of BMXCharaceBikeManager's bike list.
/// </summary>
public class BikeData : UnlockableData
{
	/// <summary>
	/// Each entry sits at the index of its id, as GetDataForID reads m_Bikes[id]. The arguments are
	/// id, name, coin price and place on the scroll bar.
	/// </summary>
	static readonly BikeData[] m_Bikes = new BikeData[]
	{
		new BikeData(0, "Max's BMX", 0, 0),
		new BikeData(1, "Josh's BMX", 4000, 3),
		new BikeData(2, "Amy's BMX", 4000, 1),
		new BikeData(3, "Ninja's BMX", 15000, 6),
		new BikeData(4, "Charlie's BMX", 20000, 5),
		new BikeData(5, "Johnny's BMX", 25000, 4),
		new BikeData(6, "Leon's BMX", 8000, 2),
		new BikeData(7, "Roboy's BMX", 50000, 7),
	};

	BikeData(int id, string name, int price, int posOnBar) : base("Bike", id, name, price, posOnBar)
	{
	}

	public static BikeData GetDataForID(int id)
	{
		return m_Bikes[id];
	}
}
