/*
 * Handles menu and scene navigation. On wake it loads ads unless the NoAds preference is 1 and
 * applies the saved music setting; its public methods are button handlers that may show an
 * interstitial before loading a scene by build index. Escape backs out of a round to the theme
 * screen, or from there to the ball menu. ReloadLevel counts restarts in a static field to space
 * out ads and free chances.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UIFUNCTIONS : MonoBehaviour
{
    
    private static bool NightT;
    private static bool SnowT;
    private static bool SunShineT;
    private static bool CartooniNightT;
    public AudioListener MusicAudio;
    public string link = "https://play.google.com/store/apps/details?id=com.example.game";
    public GameObject LoadImg;
    public GameObject InfoPanel;
    /// <summary>
    /// Static, so the count survives the scene reload that ReloadLevel itself triggers.
    /// </summary>
    public static int reloadedTimes;
    /// <summary>
    /// Static and only ever cleared by HideInfo in this class; nothing here sets it back to true,
    /// so once hidden the info panel stays off.
    /// </summary>
    public static bool Info = true;
    public AudioClip MenuMusic;
    void Awake()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
            AdmobAd.Instance().ShowBannerAd();
        }

            //This is for Unity ADS. The id is unique and is related to your game.
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        AdmobAd.Instance().LoadInterstitialAd(true);

        int musicControl = PlayerPrefs.GetInt("music", 1);
        // A missing music key counts as on; any stored value other than 1 mutes all audio through
        // the global listener volume.
        if (musicControl == 1)
        {
            AudioListener.volume = 1;

        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    private void Start()
    {
        if (Application.loadedLevel == 3)
        {
            int f = PlayerPrefs.GetInt("Info", 0);

            // The panel shows only while the static flag is set and the player has never reached
            // 15 points, which is when ScoreManager stores Info as 1.
            if (Info && f == 0)
            {

                InfoPanel.gameObject.SetActive(true);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            int disableAds = PlayerPrefs.GetInt("NoAds", 0);

            if(disableAds == 0)
            {
                Advertisement.Show();
            }

            if (Application.loadedLevel == 2)
            {
                BallsMenu();
            }
            else
            {
                // These statics are reset before leaving, so the round stops scoring and moving at
                // once and the next scene starts from zero.
                ScoreManager.GameOver = true;
                ScoreManager.speed = 0;
                ScoreManager.Score = 0;
                Application.LoadLevel(2);
            }

        }

    }

    public void RateUs()
    {
        Application.OpenURL(link);
    }
    public void ReloadLevel()
    {

        reloadedTimes++;

        // The count is incremented first, so an interstitial shows on every second reload (the
        // 2nd, 4th, 6th and so on), and the 4th, 8th and so on also grant a free chance.
        if (reloadedTimes % 2 == 0)
        {
            int disableAds = PlayerPrefs.GetInt("NoAds", 0);

            if (disableAds == 0)
            {
                AdmobAd.Instance().ShowInterstitialAd();
                // A fresh interstitial is requested right after showing, so the next ad trigger
                // has one ready.
                AdmobAd.Instance().LoadInterstitialAd(true);
            }


        }

        if (reloadedTimes % 4 == 0 && reloadedTimes > 0)
        {
            InitializingScript.GiveFreeChance = true;
        }
        Application.LoadLevel(Application.loadedLevel);

    }
    public void DayLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            // Range(0, 4) returns 0 to 3, so the day theme shows an ad on about one start in four,
            // while the other themes show one every time.
            int random = UnityEngine.Random.Range(0, 4);

            if (random == 1)
            {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);
            }
        }
       
        LoadImg.SetActive(true);
        Application.LoadLevel(3);
    }

    public void NightLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(5);
    }

    public void SunShineLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(4);
    }

    public void CartooniLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(6);
    }

    public void SnowLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }

        LoadImg.SetActive(true);
        Application.LoadLevel(7);
    }

    
    public void RainyLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(8);
    }

    public void FanstasyLevel()
    {
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(9);
    }

    public void BallsMenu()
    {
        LoadImg.SetActive(true);
        Application.LoadLevel(1);
    }
    public void ThemeSelection()
    {
        // Needs a GameObject named Music with an AudioSource in the scene; ScoreManager switches
        // the same object to gameplay music.
        GameObject.Find("Music").GetComponent<AudioSource>().clip = MenuMusic;
        GameObject.Find("Music").GetComponent<AudioSource>().Play();
        int disableAds = PlayerPrefs.GetInt("NoAds", 0);

        if (disableAds == 0)
        {

            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(2);
    }
    public void HideInfo()
    {
        Info = false;
    }


}
