/*
 * A collision with a Hurdle-tagged object during play spawns the bomb prefab here and ends the
 * game with reason 1.
 */
using UnityEngine;

public class FreezRotation : MonoBehaviour {
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Hurdle" && Constants.isParkingComplete==false && Constants.isGameOver==false)
		{
			Instantiate(Resources.Load("Prefabs/bomb"),transform.position,Quaternion.identity);
			Constants.isGameOver = true;
			Constants.gameOverReason=1;
			MyCarControl.Intance.GameOver();
		}
	}
}
