using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance; // the level's manager, read by the level's scripts

    [System.Serializable]
    public class Level
    {
        public int theme; // which of SkyboxManager's skins the level wears
    }

    public Level[] LevelManager; // every level of the game, by index
    public int CurrentLevel; // the level being played

    void Awake()
    {
        instance = this;
        // Page_Assigner saves the chosen level as CurrentScene, one less than its number.
        CurrentLevel = PlayerPrefs.GetInt("CurrentScene", 0);
    }
}
