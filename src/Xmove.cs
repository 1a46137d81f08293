using UnityEngine;

// Slides its obstacle part along x while enabled.
public class Xmove : MonoBehaviour {
    public float speed = 2f;

    void Update () {
        transform.position = transform.position + new Vector3(speed * Time.deltaTime, 0f, 0f);
    }
}
