/*
 * Drives the player ball during a run. Awake applies the chosen skin and the number of extra
 * lives, and the trigger callbacks react to power-ups, coins, respawn markers and enemies. Each
 * power-up uses two Invoke chains: one drains a UI fill bar by 0.05 a second, and one checks after
 * 20 seconds whether the bar has emptied before undoing the effect. An enemy hit spends a life,
 * offers a rewarded ad that leads through a countdown back into play, or ends the run. The static
 * flags multiplier, magneteffectunable, GiveFreeChance and TimeIsPaused carry state to other
 * scripts.
 */
using System;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Expected on the ball object itself, since it reads its own Renderer and AudioSource and receives
/// its own trigger events.
/// </summary>
public class InitializingScript : MonoBehaviour
{
	public GameObject GameOverTag;		//PreFab
	public GameObject BestImg;

	public GameObject MenuPanel;
	public GameObject spawnPoint;

	public GameObject LightC;

	public GameObject RateUsPanel;

	public Text HighscoreTxt1;		//Score
	public Text HighscoreTxt2;		//Score Value
	public Text HighscoreTxt3;		//Best
	public Text HighscoreTxt4;		//Best Value

	public AudioClip GameOverAudio; 
	public AudioClip CoinCollectionAudio;
	public AudioClip Highest;

	public Texture[] textures;		// For Ball Skin Change
	public GameObject FireParticle;

	/// <summary>
	/// These strings are PlayerPrefs keys. CollectablesCount holds the key, not a count, and
	/// MainMenuFunctions adds ad rewards under the same key string.
	/// </summary>
	private string highScoreKey = "HighestRecordedScore";
	private int HighestRecordedScore;
	private string CollectablesCount = "NoOfCoinsCollected";
	private int TotalCoinsCollected;

	/// <summary>
	/// BallNumber is the 1-based skin choice read from PlayerPrefs. NoOfChances is the number of
	/// extra lives left, and also the index of the last life icon still shown.
	/// </summary>
	private int BallNumber;
	private int NoOfChances;

	/// <summary>
	/// Once is 1 after an enemy has cost a life, so further enemy triggers entered before leaving
	/// it cost nothing; OnTriggerExit sets it back to 0.
	/// </summary>
	private int Once;
	/// <summary>
	/// Guards SavePrefs so coins and score are written at most once per run, since game over can be
	/// reached from a hit, a skipped or failed ad, or NoSaveLife.
	/// </summary>
	private bool savePrefsCalled = false;

	public GameObject[] Chances;		// Lifes, turned off gradually on hit
	public GameObject SaveLifePop;		// AskingForSaveLife Panel

	public Text CountDownText;

	/// <summary>
	/// Countdown seconds shown after a finished rewarded ad; CountDown decrements it and puts it
	/// back to 3 when done.
	/// </summary>
	private int time = 3;

	/// <summary>
	/// Must be true for the save-life offer to appear. NowContinue and NoSaveLife clear it, and
	/// nothing in this class sets it back to true.
	/// </summary>
	public static bool GiveFreeChance;		// To Avoid Repeatitive Calling of SaveLifeFunction
	public static bool TimeIsPaused;
	GameObject Branch;

	public GameObject MultiplierColEffect;
	public AudioSource MultiplierCollectionSound;
	public GameObject MultiplierBar;
	public GameObject Magnetbar;
	public GameObject MagnetColEffect;
	public AudioSource MagnetCollectionSound;
	public Image slider2x;
	public Image magnet;
	public static bool magneteffectunable = false;		// to adjust the rotation of the ball in magnet mode
	ScoreManager SM;

	/// <summary>
	/// Starts at 0.5 and is halved to 0.25 while a 2x pickup is active.
	/// </summary>
	public static float multiplier = 0.5f;		// To Double the score on collecting 2x

