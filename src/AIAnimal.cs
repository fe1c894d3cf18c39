using UnityEngine;

/// <summary>
/// An animal of the level. While the game runs it walks to its waypoint, child waypointsNumber of
/// GamePlay._EnemyPosition, and stops there. Once PlayerDetect has the lion in sight it turns to it,
/// runs at it, and while in reach strikes it once a second.
/// </summary>
public class AIAnimal : MonoBehaviour
{
	public int waypointsNumber;
	public GameObject Player;
	public bool playerOnSight;
	public GamePlay gamePlay;
	public float walkSpeed = 2;
	public float runSpeed = 6;
	public float reach = 2;
	float strikeWait;

	void Update ()
	{
		if (!GamePlay.GameStart)
			return;
		if (!playerOnSight || Player == null) {
			moveTo (gamePlay._EnemyPosition.transform.GetChild (waypointsNumber).position, walkSpeed);
			return;
		}
		if (Vector3.Distance (transform.position, Player.transform.position) > reach) {
			moveTo (Player.transform.position, runSpeed);
			return;
		}
		transform.LookAt (Player.transform);
		strikeWait -= Time.deltaTime;
		if (strikeWait > 0)
			return;
		strikeWait = 1;
		StartCoroutine (gamePlay.collisioneffect (10));
	}

	void moveTo (Vector3 target, float speed)
	{
		transform.LookAt (target, Vector3.up);
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
	}
}
