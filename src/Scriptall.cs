/*
 * When something tagged "col" enters this trigger, turns on the MyRotation, Xmove and
 * SecndPingPongRotation components of every object in P1, so those parts begin to move.
 */
using UnityEngine;

public class Scriptall : MonoBehaviour
{
	public GameObject[] P1;//p1	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "col") {
			foreach (var part in P1) 

			{ 
				// A part without this component makes GetComponent return null, and the exception
				// is swallowed so the other components and parts are still enabled.
				try
				{ 
					part.GetComponent<MyRotation> ().enabled = true;
				}
				catch
				{

				} 
				try
				{ 
					part.GetComponent<Xmove> ().enabled = true;
				}
				catch
				{

				} 
				try
				{ 
					part.GetComponent<SecndPingPongRotation> ().enabled = true;
				}
				catch
				{

				} 
			}
		}
	}
}