	/// <summary>
	/// Static fields keep their values across scene loads, so Awake puts multiplier and the magnet
	/// flag back to their defaults for each run.
	/// </summary>
	void Awake()
	{
		magneteffectunable = false;
		multiplier = 0.5f;		// To Double the score on collecting 2x
		BallNumber = PlayerPrefs.GetInt ("BallSelected", 1);
		// textures is indexed from 0 while the stored ball number starts at 1, so ball 1 uses
		// textures[0].
		GetComponent<Renderer>().material.mainTexture  = textures[BallNumber-1];
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Playing With Ball No " + BallNumber);
		}

		// Switches on the 0-based index. Index 4 (ball 5) gets 2 extra lives and the fire
		// particle, index 5 (ball 6) gets 3, and every other index gets none. The matching Chances
		// icons are switched on, so Chances[n] is the icon removed when n lives remain.
		switch (BallNumber-1) 
		{
		case 0: 
			NoOfChances = 0;
			break;
		case 1: 
			NoOfChances = 0;
			break;
		case 2: 
			NoOfChances = 0;
			break;
		case 3: 
			NoOfChances = 0;
			break;
		case 4: 
			NoOfChances = 2;
			Chances [1].gameObject.SetActive (true);
			Chances [2].gameObject.SetActive (true);
			FireParticle.gameObject.SetActive (true);
			break;
		case 5: 
			Chances [1].gameObject.SetActive (true);	
			Chances [2].gameObject.SetActive (true);
			Chances [3].gameObject.SetActive (true);
			NoOfChances = 3;
			break;
		default: 
			NoOfChances = 0;
			break;
		}
	}


	void Start()
	{
		// Initializes the ad service when supported; its readiness is checked later, before the
		// save-life offer and in SaveLife.
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}

		// Logs a theme name for scene build indices 3 to 9.
		if (GoogleAnalytics.instance)
		{
			if(Application.loadedLevel ==3)
			GoogleAnalytics.instance.LogScreen("Day Theme");

			if(Application.loadedLevel ==5)
				GoogleAnalytics.instance.LogScreen("Night Theme");

			if(Application.loadedLevel ==7)
				GoogleAnalytics.instance.LogScreen("Snow Theme");

			if(Application.loadedLevel ==4)
				GoogleAnalytics.instance.LogScreen("SunShine Theme");

			if(Application.loadedLevel ==6)
				GoogleAnalytics.instance.LogScreen("CartooniNight Theme");

			if(Application.loadedLevel ==8)
				GoogleAnalytics.instance.LogScreen("Rainy Theme");

			if(Application.loadedLevel ==9)
				GoogleAnalytics.instance.LogScreen("Fantasy Theme");
		}
		// Reads the stored best and coin total; SavePrefs compares the run's score with this best.
		savePrefsCalled = false;
		HighestRecordedScore = PlayerPrefs.GetInt (highScoreKey, 0);
		TotalCoinsCollected = PlayerPrefs.GetInt (CollectablesCount, 0);
	}	

	/// <summary>
	/// Keyboard shortcuts. N, S, C, L and D flag game over and load scenes 2, 4, 5, 3 and 1. Space
	/// freezes time and K restores it.
	/// </summary>
	void Update()
	{
		if(Input.GetKey(KeyCode.N))		//Scene To Test For Hill
		{
			ScoreManager.GameOver =true;
			Application.LoadLevel (2);
		}

		if(Input.GetKey(KeyCode.S))		//Scene To Test For Hill
		{
			ScoreManager.GameOver =true;
			Application.LoadLevel (4);
		}

		if(Input.GetKey(KeyCode.C))		//Scene To Test For Hill
		{
			ScoreManager.GameOver =true;
			Application.LoadLevel (5);
		}

		if(Input.GetKey(KeyCode.L))		//Scene To Test For Hill
		{
			ScoreManager.GameOver =true;
			Application.LoadLevel (3);
		}


		if(Input.GetKey(KeyCode.D))		//Scene To Test For Hill
		{
			ScoreManager.GameOver =true;
			Application.LoadLevel (1);
		}

		if (Input.GetKey (KeyCode.Space)) 
		{
			Time.timeScale = 0;
		}

		if (Input.GetKey (KeyCode.K)) 
		{
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Dispatches on the other collider's tag. The checks are separate ifs, not else-if, so each
	/// block stands alone.
	/// </summary>
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag == "Multiplier2x")
		{
			slider2x.fillAmount =1;
			// The check runs before CancelInvoke. A pickup during an active 2x finds
			// RemoveMultiplier2x still pending and only refills the bar, so 0.5 becomes 0.25 once
			// and never 0.125.
			if (!IsInvoking ("RemoveMultiplier2x"))
				multiplier = multiplier / 2;		// To Double the score on collecting 2x; another 2x only restarts the bar
			CancelInvoke ("RemoveMultiplier2x");
			CancelInvoke ("Reducingmultiplierbar");
			// The bar loses 0.05 each second, starting one second after pickup. When
			// RemoveMultiplier2x runs at 20 seconds, about 19 ticks have left the bar near 0.05,
			// under the 0.1 it checks for before restoring the multiplier.
			Invoke ("RemoveMultiplier2x", 20);
			obj.gameObject.SetActive (false);
			GameObject gm = (GameObject)Instantiate (MultiplierColEffect);
			gm.transform.position = obj.transform.position;
			MultiplierCollectionSound.Play ();
			MultiplierBar.gameObject.SetActive (true);
			Invoke ("Reducingmultiplierbar", 1);
		}

		if(obj.tag=="Magnet")
		{
			// Magnet pickups cancel only the drain chain, so each pickup queues its own
			// RemoveMagneteffect. Earlier ones find the refilled bar at 0.1 or above and do
			// nothing.
			magnet.fillAmount = 1;
			magneteffectunable = true;
			Invoke ("RemoveMagneteffect", 20);
			obj.gameObject.SetActive (false);
			GameObject gm = (GameObject)Instantiate (MagnetColEffect);
			gm.transform.position = obj.transform.position;
			MagnetCollectionSound.Play ();
			Magnetbar.gameObject.SetActive (true);
			CancelInvoke ("ReducingMagnetBar");
			Invoke ("ReducingMagnetBar", 1);
		
		}
		// A respawn marker pulls a free segment from the pool. r is 0 to 3; type 3 needs a score
		// above 40 and type 4 a score of at least 80, otherwise types 1 and 2 stand in. At score
		// 50, for example, r 2 gives type 3 and r 3 gives type 2.
		if(obj.tag=="Respawn")
		{
			GameObject T = null;
			int r= UnityEngine.Random.Range(0,4);
			if(r==0)
			{
				T = ObjectPoolerScript.current.GetPooledObjectType1();
			}
			if(r==1)
			{
				T = ObjectPoolerScript.current.GetPooledObjectType2();
			}
			if(r==2)
			{
				if(ScoreManager.Score>40)
				{
					T = ObjectPoolerScript.current.GetPooledObjectType3();
				}
				else
				{
					T = ObjectPoolerScript.current.GetPooledObjectType1();
				}
			}

			if(r==3)
			{
				if(ScoreManager.Score>=80)
				{
					T = ObjectPoolerScript.current.GetPooledObjectType4();
				}
				else
				{
					T = ObjectPoolerScript.current.GetPooledObjectType2();
				}
			}

			// The segment is centred at x and z 0 at the spawn point's height. Its children are
			// switched back on because collected coins and power-ups were deactivated, not
			// destroyed.
			T.transform.position = new Vector3(0,spawnPoint.transform.position.y,0);
			T.transform.rotation = spawnPoint.transform.rotation;
			foreach(Transform child in T.transform)
			{
				child.gameObject.SetActive (true);
			}
			T.SetActive (true);

		}
		// Once is 0 only when no enemy contact is in progress, so one contact cannot both spend a
		// life and end the run.
		if(obj.tag == "Enemy" && Once == 0)
		{
			Debug.Log(NoOfChances);
			if (NoOfChances == 0) 
			{
				// The offer needs a ready ad, an unused free chance, and a reload count that is
				// zero or not a multiple of 12. On reloads 12, 24 and so on the run ends and the
				// rate panel shows instead.
				if(Advertisement.isInitialized && Advertisement.IsReady() && GiveFreeChance && ( UIFUNCTIONS.reloadedTimes%12!=0 ||UIFUNCTIONS.reloadedTimes <=0))
				{
					// TimeIsPaused is only a flag for other scripts; time scale is not changed
					// here, and play resumes through SaveLife or NoSaveLife.
					TimeIsPaused = true;
					SaveLifePop.gameObject.SetActive(true);
				}
				else 
				{
					// Game over: hide the last life icon, maybe show the rate panel and an
					// interstitial, flag ScoreManager.GameOver, hide the menu, save once, then
					// play the game-over animation at normal time scale.
					Chances [0].gameObject.SetActive (false);
					if(UIFUNCTIONS.reloadedTimes%12==0 && UIFUNCTIONS.reloadedTimes>0)
					{
						RateUsPanel.gameObject.SetActive(true);
					}
					ShowInterstitial();
					ScoreManager.GameOver = true;
					MenuPanel.gameObject.SetActive (false);
					if (!savePrefsCalled)
					{
						SavePrefs ();
						savePrefsCalled = true;
					}
					GameOverTag.GetComponent<Animation> ().Play ();
					Time.timeScale = 1;
				}
				Debug.Log ("Done");
			}
			else
			{
				// Spending a life: the enemy is hidden so the ball passes through, and it is
				// brought back after 0.25 seconds through Branch, which holds only the latest one.
				// With 3 lives, the hits hide Chances[3], [2] and [1], and the fourth hit takes
				// the zero-lives path.
				if (obj.tag == "Enemy") 
				{
					obj.gameObject.SetActive (false);
					Branch = obj.gameObject;
					Invoke ("ActivateDeactivate",0.25f);
				}
				if (Once == 0) 
				{
					Chances [NoOfChances].gameObject.SetActive (false);
					NoOfChances = NoOfChances - 1;
					Once = 1;
				}
			}
		}
		// Coins count through the static ScoreManager.CoinsCount. LightC is switched on here and
		// Deactivate turns it off 0.3 seconds later.
		if (obj.tag == "Coin") 
		{
			GetComponent<AudioSource> ().clip = CoinCollectionAudio;
			GetComponent<AudioSource> ().Play ();
			ScoreManager.CoinsCount++;
			LightC.gameObject.SetActive (true);
			obj.gameObject.SetActive (false);
			Invoke ("Deactivate", 0.3f);
		}
	}

	void ActivateDeactivate()
	{
		Branch.gameObject.SetActive (true);
	}
	void OnTriggerExit(Collider obj)
	{
		if (obj.tag == "Enemy")
			Once = 0;
	}

	/// <summary>
	/// Saves the coins and, on a new best, the high score, then fills the four result texts. Scores
	/// under 10 get three leading spaces, under 100 two, and others one, so 7 shows as "   7" and
	/// 123 as " 123".
	/// </summary>
	void SavePrefs()
	{
		// Stores ScoreManager.CoinsCount as the total under the coin key, replacing the stored
		// value rather than adding to it.
		TotalCoinsCollected = ScoreManager.CoinsCount;
		// Ball 4 doubles the score before it is saved and compared, so a raw 30 counts as 60.
		if (BallNumber == 4) 
		{
			ScoreManager.Score *= 2; 
			Debug.Log (ScoreManager.Score);
		}
		PlayerPrefs.SetInt(CollectablesCount,TotalCoinsCollected);
		// A new best is saved, flushed with PlayerPrefs.Save and shown under both SCORE and BEST.
		// The best sound and image follow 0.8 seconds later through BestScore.
		if(ScoreManager.Score > HighestRecordedScore)
		{

			HighscoreTxt1.text = "SCORE\n  ";
			if(ScoreManager.Score<10) 
			{
				HighscoreTxt2.text= "   "+ScoreManager.Score;
				HighscoreTxt3.text = "  BEST";
				HighscoreTxt4.text = "   "+ScoreManager.Score;
			}
			else if(ScoreManager.Score<100) 
			{
				HighscoreTxt2.text= "  "+ScoreManager.Score;
				HighscoreTxt3.text = "  BEST";
				HighscoreTxt4.text = "  "+ScoreManager.Score;
			}
			else
			{
				HighscoreTxt2.text= " "+ScoreManager.Score;
				HighscoreTxt3.text = "  BEST";
				HighscoreTxt4.text = " "+ScoreManager.Score;
			}

			PlayerPrefs.SetInt(highScoreKey,ScoreManager.Score);
			PlayerPrefs.Save();
			Invoke ("BestScore", 0.8f);
		}
		else
		{
			// Otherwise the game-over sound plays, and BEST shows the value read in Start, padded
			// by the same rule.
			HighscoreTxt1.text = "SCORE\n  ";
			GetComponent<AudioSource>().clip = GameOverAudio;
			GetComponent<AudioSource>().Play();
			if(ScoreManager.Score<10) 
			{
				HighscoreTxt2.text= "   "+ScoreManager.Score;
			}
			else if(ScoreManager.Score<100) 
			{
				HighscoreTxt2.text= "  "+ScoreManager.Score;
			}
			else 
			{
				HighscoreTxt2.text= " "+ScoreManager.Score;
			}
			HighscoreTxt3.text = "  BEST";

			if(HighestRecordedScore<10) 
			{
				HighscoreTxt4.text= "   "+HighestRecordedScore;
			}
			else if(HighestRecordedScore<100) 
			{
				HighscoreTxt4.text= "  "+HighestRecordedScore;
			}
			else
			{
				HighscoreTxt4.text= " "+HighestRecordedScore;
			}
		}
	}

	/// <summary>
	/// Called from the save-life panel. It shows the rewarded ad for zone and lets AdCallbackhanler
	/// choose between continuing and ending the run; if the ad is not ready, nothing happens here.
	/// </summary>
	public void SaveLife(string zone="rewardedVideo")
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;

		if (Advertisement.IsReady (zone) && Advertisement.isInitialized) 
		{
			Advertisement.Show (zone, options);
		}
	}

	/// <summary>
	/// Finished starts the countdown: the text shows 3 at once, CountDown runs after 0.5 seconds,
	/// and NowContinue follows "GO!". Skipped and Failed clear TimeIsPaused, then run the same
	/// game-over sequence as a fatal hit.
	/// </summary>
	void AdCallbackhanler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");
			Invoke ("CountDown", 0.5f);
			CountDownText.gameObject.SetActive (true);
			CountDownText.text = "" + time;
			break;

		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			TimeIsPaused = false;
			Chances [0].gameObject.SetActive (false);
			if(UIFUNCTIONS.reloadedTimes%12==0 && UIFUNCTIONS.reloadedTimes>0)
			{
				RateUsPanel.gameObject.SetActive(true);
			}
			// NoAds is read here and again inside ShowInterstitial, which also shows an ad only
			// about half the time.
			int adFree = PlayerPrefs.GetInt ("NoAds", 0);
			if (adFree == 0)
			{
				ShowInterstitial();
			}
			ScoreManager.GameOver = true;
			MenuPanel.gameObject.SetActive (false);
			if (!savePrefsCalled)
			{
				SavePrefs ();
				savePrefsCalled = true;
			}
			GameOverTag.GetComponent<Animation> ().Play ();
			Time.timeScale = 1;
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			TimeIsPaused = false;
			Debug.Log ("runthis");
			Chances [0].gameObject.SetActive (false);
			if(UIFUNCTIONS.reloadedTimes%12==0 && UIFUNCTIONS.reloadedTimes>0)
			{
				RateUsPanel.gameObject.SetActive(true);
			}
			adFree = PlayerPrefs.GetInt ("NoAds", 0);
			if (adFree == 0)
			{
				ShowInterstitial();
			}
			ScoreManager.GameOver = true;
			MenuPanel.gameObject.SetActive (false);
			if (!savePrefsCalled)
			{
				SavePrefs ();
				savePrefsCalled = true;
			}
			GameOverTag.GetComponent<Animation> ().Play ();
			Time.timeScale = 1;
			break;
		}

	}

	/// <summary>
	/// Ends the save. The free chance is used up, so the next fatal hit ends the run; then
	/// ScoreCounter is called on the ScoreManager of the object named "Game Manager".
	/// </summary>
	void NowContinue()
	{
		CountDownText.gameObject.SetActive (false);
		GiveFreeChance=false;
		TimeIsPaused = false;
		SM = GameObject.Find ("Game Manager").GetComponent<ScoreManager> ();
		SM.ScoreCounter();
	}

	/// <summary>
	/// Self-repeating timer. From 3 it shows 2, then 1 a second later; at 0 it shows "GO!", queues
	/// NowContinue after 0.2 seconds and resets time to 3 for a later save.
	/// </summary>
	void CountDown()
	{
		time = time - 1;
		if (time > 0) 
		{
			CountDownText.text = "" + time;
			Invoke ("CountDown", 1);
		}
		else
		{
			CountDownText.text = "GO!";
			Invoke ("NowContinue", 0.2f);
			time = 3;
		}
	}

	/// <summary>
	/// Public handler for declining the offer. It clears GiveFreeChance and runs the same game-over
	/// sequence as a skipped ad.
	/// </summary>
	public void NoSaveLife()
	{
		GiveFreeChance = false;
		TimeIsPaused = false;
		Debug.Log ("runthis");
		Chances [0].gameObject.SetActive (false);
		if(UIFUNCTIONS.reloadedTimes%12==0 && UIFUNCTIONS.reloadedTimes>0)
		{
			RateUsPanel.gameObject.SetActive(true);

		}
		int adFree = PlayerPrefs.GetInt ("NoAds", 0);
		if (adFree == 0)
		{
			ShowInterstitial();
		}
		ScoreManager.GameOver = true;
		MenuPanel.gameObject.SetActive (false);
		if (!savePrefsCalled)
		{
			SavePrefs ();
			savePrefsCalled = true;
		}
		GameOverTag.GetComponent<Animation> ().Play ();
		Time.timeScale = 1;
	}

	void Deactivate()
	{
		LightC.gameObject.SetActive (false);
	}

	void BestScore()
	{
		GetComponent<AudioSource>().clip = Highest;
		GetComponent<AudioSource> ().Play ();
		BestImg.gameObject.SetActive (true);
		BestImg.GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper one, so r is 0 or 1 and an interstitial
	/// shows on about half the calls, never when NoAds is set. The next interstitial is loaded
	/// right after.
	/// </summary>
	void ShowInterstitial()
	{
		int r =UnityEngine.Random.Range(0,2);
		if(r==0)
		{
			int adFree = PlayerPrefs.GetInt ("NoAds", 0);
			if (adFree == 0) 
			{
				AdmobAd.Instance().ShowInterstitialAd ();
				AdmobAd.Instance().LoadInterstitialAd (true);
			}
		}

	}

	/// <summary>
	/// Runs 20 seconds after the latest 2x pickup. It doubles the multiplier back and hides the bar
	/// only if the fill has drained below 0.1.
	/// </summary>
	void RemoveMultiplier2x()
	{
		if (slider2x.fillAmount < 0.1) 
		{
			multiplier = multiplier * 2;
			MultiplierBar.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Invokes itself each second until the fill reaches 0, about 20 steps from full.
	/// </summary>
	void Reducingmultiplierbar()
	{
		slider2x.fillAmount = slider2x.fillAmount - 0.05f;
		if(slider2x.fillAmount >0)
		Invoke ("Reducingmultiplierbar", 1);
	}

	/// <summary>
	/// Magnet counterpart of RemoveMultiplier2x; clearing magneteffectunable ends the magnet mode
	/// that other scripts read.
	/// </summary>
	void RemoveMagneteffect()
	{
		if (magnet.fillAmount < 0.1) 
		{
			Magnetbar.gameObject.SetActive (false);
			magneteffectunable = false;
		}
	}
	/// <summary>
	/// Same one-second, 0.05 drain as the multiplier bar.
	/// </summary>
	void ReducingMagnetBar()
	{
		magnet.fillAmount = magnet.fillAmount - 0.05f;
		if(magnet.fillAmount >0)
			Invoke ("ReducingMagnetBar", 1);

	}
}
