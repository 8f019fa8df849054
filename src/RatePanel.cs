using UnityEngine;

public class RatePanel : MonoBehaviour
{

    /*the idea about showing the rate us panel is, that it mustn't be annoying, 
     * so it will be prompted only if the player played a specific number of rounds*/

    public bool firstTime;
    public bool isStartScreen;
    public GameObject PanelParent;

    void Awake()
    {
        // The key is spelled "FistTime", and every read and write must use that same spelling.
        if (PlayerPrefs.GetInt("FistTime", 0) == 0) // to check if the launch of the game is the first time
        {
            firstTime = true;
            PlayerPrefs.SetInt("FistTime", 1); // so it can not happen again
        }

        // firstTime is always reset here, so the panel branch below never runs from this check.
        firstTime = false; // to open the panel later

        if (firstTime) { PanelParent.SetActive(true); } // if it is the first start of the game then show the panel

        else if (isStartScreen) { this.gameObject.SetActive(false); } // if it is the Start scene then close the coin box
    }

    /*if the player played 3 rounds the panel will be shown,
     * prompting the player to rate the game, 
     * */

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("Never", 0) == 1) { return; } // if player selected never then no need for the panel

        // The panel shows on every third enable: the count goes 0, 1, 2, then shows and resets to
        // 0.
        if (PlayerPrefs.GetInt("Later", 0) == 2) // if the player played the game for the required times
        {
            PanelParent.SetActive(true); // show panel
            PlayerPrefs.SetInt("Later", 0); // reset the count to 0
        }

        else { PlayerPrefs.SetInt("Later", PlayerPrefs.GetInt("Later", 0) + 1); } // if not ready then add a count to later for the later panel to show
    }

    /* here are the methods to run when a user chooses never or rate*/
    public void Never()
    {
        PlayerPrefs.SetInt("Never", 1); // to Disable the appreciation panel from next time
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stuntcargame"); // the url where the player will rate the game account
        // "Never" is set after opening the store as well, so the prompt does not come back.
        PlayerPrefs.SetInt("Never", 1); // to Disable the appreciation panel from next time
    }
}
