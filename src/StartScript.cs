/*
 * Shows the saved coin total on the start screen and starts play from the play button or the P
 * key, which activates the game manager and unlocks the steering buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScript : MonoBehaviour
{

    public GameObject GameManager;
    public Button PlayBtn, RightBtn, LeftBtn;
    public Text CoinTxt;
   
    // Use this for initialization
    void Start()
    {
      
        CoinTxt.text = string.Empty + PlayerPrefs.GetInt("NoOfCoinsCollected");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.P))
        {
            GameStart();
        }
    }

    public void GameStart()
    {
        GameManager.gameObject.SetActive(true);
        PlayBtn.gameObject.SetActive(false);
        RightBtn.interactable = true;
        LeftBtn.interactable = true;
      
    }
}
