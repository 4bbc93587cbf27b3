/*
 * Reads the stored gold, silver and bronze badge totals once in Start and writes them to three
 * texts. Counts under 100 get one leading space, so 7 shows as " 7" and 150 as "150".
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalsCounter : MonoBehaviour {

	public Text GBadgeTxt;
	public Text SBadgeTxt;
	public Text BBadgeTxt;

	int Gcount;
	int Scount;
	int Bcount;

	private string GBadgeKey = "TotalGBadges";
	private string SBadgeKey = "TotalSBadges";
	private string BBadgeKey = "TotalBBadges";
	// Use this for initialization
	void Start () 
	{
		Gcount = PlayerPrefs.GetInt (GBadgeKey,0);
		if (Gcount < 100) 
		{
			GBadgeTxt.text = " " + Gcount;
		} 
		else 
		{
			GBadgeTxt.text = "" + Gcount;
		}

		Scount = PlayerPrefs.GetInt (SBadgeKey,0);
		if (Scount < 100) 
		{
			SBadgeTxt.text = " " + Scount;
		} 
		else 
		{
			SBadgeTxt.text = "" + Scount;
		}

		Bcount = PlayerPrefs.GetInt (BBadgeKey,0);
		if (Bcount < 100) 
		{
			BBadgeTxt.text = " " + Bcount;
		} 
		else 
		{
			BBadgeTxt.text = "" + Bcount;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
