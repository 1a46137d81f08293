/*
 * Handles what happens when the player's vehicle touches things in a level: parking lots, the sea,
 * checkpoints, vehicle-swap triggers and hurdles. It reads and sets shared flags in Constants.
 * Finishing a level and failing one both stop the main camera by message and then spawn a menu
 * prefab from Resources. Awake publishes the instance through a static field for other scripts.
 */
using UnityEngine;

public class MyCarControl : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened car.
    /// </summary>
    public static MyCarControl Intance;
    public float respawnWait = 3f;

    public float respawnCounter = 0f;

    public AudioSource checkPointSound;

    GameObject spark;
    GameObject[] parkingLots;
    UILabel checkPointLabel;

    void Awake()
    {
        Intance = this;
    }
    
    // Use this for initialization
    void Start () {
        spark = Resources.Load("Spark") as GameObject;
        // Resets the shared parking count each time a car starts in a level.
        Constants.totalParkings = 0;
	}
	
	// Update is called once per frame
	void Update () {

        

    }

    void OnTriggerEnter(Collider collider)
    {
        // Both flags are checked so only the first win or loss counts, and a lot touched after a
        // crash is ignored.
        if (collider.gameObject.name.Contains("ParkingLot") && !Constants.isParkingComplete && !Constants.isGameOver)
        {

            Constants.isParkingComplete = true;

            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
            // Runs ParkingComplete by name with a zero delay, which uses the same path as a win
            // triggered elsewhere.
            Invoke("ParkingComplete",0f);

            
            
        }

        // Entering the sea fails the level with reason 1, the same reason the hurdle crash uses.
        if (collider.gameObject.tag == "Sea" && !Constants.isParkingComplete && !Constants.isGameOver)
        {
            Constants.isGameOver = true;
            Constants.gameOverReason = 1;

            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
  
            
            Constants.isGameOver = true;
            Constants.gameOverReason = 1;

            Invoke("GameOver", 0f);

            

        }

        // The checkpoint trigger is destroyed so its sound plays only once.
        if (collider.gameObject.tag == "Checkpoint")
        {
            checkPointSound.Play();
            Destroy(collider.gameObject);
        }

        // Each swap trigger slows time to 0.7, removes itself so it fires once, and sends its
        // vehicle number (1 to 6) to the GameManager's SwapVehical handler.
        if(collider.gameObject.tag == "Car1Trigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 1);
        }
        if (collider.gameObject.tag == "Car2Trigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 2);
        }
        if (collider.gameObject.tag == "Car3Trigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 3);
        }
        if (collider.gameObject.tag == "TruckTrigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 4);
        }
        if (collider.gameObject.tag == "SuvTrigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 5);
        }
        if (collider.gameObject.tag == "TrailerTrigger")
        {
            Time.timeScale = 0.7f;
            Destroy(collider.gameObject);
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("SwapVehical", 6);
        }


    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag=="Hurdle" && !Constants.isParkingComplete && !Constants.isGameOver)
        {
            GameObject.FindGameObjectWithTag("MainCamera").SendMessage("StopCamera");
            // The bomb prefab is spawned at the car's position as the crash effect.
            Instantiate(Resources.Load("Prefabs/bomb"), transform.position , Quaternion.identity);
            Constants.isGameOver = true;
            Constants.gameOverReason = 1;

            Invoke("GameOver", 0f);

        }
        
    }

    void ParkingComplete()
    {


        // Making the body kinematic stops physics from moving the parked car.
        GetComponent<Rigidbody>().isKinematic = true;
        Instantiate(Resources.Load("Menu/LevelClearMenu"));

        

        Constants.isParkingComplete = true;

    }

    /// <summary>
    /// Public so other scripts can fail the level. The fail menu opens through a zero-delay Invoke.
    /// </summary>
    public void GameOver()
    {

        Constants.isGameOver = true;

        Invoke("LoadFailMenu", 0f);

        

    }
    
    void LoadFailMenu()
    {
        Instantiate(Resources.Load("Menu/LevelFailedMenu"));
    }
        

}
