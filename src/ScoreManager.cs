/*
 * Runs the scoring for a round. Start resets the shared static state and reads the saved badge and
 * coin totals from PlayerPrefs, then ScoreCounter reschedules itself with Invoke to add one point
 * per tick. Each tick can raise the speed that movement scripts read from the static fields, play
 * the best-score fanfare, or award a bronze, silver or gold medal with fireworks and save its
 * count. Update keeps the coin label current and hides the medals once GameOver is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    /// <summary>
    /// Static, so other scripts read it without a reference; PlayerMovement moves up by this much
    /// each frame, and Start resets it to 0.15.
    /// </summary>
    public static float speed;
    public static float RotateSpeed;
    public static int Score;
    public static int CoinsCount;
    public static int GBadge;
    public static int SBadge;
    public static int BBadge;
    public static bool GameOver;
    public static bool left, right, Forward;
    /// <summary>
    /// Static, so it outlives this component; it is cleared after the first new-best fanfare, and
    /// nothing here sets it back to true.
    /// </summary>
    public static bool ScoreAnimEnable = true;

    public GameObject GoldMedal;
    public GameObject SilverMedal;
    public GameObject BronzeMedal;

    public GameObject ScoreObj;

    public GameObject MedalsBg;

    public Text scoreTxt;
    public Text CoinTxt;
    public GameObject[] fireworks;

    public AudioClip BadgesCollectSound;
    public AudioClip BestScoreAudio;
    public AudioClip GamePlayMusic;

    private string GBadgeKey = "TotalGBadges";
    private string SBadgeKey = "TotalSBadges";
    private string BBadgeKey = "TotalBBadges";



    void Awake()
    {
        if (GameObject.Find("Music") != null)
        {
            GameObject.Find("Music").GetComponent<AudioSource>().clip = GamePlayMusic;
            GameObject.Find("Music").GetComponent<AudioSource>().Play();
        }

    }

    // Use this for initialization
    void Start ()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if(disableAds == 1)
        {
            AdmobAd.Instance().DisableAd();

        }


        GBadge = PlayerPrefs.GetInt(GBadgeKey, 0);
        SBadge = PlayerPrefs.GetInt(SBadgeKey, 0);
        BBadge = PlayerPrefs.GetInt(BBadgeKey, 0);

        // Statics keep their values across scene loads, so each new round must reset them here
        // before scoring starts.
        left = right = GameOver = false;
        Forward = true;
        speed = 0.15f;
        Score = 0;
        CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected");
        RotateSpeed = 1.5f;
        if (!GameOver)
        {

            // GameOver was just cleared, so the first tick is always scheduled, one
            // multiplier-length delay from now.
            Invoke("ScoreCounter", InitializingScript.multiplier);
         }


    }

    // Update is called once per frame
    void Update () {
        if (GameOver)
        {
            GoldMedal.gameObject.SetActive(false);
            SilverMedal.gameObject.SetActive(false);
            BronzeMedal.gameObject.SetActive(false);
        }
        else
        {
         
            CoinTxt.text = string.Empty + CoinsCount;
        }
	}

    public void ScoreCounter()
    {
        if (!GameOver && !InitializingScript.TimeIsPaused)
        {

            // The tick reschedules itself only inside this check, so the chain stops for good once
            // GameOver or the pause flag is seen; this method does not restart it.
            Invoke("ScoreCounter", InitializingScript.multiplier);
     
            Score++;
            scoreTxt.text = string.Empty + Score;

            int HighestRecordedScore = PlayerPrefs.GetInt("HighestRecordedScore", 0);

            if (Score > HighestRecordedScore && ScoreAnimEnable)
            {
               
                GetComponent<AudioSource>().clip = BestScoreAudio;
                GetComponent<AudioSource>().Play();
                  ScoreObj.GetComponent<Animation>().Play();
                ScoreAnimEnable = false;
            }
        }
        // && binds tighter than ||, so this fires at 30, 60, 90, 120, 250 and 300. From 0.15 the
        // speed reaches 0.27 after 120 and 0.33 after 300, and RotateSpeed goes from 1.5 to 2.7.
        if (Score % 30 == 0 && Score <= 120 || Score == 250 || Score == 300)
        {

            speed += 0.03f;
            RotateSpeed += 0.2f;
           
        }

        if (Score == 15)
        {
            if (PlayerPrefs.GetInt("Info", 0) != 1) {
               
                // Records that the player has reached 15 points; UIFUNCTIONS checks this key
                // before showing the info panel.
                PlayerPrefs.SetInt("Info", 1);
            }
           
        }

        if (Score == 50 && !GameOver)
            {

            GetComponent<AudioSource>().clip = BadgesCollectSound;
            GetComponent<AudioSource>().Play();
            BBadge++;
            
            MedalsBg.gameObject.SetActive(true);
            BronzeMedal.gameObject.SetActive(true);
            BronzeMedal.GetComponent<Animation>().Play();
            fireworks[0].gameObject.SetActive(true);
            // Bronze also reveals the medal background. The fireworks array needs at least three
            // entries, one per medal tier, and disableFireWorks turns all three off after two
            // seconds.
            Invoke("disableFireWorks", 2f);
            PlayerPrefs.SetInt(BBadgeKey, BBadge);
        }


        if (Score == 100 && !GameOver)
        {

            GetComponent<AudioSource>().clip = BadgesCollectSound;
            GetComponent<AudioSource>().Play();
           
            
            SBadge++;
            SilverMedal.gameObject.SetActive(true);
            SilverMedal.GetComponent<Animation>().Play();
            fireworks[1].gameObject.SetActive(true);
            Invoke("disableFireWorks", 2f);
            PlayerPrefs.SetInt(SBadgeKey, SBadge);
        }


        if (Score == 200 && !GameOver)
        {
            GetComponent<AudioSource>().clip = BadgesCollectSound;
            GetComponent<AudioSource>().Play();
           
            GBadge++;
            GoldMedal.gameObject.SetActive(true);

            GoldMedal.GetComponent<Animation>().Play();
            fireworks[2].gameObject.SetActive(true);
            Invoke("disableFireWorks", 2f);
            PlayerPrefs.SetInt(GBadgeKey, GBadge);
        }
    }

    public void disableFireWorks()
    {
        fireworks[0].gameObject.SetActive(false);
        fireworks[1].gameObject.SetActive(false);
        fireworks[2].gameObject.SetActive(false);
    }


}
