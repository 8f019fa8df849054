using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Page_Assigner : MonoBehaviour
{
    
    CameraPointChanger Camera; // linking the camera to change its position on level enter

    public Sprite LockedStar;   // Sprite that draw locked stars on menu
    public Sprite UnlockedStar; // Sprite that draw unlocked stars on menu
    public bool UnlockAll;  // used to unlock all the levels, and all stars
    public bool DeleteAll;  // used to have reset button on the menu

    [Serializable]
    public class _Level
    {
        [ShowOnly]
        public int index; // to store the level number from the name of the level object
        public Transform _Object; // linking level object
        public bool[] stars = new bool[3]; // initializing the array that store the status of the stars on each menu level
        public bool Locked = true; // locking 
    }

    public List<_Level> Levels = new List<_Level>(); // all the level objects and its controlling data are placed in this list

    void Start()
    {
        if (DeleteAll) { PlayerPrefs.DeleteAll(); } // deleting all the play and saved data

        if (UnlockAll) // unlocking all the levels
        {
            // Child names are read as level numbers, so the key built here matches the one read
            // below only when names are plain integers.
            for (int i = 1; i < transform.childCount + 1; i++)
            {
                PlayerPrefs.SetInt("Level_" + transform.GetChild(i - 1).name + "_stars", 3); // to store in what star number every level data is placed in
            }
        }
        Camera = FindObjectOfType<CameraPointChanger>(); // searching for the camera which is in the scene
        if (Camera == null) Debug.LogWarning("no 'CameraPointChanger' in the scene, camera will be static!.");

        foreach (Transform child in transform)
        {
            _Level newLevel = new _Level(); // create a new level case and later add it to the previous list
            // Every child must be named by a plain integer, or int.Parse throws and the rest of
            // the menu never sets up.
            newLevel.index = int.Parse(child.name); // store the level number as an int
            newLevel._Object = child;   // add the level object into new level object

            Button button = child.GetComponent<Button>();
            // The lambda captures this loop's own newLevel, so each button keeps its own index;
            // the scene saved is one less than the level number.
            button.onClick.AddListener(()=> { LoadScene(newLevel.index-1); }); // add play button function to the level object to initiate the level

            // A new _Level starts locked, so only level 1 is opened here; the rest depend on the
            // star check below.
            if(newLevel.index == 1) newLevel.Locked = false; // open the fist level only
            
            for (int i = 0; i < 3; i++) // placing the star UI 
            {
                // Saved stars fill in from the left; with 2 saved, stars 0 and 1 light up and star
                // 2 stays off.
                if(PlayerPrefs.GetInt("Level_" + newLevel.index + "_stars", 0) > i) // if the number of stars > star number 
                {
                    newLevel.stars[i] = true; // add star to the status
                    // Each level object needs a "Level_Progress" child with at least three
                    // children holding an Image.
                    newLevel._Object.Find("Level_Progress").GetChild(i).GetComponent<Image>().sprite = UnlockedStar; // make the big star with UI colored
                }
                else
                {
                    newLevel.stars[i] = false; // do the same for the off star
                    newLevel._Object.Find("Level_Progress").GetChild(i).GetComponent<Image>().sprite = LockedStar;
                }
            }
            Levels.Add(newLevel);
        }

        for (int i = 0; i < Levels.Count; i++)
        {
            // A level opens when the one before it has at least 2 stars; level 1 reads
            // "Level_0_stars", which is normally 0, but it was already unlocked above.
            if (PlayerPrefs.GetInt("Level_" + (Levels[i].index - 1) + "_stars", 0) >= 2) Levels[i].Locked = false; // star control, if(number of stars achieved>= 2) open the level
            if (!Levels[i].Locked) // open the locked level
            {
                Levels[i]._Object.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                // A locked level's button is made non-interactable, so its click listener cannot
                // fire.
                Levels[i]._Object.GetComponent<Button>().interactable = false;
                Levels[i]._Object.Find("Lock").gameObject.SetActive(true);
            }
            Levels[i]._Object.Find("Text_btn").GetComponent<Text>().text = "" + Levels[i].index + "\n"; // level numbers
        }
    }

    void LoadScene(int Scn) // loading an animation transition to the next level
    {
        // The index saved here is one less than the level number shown on the button.
        PlayerPrefs.SetInt("CurrentScene", Scn); // saving the current scene number to later load it

        if (Camera != null) // if no camera than no animation
        {
            Camera.ChangeCameraAngle(2);
        }

        // UIManager.Instance must already exist when a level button is pressed.
        UIManager.Instance.ChangeUI(2); // change UI into a new level
    }

    void Update() { }

}
