using UnityEngine;

// Swings its obstacle part back and forth about z, up to angle degrees each way, while enabled.
public class SecndPingPongRotation : MonoBehaviour {
    public float speed = 2f;
    public float angle = 30f;
    float swingTime;

    void Update () {
        swingTime += Time.deltaTime;
        Vector3 turned = transform.eulerAngles;
        transform.eulerAngles = new Vector3(turned.x, turned.y, Mathf.Sin(swingTime * speed) * angle);
    }
}
