using UnityEngine;

public class chainenable : MonoBehaviour
{
    public GameObject[] P1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "col")
        {
            foreach (GameObject part in P1)
            {
                // Each P1 entry needs a MyRotation component, or this throws and stops enabling
                // later parts.
                part.GetComponent<MyRotation>().enabled = true;
            }

        }
  
    }
}
