/*
 * Builds three tables of asset entries (characters, bikes and gliders), each a list of slots where
 * every slot holds an array of variant entries with a resource path. Awake calls Initialize, which
 * fills all three tables once. Getters pick an entry by slot and variant, and the Clear methods
 * call Unload on every entry. DestroyAll runs the three Clear methods in turn. Initialize must
 * have run before any other method, since the others use the lists directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class BMXCharaceBikeManager : MonoBehaviour {
	/// <summary>
	/// Character table: 8 slots, each an array of 3 entries whose paths are identical within a
	/// slot.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_CharacterAssetData;
	/// <summary>
	/// Bike table: 8 slots, each an array of exactly 1 entry, so the only valid variant index is 0.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_BikeAssetData;
	/// <summary>
	/// Glider table: same shape as the bike table, 8 slots of 1 entry each.
	/// </summary>
	private List<BMXCharacterAssetData[]> m_GliderAssetData;

	void Start()
	{
		
	}

	void Awake()
	{
		// Filling the tables in Awake means they exist before any Start call in the scene, so
		// other scripts can query them from their own Start.
		Initialize();
	}

	public void ClearCharacters()
	{
		// Walks every slot and every variant. Entries are only unloaded, never removed, so Count
		// stays 8 and the getters still return the same objects afterwards.
		for(int i=0; i<m_CharacterAssetData.Count; i++){
			for(int j=0; j<m_CharacterAssetData[i].Length; j++){
				m_CharacterAssetData[i][j].Unload();	
			}
		}
	}

	public void ClearBikes()
	{
		for(int i=0; i<m_BikeAssetData.Count; i++){
			for(int j=0; j<m_BikeAssetData[i].Length; j++){
				m_BikeAssetData[i][j].Unload();	
			}
		}
	}

	public void ClearGliders()
	{
		for(int i=0; i<m_GliderAssetData.Count; i++){
			for(int j=0; j<m_GliderAssetData[i].Length; j++){
				m_GliderAssetData[i][j].Unload();	
			}
		}
	}

	public void DestroyAll()
	{
		// Characters, then bikes, then gliders; each call is independent, so the order only
		// matters if Unload itself has side effects between tables.
		ClearCharacters();
		ClearBikes();
		ClearGliders();
	}

	public BMXCharacterAssetData GetCharacter(int pos, int costume)
	{
		// Only the upper bound of pos is checked: GetCharacter(8, 0) returns null because Count is
		// 8, while GetCharacter(3, 1) returns the second entry of the Girl slot. costume is used
		// as given, so it must lie in 0..2 here.
		if(m_CharacterAssetData.Count>pos){
			return m_CharacterAssetData[pos][costume];
		}
		return null;
	}

	public BMXCharacterAssetData GetBike(int pos, int costume)
	{
		// Bike slots hold one entry, so costume must be 0: GetBike(7, 0) gives the
		// "Bikes/Bmx_Robot" entry, and any pos of 8 or more gives null.
		if(m_BikeAssetData.Count>pos){
			return m_BikeAssetData[pos][costume];
		}
		return null;
	}

	public BMXCharacterAssetData GetGlider(int pos, int costume)
	{
		// Same lookup as GetBike, with variant 0 as the only valid costume; GetGlider(0, 0) gives
		// the "Gliders/Handglider_Boy" entry.
		if(m_GliderAssetData.Count>pos){
			return m_GliderAssetData[pos][costume];
		}
		return null;
	}

	/// <summary>
	/// Only the character list is tested as the "already built" flag; this covers all three because
	/// they are created together just below, so repeated calls leave the existing entries and their
	/// loaded state untouched.
	/// </summary>
	private void Initialize()
	{
		//if already set return
		if(m_CharacterAssetData!=null) return;

		//create the data for the resources
		m_CharacterAssetData     = new List<BMXCharacterAssetData[]>();
		m_BikeAssetData          = new List<BMXCharacterAssetData[]>();
		m_GliderAssetData        = new List<BMXCharacterAssetData[]>();

		//Add boy
		BMXCharacterAssetData[] boyData = new BMXCharacterAssetData[3];
		// Each variant gets its own new object even though the path repeats, so unloading or
		// loading one variant does not touch its siblings.
		boyData[0] = new BMXCharacterAssetData();
		boyData[0].Path = "Characters/Bmx Boy";
		
		boyData[1] = new BMXCharacterAssetData();
		boyData[1].Path = "Characters/Bmx Boy";
		
		boyData[2] = new BMXCharacterAssetData();
		boyData[2].Path = "Characters/Bmx Boy";

		// Inserting at index equal to the current count appends, so each slot's index is the pos
		// used by the getters; List.Insert throws if the index exceeds the count, so these calls
		// must stay in ascending order.
		m_CharacterAssetData.Insert(0,boyData);

		//Add boy eric
		BMXCharacterAssetData[] boyEricData = new BMXCharacterAssetData[3];
		boyEricData[0] = new BMXCharacterAssetData();
		boyEricData[0].Path = "Characters/Bmx Boy Eric";

		boyEricData[1] = new BMXCharacterAssetData();
		boyEricData[1].Path = "Characters/Bmx Boy Eric";

		boyEricData[2] = new BMXCharacterAssetData();
		boyEricData[2].Path = "Characters/Bmx Boy Eric";

		m_CharacterAssetData.Insert(1,boyEricData);

		//Add trendyboy
		BMXCharacterAssetData[] trendyboyData = new BMXCharacterAssetData[3];
		trendyboyData[0] = new BMXCharacterAssetData();
		trendyboyData[0].Path = "Characters/Trendy_Boy";
		
		trendyboyData[1] = new BMXCharacterAssetData();
		trendyboyData[1].Path = "Characters/Trendy_Boy";
		
		trendyboyData[2] = new BMXCharacterAssetData();
		trendyboyData[2].Path = "Characters/Trendy_Boy";

		// Trendy_Boy sits at character slot 2, which has no counterpart name in the bike or glider
		// tables.
		m_CharacterAssetData.Insert(2,trendyboyData);

		//Add Girl
		BMXCharacterAssetData[] girlData = new BMXCharacterAssetData[3];
		girlData[0] = new BMXCharacterAssetData();
		girlData[0].Path = "Characters/Girl";
		
		girlData[1] = new BMXCharacterAssetData();
		girlData[1].Path = "Characters/Girl";
		
		girlData[2] = new BMXCharacterAssetData();
		girlData[2].Path = "Characters/Girl";

		m_CharacterAssetData.Insert(3,girlData);

		//Add Ninja
		BMXCharacterAssetData[] ninjaData = new BMXCharacterAssetData[3];
		ninjaData[0] = new BMXCharacterAssetData();
		ninjaData[0].Path = "Characters/Ninja";
		
		ninjaData[1] = new BMXCharacterAssetData();
		ninjaData[1].Path = "Characters/Ninja";
		
		ninjaData[2] = new BMXCharacterAssetData();
		ninjaData[2].Path = "Characters/Ninja";

		m_CharacterAssetData.Insert(4,ninjaData);

		//Add Daredevil
		BMXCharacterAssetData[] daredevilData = new BMXCharacterAssetData[3];
		daredevilData[0] = new BMXCharacterAssetData();
		daredevilData[0].Path = "Characters/Daredevil";

		daredevilData[1] = new BMXCharacterAssetData();
		daredevilData[1].Path = "Characters/Daredevil";

		daredevilData[2] = new BMXCharacterAssetData();
		daredevilData[2].Path = "Characters/Daredevil";

		// Daredevil is slot 5 here but slot 5 is also Daredevil in the bike and glider tables only
		// because of their own separate ordering below.
		m_CharacterAssetData.Insert(5,daredevilData);

		//Add Cheetah
		BMXCharacterAssetData[] cheetahData = new BMXCharacterAssetData[3];
		cheetahData[0] = new BMXCharacterAssetData();
		cheetahData[0].Path = "Characters/Cheetah";

		cheetahData[1] = new BMXCharacterAssetData();
		cheetahData[1].Path = "Characters/Cheetah";

		cheetahData[2] = new BMXCharacterAssetData();
		cheetahData[2].Path = "Characters/Cheetah";

		m_CharacterAssetData.Insert(6,cheetahData);

		//Add Robot
		BMXCharacterAssetData[] robotData = new BMXCharacterAssetData[3];
		robotData[0] = new BMXCharacterAssetData();
		robotData[0].Path = "Characters/Robot";

		robotData[1] = new BMXCharacterAssetData();
		robotData[1].Path = "Characters/Robot";

		robotData[2] = new BMXCharacterAssetData();
		robotData[2].Path = "Characters/Robot";
		
		m_CharacterAssetData.Insert(7,robotData);

//BIKES
		//Add boy bike data
		BMXCharacterAssetData[] boyBiketData = new BMXCharacterAssetData[1];
		// The same pos does not name the same figure in every table: pos 2 is Trendy_Boy among
		// characters but Bmx_Girl among bikes, and pos 4 is Ninja versus Bmx_Cheetah.
		boyBiketData[0] = new BMXCharacterAssetData();
		boyBiketData[0].Path = "Bikes/Bmx_Boy";

		m_BikeAssetData.Insert(0,boyBiketData);

		//Add bike Eric
		BMXCharacterAssetData[] boyEricBiketData = new BMXCharacterAssetData[1];
		boyEricBiketData[0] = new BMXCharacterAssetData();
		boyEricBiketData[0].Path = "Bikes/Bmx_Eric";
		
		m_BikeAssetData.Insert(1,boyEricBiketData);

		//Add bike Girl
		BMXCharacterAssetData[] girlBiketData = new BMXCharacterAssetData[1];
		girlBiketData[0] = new BMXCharacterAssetData();
		girlBiketData[0].Path = "Bikes/Bmx_Girl";
		
		m_BikeAssetData.Insert(2,girlBiketData);

		//Add bike Ninja
		BMXCharacterAssetData[] ninjaBiketData = new BMXCharacterAssetData[1];
		ninjaBiketData[0] = new BMXCharacterAssetData();
		ninjaBiketData[0].Path = "Bikes/Bmx_Ninja";
		
		m_BikeAssetData.Insert(3,ninjaBiketData);

		//Add bike Cheetah
		BMXCharacterAssetData[] cheetahBiketData = new BMXCharacterAssetData[1];
		cheetahBiketData[0] = new BMXCharacterAssetData();
		cheetahBiketData[0].Path = "Bikes/Bmx_Cheetah";
		
		m_BikeAssetData.Insert(4,cheetahBiketData);

		//Add Daredevil
		BMXCharacterAssetData[] daredevilBiketData = new BMXCharacterAssetData[1];
		daredevilBiketData[0] = new BMXCharacterAssetData();
		daredevilBiketData[0].Path = "Bikes/Bmx_Daredevil";
		
		m_BikeAssetData.Insert(5,daredevilBiketData);

		//Add Hipster
		BMXCharacterAssetData[] hipsterBiketData = new BMXCharacterAssetData[1];
		hipsterBiketData[0] = new BMXCharacterAssetData();
		hipsterBiketData[0].Path = "Bikes/Bmx_Hipster";
		
		// Hipster appears only in the bike and glider tables; character slot 6 is Cheetah instead.
		m_BikeAssetData.Insert(6,hipsterBiketData);

		//Add Robot
		BMXCharacterAssetData[] robotBiketData = new BMXCharacterAssetData[1];
		robotBiketData[0] = new BMXCharacterAssetData();
		robotBiketData[0].Path = "Bikes/Bmx_Robot";
		
		m_BikeAssetData.Insert(7,robotBiketData);

//GLIDERS
		//Add boy glider data
		BMXCharacterAssetData[] boyGliderData = new BMXCharacterAssetData[1];
		// Glider slots follow the same order as the bike slots, so a given pos picks the matching
		// bike and glider names.
		boyGliderData[0] = new BMXCharacterAssetData();
		boyGliderData[0].Path = "Gliders/Handglider_Boy";
		
		m_GliderAssetData.Insert(0,boyGliderData);
		
		//Add glider Eric
		BMXCharacterAssetData[] boyEricGliderData = new BMXCharacterAssetData[1];
		boyEricGliderData[0] = new BMXCharacterAssetData();
		boyEricGliderData[0].Path = "Gliders/Handglider_Eric";
		
		m_GliderAssetData.Insert(1,boyEricGliderData);
		
		//Add glider Girl
		BMXCharacterAssetData[] girlGliderData = new BMXCharacterAssetData[1];
		girlGliderData[0] = new BMXCharacterAssetData();
		girlGliderData[0].Path = "Gliders/Handglider_Girl";
		
		m_GliderAssetData.Insert(2,girlGliderData);
		
		//Add glider Ninja
		BMXCharacterAssetData[] ninjaGliderData = new BMXCharacterAssetData[1];
		ninjaGliderData[0] = new BMXCharacterAssetData();
		ninjaGliderData[0].Path = "Gliders/Handglider_Ninja";
		
		m_GliderAssetData.Insert(3,ninjaGliderData);
		
		//Add glider Cheetah
		BMXCharacterAssetData[] cheetahGliderData = new BMXCharacterAssetData[1];
		cheetahGliderData[0] = new BMXCharacterAssetData();
		cheetahGliderData[0].Path = "Gliders/Handglider_Cheetah";
		
		m_GliderAssetData.Insert(4,cheetahGliderData);
		
		//Add Daredevil
		BMXCharacterAssetData[] daredevilGliderData = new BMXCharacterAssetData[1];
		daredevilGliderData[0] = new BMXCharacterAssetData();
		daredevilGliderData[0].Path = "Gliders/Handglider_Daredevil";
		
		m_GliderAssetData.Insert(5,daredevilGliderData);
		
		//Add Hipster
		BMXCharacterAssetData[] hipsterGliderData = new BMXCharacterAssetData[1];
		hipsterGliderData[0] = new BMXCharacterAssetData();
		hipsterGliderData[0].Path = "Gliders/Handglider_Hipster";
		
		m_GliderAssetData.Insert(6,hipsterGliderData);
		
		//Add Robot
		BMXCharacterAssetData[] robotGliderData = new BMXCharacterAssetData[1];
		robotGliderData[0] = new BMXCharacterAssetData();
		robotGliderData[0].Path = "Gliders/Handglider_Robot";
		
		// Final insert brings the glider table to 8 slots, matching the other two tables' counts.
		m_GliderAssetData.Insert(7,robotGliderData);
	}
}
