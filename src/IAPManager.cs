using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Gives UI buttons one parameterless entry per store product. Each method forwards to the matching
/// method on the shared Purchaser.Instance, and this class holds no state of its own.
/// </summary>
public class IAPManager : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void COINS100()
    {
        Purchaser.Instance.Buy100COINS();
    }

    public void COINS250()
    {
        Purchaser.Instance.Buy250COINS();
    }
	
    public void COINS500()
    {
        Purchaser.Instance.Buy500COINS();
    }

    public void COINS1000()
    {
        Purchaser.Instance.Buy1000COINS();
    }
	
    public void COINS5000()
    {
        Purchaser.Instance.Buy5000COINS();
    }

    public void NoAds()
    {
        Purchaser.Instance.BuyNoAds();
    }
}
