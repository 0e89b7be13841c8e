using UnityEngine;

public class Timer : MonoBehaviour
{
	public float targetTime;			//Seconds left

	void Update ()
	{
		// The clock runs only while a timed level is being played; at 0 the level is lost.
		if (!Global.useTimer || !Global.isGameStart || Global.isPause || Global.isGameOver || Global.isSuccess)
			return;

		targetTime -= Time.deltaTime;
		if (targetTime <= 0) {
			targetTime = 0;
			Global.isGameOver = true;
		}
	}
}
