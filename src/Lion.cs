using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on each lion. An animal touching the lion's trigger is in reach; attack() brings the first
/// one down (switched off, as GamePlay keeps reading parkingArea) and the level counts it.
/// </summary>
public class Lion : MonoBehaviour
{
	public bool attackReady;
	/// <summary>
	/// 1 pounce, 2 bite.
	/// </summary>
	public int attackMode;
	public GamePlay gamePlay;
	List<GameObject> inReach = new List<GameObject> ();

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<AIAnimal> ())
			inReach.Add (other.gameObject);
		attackReady = inReach.Count > 0;
	}

	void OnTriggerExit (Collider other)
	{
		inReach.Remove (other.gameObject);
		attackReady = inReach.Count > 0;
	}

	public void attack ()
	{
		// With no animal in reach nothing happens.
		if (inReach.Count == 0)
			return;
		inReach [0].SetActive (false);
		inReach.RemoveAt (0);
		attackReady = inReach.Count > 0;
		gamePlay.enemyDown ();
	}
}
