/*
 * Sets up a driving level scene: in Awake it spawns the selected car prefab and then the saved
 * level prefab from Resources, and in Start it resets the shared game state in Constants, applies
 * the saved sound setting, may open a rate-us menu and loads ads on Android. The private helpers
 * then work on what Start prepared: hiding or showing the HUD uses hudMenu, and swapping the
 * vehicle replaces the object tagged Player, spawns the loaded effect and points the camera at the
 * new car. Both hudMenu and Effect are only set once Start has run.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {


    //#################  Variables  ##############################
    GameObject hudMenu;
    GameObject Bike;
    GameObject Car;
    Transform bikeParent;
    Transform carParent;
    Quaternion EffectRotation;
    /// <summary>
    /// Filled by SwapVehical from the old player just before it is destroyed, so the replacement
    /// appears at the same place with the same facing.
    /// </summary>
    Vector3 vehicalPosition,vehicalPositionForEffect,vehicalRotaton,vehicalSpeed;
    /// <summary>
    /// Particle prefab loaded in Start and spawned at each vehicle swap; it stays null until Start
    /// has run.
    /// </summary>
    GameObject Effect;

    //#################  Game Manager Methods  ##################

    private void Awake(){
        // Awake runs before any Start, so the car and level objects already exist when Start runs.
        InitializeCar();
        InitializeLevel();
    }
	void Start () {
        
        Effect = Resources.Load("FXIce") as GameObject;
        // Constants is used through its type name, so these are static fields that keep their
        // values from an earlier play of the scene; each is reset here so a restart begins
        // unpaused, not over, with zero steering, brake, reverse and throttle and gearInput at 1.
        Constants.isParkingComplete = false;
        Constants.isGameOver = false;
        Constants.isGamePause = false;
        Constants.isCameraAnimation = true;
        Constants.steeringInput = 0f;
        Constants.reverseInput = 0f;
        Constants.brakeInput = 0f;
        Constants.gearInput = 1f;
        Constants.accelInput = 0f;
        Constants.GameStartTime = 0;
        Constants.healthStatus = new int[] { 3, 4, 6, 7 };

        hudMenu = GameObject.FindGameObjectWithTag("HudMenu").gameObject;
        AudioListener.volume = 1;
        // A saved SoundStatus of 1 mutes all audio; with nothing saved the default 0 leaves the
        // volume at 1.
        if (PlayerPrefs.GetInt("SoundStatus", 0) == 1)
        {
            AudioListener.volume = 0;
        }
        CheckForRateUs();
        LoadAds();
    }
  
    void Update () {
	}
    //##############  Initialize Methods  ######################
    void InitializeCar()
    {
        Instantiate(Resources.Load("Cars/Car"+Constants.CurrentCar));

    }
    void InitializeLevel()
    {
        // The saved level number is appended after a literal 0, so level 3 loads Levels/Level03,
        // and with nothing saved it loads Levels/Level00.
        Instantiate(Resources.Load("Levels/Level0" + PlayerPrefs.GetInt("CurrentLevel", 0)));
    }
    //For setting tractors position in the scene
    void SetTractorPosition()
    {
        // Levels 1 to 15 each put the Player at a fixed point with zero rotation; any other value,
        // including the default 0, leaves the Player where it is.
        switch (PlayerPrefs.GetInt("CurrentLevel", 0))
        {

            case 1:
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(0, 0,0);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
             	break;
            case 2:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(682.3f, 76.21f, -113.61f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 3:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(672.96f, 42.031f, -184.05f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 4:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(673.46f, 50.2f, -248.89f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 5:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(264.65f, 118.38f, -402.82f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 6:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(72.22f, .34f, -376.83f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 7:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(255.26f, 94.7f, -236.02f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 8:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(255.6f, 87.5f, -297.73f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 9:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(488.4f, 119.72f, -631.57f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 10:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(483.27f, 115.54f, -642.54f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 11:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(480.7f, 209.2f, -919.37f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 12:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(484.69f, 233.19f, -380.59f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 13:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(491.54f, 199, -459.47f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 14:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(571.62f, 145.87f, -573.36f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 15:
				
                GameObject.FindGameObjectWithTag("Player").gameObject.transform.position = new Vector3(483.26f, 113.52f, -625.43f);
                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = new Vector3(0, 0, 0);
                break;
        }
    }
    //Check whether to display rate-us dialog
    void CheckForRateUs()
    {
        // The menu opens only while not yet rated and on an even level: with RateUsStatus 0, level
        // 4 opens it and level 5 does not, and the default level 0 counts as even.
        if (PlayerPrefs.GetInt("RateUsStatus",0) == 0 && PlayerPrefs.GetInt("CurrentLevel", 0)%2==0) //0 refers not rated/Dont show;1- rated/never show again
        {
            Instantiate(Resources.Load("Menu/RateUsMenu"));
        }
    }

    void HideEveryThing()
    {
        // hudMenu is found in Start, so both HUD helpers need Start to have run; the activeSelf
        // checks skip the call when the HUD is already in the wanted state.
        if (hudMenu.activeSelf)
        {
            hudMenu.SetActive(false);
        }
    }
    void ShowEveryThing()
    {
        if (!hudMenu.activeSelf)
        {
            hudMenu.SetActive(true);
        }
    }
    //Instantiating descriptionPopUp for the first time play..
    void InstanstiateDescriptionPopup()
    {
        Instantiate(Resources.Load("Description"));
    }

    void LoadAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdsManager.LoadAllAds();
        }
    }
    
    //Replaces the player's vehicle with vehicle 1 to 6 where it stood, sent by MyCarControl's swap triggers
    void SwapVehical(int vehical)
    {
        // Position and angles are read before Destroy, then the new car is spawned with identity
        // rotation and given the old Euler angles afterwards.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        vehicalPosition = player.transform.position;
        vehicalRotaton = player.transform.eulerAngles;
        Destroy(player);
        Car = Instantiate(Resources.Load("Cars/Car" + vehical), vehicalPosition, Quaternion.identity) as GameObject;
        Car.transform.eulerAngles = vehicalRotaton;
        // Effect is placed at the old vehicle position, so it needs Start to have loaded it.
        Instantiate(Effect, vehicalPosition, Quaternion.identity);
        // The camera's follow target is moved to the new car, since the old transform it followed
        // is being destroyed.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityStandardAssets.Utility.FollowTarget>().target = Car.transform;
        // MyCarControl slowed time to 0.7 for the swap.
        Invoke("TimeScale", 1f);
    }

    void TimeScale()
    {
        // Sets normal game speed regardless of the value set before.
        Time.timeScale = 1;
    }
}
