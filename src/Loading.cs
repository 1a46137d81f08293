/*
 * Runs a loading screen while the scene named by Constants.scenetoload loads in the background.
 * Start begins the load in a coroutine, and Update spins the icon and copies the load's progress
 * to the bar and label.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {


    public Transform loadingIconCircle;
    public UISprite loadingBar;
    public UILabel loadingProgress;

    AsyncOperation async;
    // Use this for initialization
    void Start () {

        StartCoroutine("LoadLevel");
	
       
	}
    void Update()
    {
        loadingIconCircle.Rotate(0f, 0f, -1f);
        loadingBar.fillAmount = async.progress;
        // Progress runs from 0 to 1, so 0.456 shows as "46%", since N0 rounds to a whole number.
        loadingProgress.text = string.Format("{0:N0}%",(async.progress*100));
    }


    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;

    }
}
