/*
 * Stores and cycles a 1-based selected level, showing only that level's panel from LevelsArray.
 * Each instance reads PlayerPrefs into the shared statics at Start and routes clicks by its own
 * GameObject name. The arrow buttons wrap around and save the choice, and play continues only for
 * an unlocked level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject[] LevelsArray;
	public static int selectedLevel;
	public static int UnlockLevels;

	void Start () {
		selectedLevel = PlayerPrefs.GetInt ("CurrentLevel", 0);
		UnlockLevels = PlayerPrefs.GetInt ("UnlockedLevels", 0);
		Debug.Log (selectedLevel);

		// A stored 0 means no level is saved yet, so level 1 becomes current and its panel is
		// shown.
		if (selectedLevel == 0) {
			selectedLevel = 1;
			PlayerPrefs.SetInt ("CurrentLevel", 1);
			LevelsArray[0].SetActive(true);
		}

		if (UnlockLevels == 0)
		{
			PlayerPrefs.SetInt ("UnlockedLevels", 1);
			UnlockLevels = 1;
		}

		for (int i = 0; i < LevelsArray.Length; i++) {
			if (i != selectedLevel-1) {
				LevelsArray[i].SetActive(false);
			}
			// Indices below UnlockLevels count as unlocked, so their second child is hidden;
			// UnlockLevels 2 affects indices 0 and 1.
			if (i < UnlockLevels)
			{
				LevelsArray[i].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
		try{
			GetComponent<Button>().onClick.AddListener(() => OnClick(gameObject.name));
		}catch{
			
		}
	}

	void Update () 
	{
		
	}

	void OnClick(string name)
	{
		switch(name)
		{
		case "LeftButton":
			LevelsArray[selectedLevel-1].SetActive(false);
			selectedLevel--;
			// Wraps around: with three levels, going left from level 1 selects level 3.
			if(selectedLevel<1)
			{
				selectedLevel = LevelsArray.Length;
			}
			LevelsArray[selectedLevel-1].SetActive(true);
			PlayerPrefs.SetInt("CurrentLevel", selectedLevel);
			break;
		case "RightButton":
			LevelsArray[selectedLevel-1].SetActive(false);
			selectedLevel++;
			if(selectedLevel > LevelsArray.Length)
			{
				selectedLevel = 1;
			}
			LevelsArray[selectedLevel-1].SetActive(true);
			PlayerPrefs.SetInt("CurrentLevel", selectedLevel);
			break;
		case"play":
			Play();
			break;
		case "back":
			Back();
			break;
		default:
			break;
		}

	}
	void Play()
	{
		if (selectedLevel > UnlockLevels)
			return;
		Destroy (GameObject.FindGameObjectWithTag ("LevelSelection").gameObject);
		Resources.UnloadUnusedAssets ();
		Constants.scenetoload = 1;
		Instantiate(Resources.Load("Menu/Loading"));
	}
	void Back()
	{
		Destroy (GameObject.FindGameObjectWithTag ("LevelSelection").gameObject);
		Instantiate (Resources.Load ("Menu/VahicleSelection"));
	}
}
