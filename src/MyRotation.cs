using UnityEngine;

// Turns its obstacle part steadily about y while enabled.
public class MyRotation : MonoBehaviour {
    public float speed = 60f;

    void Update () {
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }
}
