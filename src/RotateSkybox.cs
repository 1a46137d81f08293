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
        // Angle comes from total elapsed time, not accumulated steps: at 10 s with multiplier 2.5
        // it is 25.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * speedMultiplier);
	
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
