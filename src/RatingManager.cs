/*
 * Runs when a level-clear or level-failed menu starts. It computes a time percentage on a clear,
 * or zeroes the level's stars and hides one result panel on a fail. Then it saves the stars array.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour {

    public GameObject[] stars;
    float finishTimePercentage;
    // Use this for initialization
    void Start()
    {
        // CurrentLevel is 1-based, so level 3 gives index 2. If the key is missing, the index is
        // -1.
        int levelIndex = PlayerPrefs.GetInt("CurrentLevel", 0)-1;

        if (gameObject.name.Contains("LevelClearMenu") )
        {

            // For example, GameStartTime 30 with a level time of 60 gives 30/60*100 = 50.
            finishTimePercentage = Constants.GameStartTime/ Constants.timePerLevel[levelIndex]*100;

            
        }
        else
        {
            Constants.starsPerLevel[levelIndex] = 0;
            // A fail with reason 0 hides the Accident object, and reason 1 hides the TimeOut
            // object.
            if (Constants.gameOverReason == 0)
            {
                GameObject.FindGameObjectWithTag("Accident").SetActive(false);
            }
            else if (Constants.gameOverReason == 1)
            {
                GameObject.FindGameObjectWithTag("TimeOut").SetActive(false);
            }
        }

       


        // The save runs on both paths, so a fail also stores the zeroed stars.
        MyPlayerPrefs.SaveIntArray("starsPerLevel", Constants.starsPerLevel);
    }

   
}
