using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the level's timer text. While the round runs it counts timeLeft down and shows the whole
/// seconds left; at zero it opens the extra-time panel once. A timeLeft of 0 (Alpha) stays untimed.
/// </summary>
public class timer : MonoBehaviour
{
	public static int currentLevel;
	public static float timeLeft;
	public GamePlay gamePlay;

	void Update ()
	{
		if (!GamePlay.GameStart || timeLeft <= 0)
			return;
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			gamePlay.getMoreTimePanel ();
		}
		GetComponent<Text> ().text = ((int)timeLeft).ToString ();
	}
}
