/*
 * Handles the Quit and Cancel buttons of the quit dialog, choosing the action by the button's
 * GameObject name.
 */
using Analytics;
using UnityEngine;
using UnityEngine.UI;

public class QuitButtonListener : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
                OnClick(gameObject.name);
        });
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnClick(string name)
    {
        switch (name)
        {


            case "Quit":
	        Application.Quit();
		break;


            case "Cancel":

		// Destroys the root object, which closes the whole dialog and not just the button.
		Destroy(transform.root.gameObject);
                break;
             
            


        }
    }
}
