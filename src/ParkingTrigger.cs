using UnityEngine;

/// <summary>
/// Holds the lion that GamePlay.loadCar has placed in the level.
/// </summary>
public class ParkingTrigger : MonoBehaviour
{
	public static GameObject PlayerCar;
}
