using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RotateSkybox : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public float speedMultiplier;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Angle grows by the frame's time while pressed and stays where it is when released.
        RenderSettings.skybox.SetFloat("_Rotation", RenderSettings.skybox.GetFloat("_Rotation") + Time.deltaTime * speedMultiplier);
	
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        speedMultiplier = 2.5f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        speedMultiplier = 0;
    }
}
