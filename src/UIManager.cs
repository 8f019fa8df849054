using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public int CurrentUI; // for adding new panels
    public Animator[] UIObjects = new Animator[3];

    /* animations from script */
    public Animator GameStoreAnimator; // the no ad and no nitruos panel

    /* informational messages for in app purchases */
    public Text NoAdsText; // a thank you text for the no ads
    public Button NoAdsButton;

    public Text UnlockNitroText;  // buy nitrous with in game coins
    public Button UnlockNitroButton;

    public Text CoinsUnlockNitroText; // buy nitrous with real coins
    public Button CoinsUnlockNitroButton;
    /* informational messages for in app purchases */

    public static UIManager Instance { get { return instance; } }
    private static UIManager instance = null;

    void Awake()
    {
        // Sleep is turned off before the duplicate check, so even a copy that gets destroyed sets
        // it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep; // the phone will never go to sleep when game is live

        if (instance != null && instance != this) Destroy(this.gameObject);
        else instance = this;
    }

    void Start()
    {
        ChangeUI(CurrentUI); // change UI on start
        UpdateGameStoreStatus(); // check if the player bought the no ad version (for the UI)
    }

    public void StartGame()
    {
        // Loads scene 2 as the gameplay scene, so the ad and the buttons show after the load.
        Loading_Manager.instance.Load_Level(2, 2f, true); // on fill the screen loading animation play the next level
    }

    public void ChangeUI(int UIindex)
    {
        // Each Animator needs a "hide" bool; UIindex must be inside UIObjects.
        foreach (Animator anim in UIObjects) // hide all the UI panels
        {
            anim.SetBool("hide", true);
        }

        UIObjects[UIindex].SetBool("hide", false); // show the one you want
        CurrentUI = UIindex; // update UI index (for adding new UI)
    }

    /* animation controls for the ad methods */
    public void ShowGameStore() // from main Menu show the game store
    {
        GameStoreAnimator.SetBool("show", true);
    }

    public void HideGameStore() // hiding the game store
    {
        GameStoreAnimator.SetBool("show", false);
    }

    /// <summary>
    /// The nitrous text is only updated when no-ads was also bought.
    /// </summary>
    public void UpdateGameStoreStatus() // get the prefs if player bought the no ads versions and update so it's said that its purchased
    {
        if (PlayerPrefs.GetInt("Purchase_No_Ads", 0) == 1) // return all that is needed
        {
            NoAdsText.text = "Purchased";
            NoAdsButton.interactable = false;

            if (PlayerPrefs.GetInt("HasNitrous", 0) == 1)
            {
                UnlockNitroText.text = "Purchased";
                UnlockNitroButton.interactable = false;
            }
        }
    }

    public void OpenMoreGames() // open the developer page on play market
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
    }

}
