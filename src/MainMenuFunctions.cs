/*
 * Runs the main menu. Awake applies the ad-free flag and the stored sound setting. Update shows
 * the free-coins button only while a rewarded ad is ready and opens the quit panel on Escape, and
 * the public methods serve the menu buttons. A finished rewarded ad adds 20 coins under the same
 * PlayerPrefs key the gameplay script writes, and every interstitial call here is gated on the
 * NoAds flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenuFunctions : MonoBehaviour {

	public AnimationClip InfoAnim;
	public AnimationClip InfoClose;
	public AnimationClip MedalsAnim;
	public AnimationClip MedalsClose;
	public AnimationClip QuitAnim;
	public AnimationClip QuitClose;

	public GameObject InfoObj;
	public GameObject MedalsObj;
	public GameObject QuitObj;
	public GameObject LoadImg;

	public AudioSource Click;

	// Public variables for music controls
	public Image SoundBtn;
	public Sprite SoundOffImg;
	public Sprite SoundOnImg;
	public AudioListener MusicAudio;

	int CoinsTotalCount;

	public GameObject FreeCoins;
	int Music;

	bool AdsPanel;
	// Use this for initialization
	void Start () 
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
		if (GoogleAnalytics.instance)
		{
			if(Application.loadedLevel ==0)
				GoogleAnalytics.instance.LogScreen("Main Menu");
		}
	}

	/// <summary>
	/// Unity calls Awake before Start whatever their order in the file, so the NoAds and music
	/// settings apply before ads are initialized.
	/// </summary>
	void Awake()
	{
		int adFree = PlayerPrefs.GetInt ("NoAds", 0);
		if(adFree == 1)
		{
			AdmobAd.Instance().DisableAd();
		}
		// Music Awake function

		Music = PlayerPrefs.GetInt ("music", 1);
		// Music is 1 unless stored as 0. AudioListener.volume is global, so this mutes or unmutes
		// all game audio.
		if (Music == 1)
		{
			AudioListener.volume = 1f; 			// making audio listener vol to 1
			SoundBtn.GetComponent<Image> ().sprite = SoundOnImg;		// loading the btn with the img
		} 
		else 
		{
			AudioListener.volume = 0f; // making audio listener vol to 0
			SoundBtn.GetComponent<Image> ().sprite = SoundOffImg;		// loading the btn with the img
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// AdsPanel stops the button from being re-activated every frame while an ad stays ready;
		// while none is ready, the button is hidden every frame.
		if (Advertisement.isInitialized && Advertisement.IsReady ())
		{
			if (!AdsPanel) 
			{
				AdsPanel = true;
				FreeCoins.gameObject.SetActive (true);
			}
		} else 
		{
			AdsPanel = false;
			FreeCoins.gameObject.SetActive (false);
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			//Ask For Quit Confirmation Panel
			int adFree = PlayerPrefs.GetInt ("NoAds", 0);
			if (adFree == 0) 
			{
				AdmobAd.Instance().ShowInterstitialAd ();
				AdmobAd.Instance().LoadInterstitialAd (true);
			}
			QuitObj.SetActive(true);
		}
	}

	/// <summary>
	/// Shows a rewarded ad if the zone is ready, and the result goes to AdCallbackhanler.
	/// </summary>
	public void ShowUnityAd(string zone="rewardedVideo")
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;

		if (Advertisement.IsReady (zone) && Advertisement.isInitialized) 
		{
			Advertisement.Show (zone, options);
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}

	void AdCallbackhanler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// A stored 35 becomes 55, for example. Skipped and failed ads give nothing.
			CoinsTotalCount = PlayerPrefs.GetInt ("NoOfCoinsCollected", 0);
			CoinsTotalCount = CoinsTotalCount + 20;
			PlayerPrefs.SetInt ("NoOfCoinsCollected", CoinsTotalCount);
			break;

		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}

	}

	public void Medals()
	{
		MedalsObj.SetActive (true);
		Click.Play ();
	}

	public void Info()
	{
		InfoObj.SetActive (true);
		Click.Play ();
	}

	public void Quit()
	{
		Click.Play ();
		Application.Quit ();
	}

	public void InfoCloseMethod()
	{
		InfoObj.SetActive (false);
		Click.Play ();
	}
	public void MedalsCloseMethod()
	{
		MedalsObj.SetActive (false);
		Click.Play ();
	}
	public void QuitCloseMethod()
	{
			QuitObj.SetActive (false);
			Click.Play ();
	}

	public void BallsSelection()
	{
		int adFree = PlayerPrefs.GetInt ("NoAds", 0);
		if (adFree == 0) 
		{

			// r is 0 to 3, so about one call in four shows an interstitial before scene 1 loads.
			int r = UnityEngine.Random.Range (0, 4);
			if (r == 2) 
			{
				AdmobAd.Instance().ShowInterstitialAd ();
				AdmobAd.Instance().LoadInterstitialAd (true);
			}
		}
		Click.Play ();
		LoadImg.SetActive (true);
		Application.LoadLevel (1);
	}
	public void SoundToggle()
	{
		// Reads the stored value rather than the field, so the toggle follows the saved setting
		// and then writes its opposite.
		Music = PlayerPrefs.GetInt ("music", 1);
		if (Music == 1) 
		{
			AudioListener.volume = 0f; // making audio listener vol to 0
			PlayerPrefs.SetInt ("music", 0);
			SoundBtn.GetComponent<Image> ().sprite = SoundOffImg;
		} else 
		{
			AudioListener.volume = 1f; // making audio listener vol to 1
			PlayerPrefs.SetInt ("music", 1);
			SoundBtn.GetComponent<Image> ().sprite = SoundOnImg;
		}
	}



	public void RateUs()
	{
		Click.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.rollingball");

	}

	public void MoreGames()
	{
		Click.Play ();
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
}
