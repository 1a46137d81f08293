/*
 * Makes sure an AdsManager exists on the start scene and loads its cross-promotion ads. It also
 * opens the quit menu when Escape is pressed on the main menu.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

    // Use this for initialization
    void Start () {

	// A new AdsManager is spawned only when no object tagged AdsManager is found.
	if(!GameObject.FindGameObjectWithTag("AdsManager"))
	{
		Instantiate(Resources.Load("AdsManager"));
	}

	GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AdsManager>().LoadMyCrossPromotionAds();
    }
	

	// Update is called once per frame
	void Update () {

      // The check for a QuitMenu keeps repeated Escape presses from stacking dialogs.
      if(Input.GetKeyUp(KeyCode.Escape) && GameObject.FindGameObjectWithTag("MainMenu")!=null && GameObject.FindGameObjectWithTag("QuitMenu")==null)
        {
	Instantiate(Resources.Load("Menu/QuitMenu"));
	}
	
     
	}
}
