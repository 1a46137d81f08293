/*
 * Lets the player step through cars on the selection screen with wrap-around. The chosen car is a
 * 1-based index kept in Constants.CurrentCar and saved to PlayerPrefs. Only the car at that index
 * is active, and a car whose "Car" + index pref equals 1 has its first child hidden. The same
 * script sits on each button, and the button's object name picks the action.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    public GameObject[] CarArray;


    // Use this for initialization
    void Start()
    {
        // A stored 0 (nothing saved yet) becomes car 1; indexes run from 1 to CarArray.Length.
        Constants.CurrentCar = PlayerPrefs.GetInt("Constants.CurrentCar", 0);
        if (Constants.CurrentCar == 0)
        {
            Constants.CurrentCar = 1;
        }

        for (int i = 0; i < CarArray.Length; i++)
        {
            CarArray[i].SetActive(false);
            if (Constants.CurrentCar == (i + 1))
            {
                CarArray[i].SetActive(true);
                if (PlayerPrefs.GetInt("Car" + Constants.CurrentCar, 0) == 1)
                {
                    CarArray[Constants.CurrentCar - 1].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        // Binds the name once, at Start, so renaming the object afterwards does not change the
        // action.
        GetComponent<Button>().onClick.AddListener(() => OnClick(gameObject.name));
    }

    // Update is called once per frame
    void Update()
    {

    }

    // sequence of Button Click
    void OnClick(string name)
    {
        switch (name)
        {
            case "LeftButton":
                CarArray[Constants.CurrentCar - 1].SetActive(false);

                Constants.CurrentCar = Constants.CurrentCar - 1;
                // Wraps past the first car: with 3 cars, pressing left on car 1 gives 0, which
                // becomes 3.
                if (Constants.CurrentCar < 1)
                {
                    Constants.CurrentCar = CarArray.Length;
                }

                CarArray[Constants.CurrentCar - 1].SetActive(true);
                PlayerPrefs.SetInt("Constants.CurrentCar", Constants.CurrentCar);

                if (PlayerPrefs.GetInt("Car" + Constants.CurrentCar, 0) == 1)
                {
                    CarArray[Constants.CurrentCar - 1].transform.GetChild(0).gameObject.SetActive(false);
                }
                break;

            case "RightButton":
                CarArray[Constants.CurrentCar - 1].SetActive(false);

                Constants.CurrentCar = Constants.CurrentCar + 1;
                // Wraps past the last car: with 3 cars, pressing right on car 3 gives 4, which
                // becomes 1.
                if (Constants.CurrentCar > CarArray.Length)
                {
                    Constants.CurrentCar = 1;
                }

                CarArray[Constants.CurrentCar - 1].SetActive(true);
                PlayerPrefs.SetInt("Constants.CurrentCar", Constants.CurrentCar);

                if (PlayerPrefs.GetInt("Car" + Constants.CurrentCar, 0) == 1)
                {
                    CarArray[Constants.CurrentCar - 1].transform.GetChild(0).gameObject.SetActive(false);
                }

                break;

            case "Select":
                Select();
                break;
            case "back":
                Back();
                break;
            default:
                break;


        }
    }

    void left()// use on the sing Direction
    {

        if (CarArray.Length <= 0)
        {
            for (int i = 0; i < CarArray.Length; i++)
            {
                CarArray[i].SetActive(true);
            }


        }

    }

    void right()// use on the sing Direction
    {
        if (CarArray.Length >= 14)
        {
            for (int i = 0; i >= CarArray.Length; i--)
            {
                CarArray[i].SetActive(true);
            }


        }
    }
    void Select()
    {
        // Removes the whole selection screen, found by its tag, before the next prefab is created.
        Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
        
        Resources.UnloadUnusedAssets();
        // Sets the scene for the "Menu/LS" prefab, which is created next.
        Constants.scenetoload = 1;
        Instantiate(Resources.Load("Menu/LS"));
    }
    void Back()
    {
        Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
        Instantiate(Resources.Load("Menu/MainMenu"));
    }


}
