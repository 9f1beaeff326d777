/*
 * Holds one house advert's settings and image; pressing it opens its link with its slot id as
 * referral.
 */
using UnityEngine;

[System.Serializable]
public class AVHouseAd {
	public bool HD;
    public bool active;
    public bool defaultAd;
	public int updateTime;
	public float x, y;
	public string slotId;
	public string adURL;
	public string imageURL;
	public Texture2D image;
	
	public void AdvertPressed()
	{
		AVHouseAdInterface.OpenHouseAdUrl(adURL, slotId);
	}
}
