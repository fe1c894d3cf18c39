using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The house ad in the pause panel. Whenever no ad is loaded it picks one of the eight promoted
/// games, 0 to 7, which GamePlay.AD1 opens, and shows its sprite.
/// </summary>
public class RandomAd : MonoBehaviour
{
	public static bool AdLoaded;
	public static int AdNumber;
	public Sprite[] adSprites;

	void Update ()
	{
		if (AdLoaded)
			return;
		AdNumber = Random.Range (0, 8);
		GetComponent<Image> ().sprite = adSprites [AdNumber];
		AdLoaded = true;
	}
}
