/*
 * Repeatedly plays the attached animation and roar sound in cycles with random pauses.
 */
using UnityEngine;
using System.Collections;

public class DelayAnimation : MonoBehaviour
{
	public AudioSource roarSound;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(delayAnimation());
	}

	IEnumerator delayAnimation ()
	{
		// The integer Random.Range excludes its maximum, so this always waits 2 seconds and the
		// later wait is 5, 6 or 7.
		yield return new WaitForSeconds(Random.Range(2, 3));
		GetComponent<Animation>().Play();
		roarSound.Play();
		yield return new WaitForSeconds(Random.Range(5, 8));
		StartCoroutine(delayAnimation());
	}
}
