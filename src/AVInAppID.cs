/// <summary>
/// Called by the store when a purchase of the product completes.
/// </summary>
public delegate void InAppBoughtFunction();

/// <summary>
/// One product of the in-app store, with its id in each store and what buying it does.
/// </summary>
public class AVInAppID
{
	public string Name;
	public string AndroidID;
	public string iOSID;
	public string WindowsPhoneID;
	public string AmazonID;
	public string Display;
	public bool isConsumable;
	public InAppBoughtFunction OnBought;
}
