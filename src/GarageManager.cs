using UnityEngine;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour
{
    public Text CoinsText; // the player's in game coins

    void Start()
    {
        UpdateCoinDisplay();
    }

    public void UpdateCoinDisplay() // also sent by SettingsManager after a purchase
    {
        CoinsText.text = "" + PlayerPrefs.GetInt("_TotalCoins", 0);
    }
}
