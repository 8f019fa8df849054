using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsManager : MonoBehaviour {

    [Header("Quality settings variables")]
    public int Qsetting;

    public Text QsettingText;

    [Header("Quality settings variables")]
    public AudioMixer mixer;

    public Toggle FXgroup_off;
    public Toggle FXgroup_on;

    public Toggle MsToggle_off;
    public Toggle MsToggle_on;

    public Toggle GyroToggle_off;
    public Toggle GyroToggle_on;

    public bool boolean;

    [Header("Nitrous UI buy")]
    public Sprite ButtonNitrousStates;  // switch over to green after the player buys the nitrous in game
    public Button BuyNitrousBTN;    // to buy nitrous you need to spend some of your in game coins, in main menu
    public GameObject BuyNitrousPanel;  // in main menu
    public GameObject NoEnoughCoins;

    public string[] QsettingStrings = new string[3]; // setting the quality settings to different multiplayer fields, or camera FOVs etc

    private void Awake()
    {
        // Default quality index 1; saved values stay within 0..2 only through NextQS and PrevQS.
        Qsetting = PlayerPrefs.GetInt("QualitySettings", 1);

        if (PlayerPrefs.GetInt("HasNitrous", 0) == 1) // if the player buys the nitrous in the main menu than change the button to green
        {
            // Keeps the bought state after a restart, because the sprite is not saved anywhere
            // else.
            BuyNitrousBTN.GetComponent<Image>().sprite = ButtonNitrousStates;
        }
    }

    // Use this for initialization
    void Start () {
        // Setting isOn fires any onValueChanged listeners, so this can also save and apply the
        // setting again.
        if (PlayerPrefs.GetInt("FxToggle", 1) == 1)
        {
            FXgroup_off.isOn = false;
            FXgroup_on.isOn = true;
        }
        else
        {
            FXgroup_off.isOn = true;
            FXgroup_on.isOn = false;
        }
        if (PlayerPrefs.GetInt("MsToggle", 1) == 1)
        {
            MsToggle_off.isOn = false;
            MsToggle_on.isOn = true;
        }
        else
        {
            MsToggle_off.isOn = true;
            MsToggle_on.isOn = false;
        }

        if (PlayerPrefs.GetInt("GyroToggle", 0) == 1)
        {
            GyroToggle_off.isOn = false;
            GyroToggle_on.isOn = true;

            // Writing back the value just read makes the key exist with its current value.
            PlayerPrefs.SetInt("GyroToggle", 1);
        }
        else
        {
            GyroToggle_off.isOn = true;
            GyroToggle_on.isOn = false;

            PlayerPrefs.SetInt("GyroToggle", 0);
        }
        // A saved index above 2 would also break the Update lookup into QsettingStrings.
        QualitySettings.SetQualityLevel(Qsetting);
    }

    void SetQSettings() // saving the graphics settings of the main vars and the game environment
    {
        Qsetting = PlayerPrefs.GetInt("QualitySettings", 1);
    }

    // Update is called once per frame
    void Update () {
        // QsettingStrings must have an entry for every index from 0 to 2.
        QsettingText.text = QsettingStrings[Qsetting]; // applyingg the settings
    }

    public void MusicToggle(bool isOn) // in person settings toggles on and off from music game FX
    {
        if (isOn) // or volume adjustment
        {
            // 0 dB is full volume and -80 dB is the mixer's silent floor; the mixer must expose
            // "MusicVol".
            mixer.SetFloat("MusicVol", 0);
            PlayerPrefs.SetInt("MsToggle", 1);
        }
        else
        {
            mixer.SetFloat("MusicVol", -80);
            PlayerPrefs.SetInt("MsToggle", 0);
        }
    }

    public void FXToggle(bool isOn)
    {
        if (isOn)
        {
            // The mixer must expose a "FXVol" parameter.
            mixer.SetFloat("FXVol", 0);
            PlayerPrefs.SetInt("FxToggle", 1);
        }
        else
        {
            mixer.SetFloat("FXVol", -80);
            PlayerPrefs.SetInt("FxToggle", 0);
        }
    }

    public void GyroToggle(bool isOn) // tilt control settings
    {
        if (isOn)
        {
            // This is only read by PivotCameraGyro.Start, so the change takes effect on the next
            // scene load.
            PlayerPrefs.SetInt("GyroToggle", 1);
        }
        else
        {
            PlayerPrefs.SetInt("GyroToggle", 0);
        }
        Debug.Log(PlayerPrefs.GetInt("GyroToggle", 1));
    }

    public void NextQS() // for quality settings +  or - buttons
    {
        Qsetting++;

        // The clamp keeps the index at 0, 1 or 2; pressing past either end stays on the end value.
        Qsetting = Mathf.Clamp(Qsetting, 0, 2);

        ApplySettings(Qsetting);

        PlayerPrefs.SetInt("QualitySettings", Qsetting);
    }

    public void PrevQS()
    {
        Qsetting--;

        Qsetting = Mathf.Clamp(Qsetting, 0, 2);

        ApplySettings(Qsetting);

        PlayerPrefs.SetInt("QualitySettings", Qsetting);
    }

    public void ApplySettings(int Index) // aplpying the selected graphics settings
    {
        // The true argument applies the costly changes too, such as anti-aliasing.
        QualitySettings.SetQualityLevel(Index, true);
    }

    public void OpenBuyNitrous() // open the nitrous panel in loby to see if the player can afford the nitrous
    {
        if (PlayerPrefs.GetInt("HasNitrous", 0) == 0) // if player does not have it
        {
            BuyNitrousPanel.SetActive(true); // prompt the panel
        }
    }

    public void BuyNitrous() // buying nitrous with in game coins
    {
        // The price is 1000 coins; with 1200 coins, 200 are left after buying.
        if (PlayerPrefs.GetInt("_TotalCoins", 0) >= 1000) // if the player has thousand in game coins
        {
            PlayerPrefs.SetInt("_TotalCoins", PlayerPrefs.GetInt("_TotalCoins", 0) - 1000); // spent it then buy
            PlayerPrefs.SetInt("HasNitrous", 1);

            // RequireReceiver logs an error if GarageManager has no UpdateCoinDisplay;
            // FindObjectOfType throws if there is no GarageManager.
            FindObjectOfType<GarageManager>().SendMessage("UpdateCoinDisplay", SendMessageOptions.RequireReceiver); // update the in game coins UI
            EnableNitrous();
        }
        else // buying nitrous is not possible
        {
            NoEnoughCoins.SetActive(true);
        }
    }

    public void EnableNitrous() // switch the button over to green
    {
        BuyNitrousBTN.GetComponent<Image>().sprite = ButtonNitrousStates;
    }

}
