/*
 * Runs a ball-selection shop screen: a carousel of six balls that the player steps through, buys
 * with saved coins, and picks for play. BallNumber (one-based) and Count (zero-based carousel
 * position) move together through NextAnim and PreviousAnim, and each step plays the matching
 * slide clip. Update rebuilds the screen every frame from those two values and from BallsBought,
 * which sets button states, price, perk label and whether Buy or Select is shown. Coins and
 * ownership live in PlayerPrefs. BuyBall and the rewarded-ad callback write them there, and
 * SelectBall saves the chosen ball before loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BallsSelection : MonoBehaviour
{
    /// <summary>
    /// One-based index of the ball on show. It starts from the saved "BallSelected" value and is
    /// written back by SelectBall.
    /// </summary>
    public int BallNumber = 1;
    public AnimationClip Anim1to2;
    public AnimationClip Anim2to1;
    public AnimationClip Anim2to3;
    public AnimationClip Anim3to2;
    public AnimationClip Anim3to4;
    public AnimationClip Anim4to3;
    public AnimationClip Anim4to5;
    public AnimationClip Anim5to4;
    public AnimationClip Anim5to6;
    public AnimationClip Anim6to5;
    /// <summary>
    /// Zero-based carousel position, kept at BallNumber - 1. At 0 Update disables Previous, and at
    /// 5 it disables Next.
    /// </summary>
    int Count;
    /// <summary>
    /// Working copy of the "NoOfCoinsCollected" pref, which is the stored total that all spending
    /// and rewards write to.
    /// </summary>
    int CoinsCount;

    public Button PreviousBtn;
    public Button NextBtn;
    public Button SelectButton;
    public Button BuyButton;
    public Text CoinsText;
    public Text BallPrice;
    public Text CharText;
    public GameObject PricePanel;
    public GameObject NotEnoughMoney;
    public AudioClip ButtonClickSound;
    public AudioClip BuySound;

    AudioSource audio;
    public GameObject LoadImage;
    /// <summary>
    /// Ownership flags indexed by BallNumber - 1, where 1 means owned and 0 means not. Slot 6 is
    /// loaded from its own key, but BuyBall never writes it.
    /// </summary>
    int[] BallsBought = new int[7];

    // Use this for initialization

    void Start()
    {
        // Count is taken from the same saved value minus one. For example, a saved 4 gives
        // BallNumber 4 and Count 3, and the Count == 3 branch plays Anim3to4.
        BallNumber = PlayerPrefs.GetInt("BallSelected", 1);
        Count = PlayerPrefs.GetInt("BallSelected", 1) - 1;
        // Only the single forward clip that ends at the saved position is played. A saved ball 1
        // gives Count 0, so no clip runs.
        if (Count == 1)
        {
            GetComponent<Animation>().clip = Anim1to2;
            GetComponent<Animation>().Play();
        }
        else if (Count == 2)
        {
            GetComponent<Animation>().clip = Anim2to3;
            GetComponent<Animation>().Play();
        }
        else if (Count == 3)
        {
            GetComponent<Animation>().clip = Anim3to4;
            GetComponent<Animation>().Play();
        }
        else if (Count == 4)
        {
            GetComponent<Animation>().clip = Anim4to5;
            GetComponent<Animation>().Play();
        }
        else if (Count == 5)
        {
            GetComponent<Animation>().clip = Anim5to6;
            GetComponent<Animation>().Play();
        }
        // A stored NoAds of 1 turns off the AdmobAd ads for this screen.
        int noAds = PlayerPrefs.GetInt("NoAds", 0);
        if (noAds == 1)
        {
            AdmobAd.Instance().DisableAd();
        }

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        audio = gameObject.GetComponent<AudioSource>();

        CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
        CoinsText.text = "" + CoinsCount;

        // Ball 1 defaults to owned so a new player always has a ball to select. Every other ball
        // defaults to 0.
        BallsBought[0] = PlayerPrefs.GetInt("IsBall1Bought?", 1);
        BallsBought[1] = PlayerPrefs.GetInt("IsBall2Bought?", 0);
        BallsBought[2] = PlayerPrefs.GetInt("IsBall3Bought?", 0);
        BallsBought[3] = PlayerPrefs.GetInt("IsBall4Bought?", 0);
        BallsBought[4] = PlayerPrefs.GetInt("IsBall5Bought?", 0);
        BallsBought[5] = PlayerPrefs.GetInt("IsBall6Bought?", 0);
        BallsBought[6] = PlayerPrefs.GetInt("IsLolvoBought?", 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The total is re-read and the text rewritten every frame so purchases and ad rewards show at once.
        CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
        CoinsText.text = "" + CoinsCount;

        // Back/Escape removes the object named "Music" and shows the loading image. If ads are not
        // disabled, it shows an interstitial and loads the next one, then returns to scene 0.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Destroy(GameObject.Find("Music"));

            LoadImage.gameObject.SetActive(true);

            int noAds = PlayerPrefs.GetInt("NoAds", 0);
            if (noAds == 0)
            {
                AdmobAd.Instance().ShowInterstitialAd();
                AdmobAd.Instance().LoadInterstitialAd(true);                
            }
            Application.LoadLevel(0);
        }

        // The Previous and Next buttons follow Count, so NextAnim and PreviousAnim are only
        // reachable inside positions 0 to 5.
        if (Count == 0)
        {
            CharText.text = "";
            PreviousBtn.interactable = false;
        }
        else
        {
            PreviousBtn.interactable = true;
        }

        if (Count == 5)
        {
            NextBtn.interactable = false;
        }
        else
        {
            NextBtn.interactable = true;
        }

        // Each ball sets its perk label. The price text is written only while that ball is
        // unowned. These prices (100, 200, 300, 500, 1000) must match the amounts BuyBall checks
        // and deducts.
        if (BallNumber == 2)
        {
            CharText.text = "";
            if (BallsBought[1] == 0)
            {
                BallPrice.text = "" + 100;
            }
        }

        if (BallNumber == 3)
        {
            CharText.text = "";
            if (BallsBought[2] == 0)
            {
                BallPrice.text = "" + 200;
            }
        }

        if (BallNumber == 4)
        {
            CharText.text = "Score Doubler";
            if (BallsBought[3] == 0)
            {
                BallPrice.text = "" + 300;
            }
        }

        if (BallNumber == 5)
        {
            CharText.text = "Two Life Chances";
            if (BallsBought[4] == 0)
            {
                BallPrice.text = "" + 500;
            }
        }

        if (BallNumber == 6)
        {
            CharText.text = "Three Life Chances";
            if (BallsBought[5] == 0)
            {
                BallPrice.text = "" + 1000;
            }
        }

        // Buy or Select is chosen every frame from ownership. Once BallsBought is set, the Select
        // button stays in place.
        if (BallsBought[BallNumber - 1] == 0)
        {
            BuyButton.gameObject.SetActive(true);
            SelectButton.gameObject.SetActive(false);
        }
        else
        {
            BuyButton.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moves one ball forward: BallNumber goes up by one, and the branch for the old Count advances
    /// it and plays the matching clip. Count 0 to 1 plays Anim1to2. This relies on NextBtn being
    /// non-interactable at Count 5.
    /// </summary>
    public void NextAnim()
    {
        BallNumber++;
        if (Count == 0)
        {
            Count = Count + 1;
            GetComponent<Animation>().clip = Anim1to2;
            GetComponent<Animation>().Play();
        }
        else if (Count == 1)
        {
            Count = Count + 1;
            GetComponent<Animation>().clip = Anim2to3;
            GetComponent<Animation>().Play();
        }
        else if (Count == 2)
        {
            Count = Count + 1;
            GetComponent<Animation>().clip = Anim3to4;
            GetComponent<Animation>().Play();
        }
        else if (Count == 3)
        {
            Count = Count + 1;
            GetComponent<Animation>().clip = Anim4to5;
            GetComponent<Animation>().Play();
        }
        else if (Count == 4)
        {
            Count = Count + 1;
            GetComponent<Animation>().clip = Anim5to6;
            GetComponent<Animation>().Play();
        }
    }
    /// <summary>
    /// The mirror of NextAnim. Count 3 to 2 plays Anim4to3. Update disables PreviousBtn at Count 0.
    /// </summary>
    public void PreviousAnim()
    {
        BallNumber--;
        if (Count == 1)
        {
            Count = Count - 1;
            GetComponent<Animation>().clip = Anim2to1;
            GetComponent<Animation>().Play();
        }
        else if (Count == 2)
        {
            Count = Count - 1;
            GetComponent<Animation>().clip = Anim3to2;
            GetComponent<Animation>().Play();
        }
        else if (Count == 3)
        {
            Count = Count - 1;
            GetComponent<Animation>().clip = Anim4to3;
            GetComponent<Animation>().Play();
        }
        else if (Count == 4)
        {
            Count = Count - 1;
            GetComponent<Animation>().clip = Anim5to4;
            GetComponent<Animation>().Play();
        }
        else if (Count == 5)
        {
            Count = Count - 1;
            GetComponent<Animation>().clip = Anim6to5;
            GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Buys the ball on show if the coins cover its price. Ball 1 has no branch because it is owned
    /// by default.
    /// </summary>
    public void BuyBall()
    {
        if (BallNumber == 2)
        {
            // With 250 coins, buying ball 3 leaves 50. That total and the owned flag are saved to
            // PlayerPrefs at once.
            if (CoinsCount >= 100)
            {
                audio.clip = BuySound;
                audio.Play();

                CoinsCount -= 100;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                PlayerPrefs.SetInt("IsBall2Bought?", 1);
                // The in-memory flag is also set so Update shows Select from the next frame
                // without reloading prefs.
                BallsBought[BallNumber - 1] = 1;
                SelectButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
            }
            else
            {
                // If coins are short, nothing is deducted and only the warning panel is shown.
                NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (BallNumber == 3)
        {
            if (CoinsCount >= 200)
            {
                audio.clip = BuySound;
                audio.Play();

                CoinsCount -= 200;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                PlayerPrefs.SetInt("IsBall3Bought?", 1);
                BallsBought[BallNumber - 1] = 1;
                SelectButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
            }
            else
            {
                NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (BallNumber == 4)
        {
            if (CoinsCount >= 300)
            {
                audio.clip = BuySound;
                audio.Play();

                CoinsCount -= 300;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                PlayerPrefs.SetInt("IsBall4Bought?", 1);
                BallsBought[BallNumber - 1] = 1;
                SelectButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
            }
            else
            {
                NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (BallNumber == 5)
        {
            if (CoinsCount >= 500)
            {
                audio.clip = BuySound;
                audio.Play();

                CoinsCount -= 500;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                PlayerPrefs.SetInt("IsBall5Bought?", 1);
                BallsBought[BallNumber - 1] = 1;
                SelectButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
            }
            else
            {
                NotEnoughMoney.gameObject.SetActive(true);
            }
        }
        if (BallNumber == 6)
        {
            if (CoinsCount >= 1000)
            {
                audio.clip = BuySound;
                audio.Play();

                CoinsCount -= 1000;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                PlayerPrefs.SetInt("IsBall6Bought?", 1);
                BallsBought[BallNumber - 1] = 1;
                SelectButton.gameObject.SetActive(true);
                BuyButton.gameObject.SetActive(false);
            }
            else
            {
                NotEnoughMoney.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Saves the viewed ball as the selection and loads scene 2. The saved value is the one Start
    /// reads back on the next visit.
    /// </summary>
    public void SelectBall()
    {
        LoadImage.gameObject.SetActive(true);

        PlayerPrefs.SetInt("BallSelected", BallNumber);
        Application.LoadLevel(2);
    }
    /// <summary>
    /// Returns to scene 0 and removes the object named "Music".
    /// </summary>
    public void MainMenu()
    {
        LoadImage.gameObject.SetActive(true);
        Application.LoadLevel(0);
        Destroy(GameObject.Find("Music"));
    }
    /// <summary>
    /// Shows a rewarded ad for the given placement, with AdCallbackhanler receiving the result.
    /// </summary>
    public void ShowUnityAd(string zone = "rewardedVideo")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;

        // The ad runs only when the placement is ready and the SDK is initialized. Otherwise
        // nothing happens and no callback fires.
        if (Advertisement.IsReady(zone) && Advertisement.isInitialized)
        {
            Advertisement.Show(zone, options);
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
    }

    /// <summary>
    /// Only a finished ad pays out. Skipped and failed results are logged and give nothing.
    /// </summary>
    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                // The total is re-read from prefs before adding. For example, a stored 130 becomes
                // 150, and that value is saved and shown.
                CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
                CoinsCount += 20;
                PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsCount);
                CoinsText.text = "" + CoinsCount;

                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
            default:
                break;
        }
    }
}
