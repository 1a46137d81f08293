/*
 * Drains a fill value from 1 to 0 at fillDecreaseValue per second (10 seconds at 0.1), shows it on
 * the sprite, and ends the game with reason 0 when empty; PickFuel refills it.
 */
using UnityEngine;

public class fuel : MonoBehaviour {
	public static fuel Instance;
	private float fillValue = 1.0f;
	public float fillDecreaseValue=0.1f;
	void Awake()
	{
		Instance = this;
	}
	
	void Update () {
		GetComponent<UISprite> ().fillAmount = fillValue;
		fillValue = fillValue - fillDecreaseValue * Time.deltaTime;	
		fillValue = Mathf.Clamp(fillValue, 0.0f, 1.0f);
		if (fillValue == 0 && !Constants.isGameOver && !Constants.isParkingComplete) {
			Constants.gameOverReason = 0;		
			MyCarControl.Intance.GameOver();		
		}
	}
	public void PickFuel()
	{
		fillValue = 1.0f;
	}
}
