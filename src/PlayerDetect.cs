using UnityEngine;
using System.Collections;

public class PlayerDetect : MonoBehaviour
{
    public AIAnimal aianimal;
    public float waitTime;
    /// <summary>
    /// Sight is set 0.5 s after the player enters and cleared 1 s after it leaves. Entering again
    /// cancels a pending clear.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            StopAllCoroutines();
            StartCoroutine(delayGainSight(collider.gameObject));
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "Player")
        {
            StartCoroutine(delayLoseSight());
        }
    }

    IEnumerator delayLoseSight()
    {
        yield return new WaitForSeconds(1);
        aianimal.Player = null;
        aianimal.playerOnSight = false;
    }
    IEnumerator delayGainSight(GameObject player)
    {
        yield return new WaitForSeconds(0.5f);
        aianimal.Player = player;
        aianimal.playerOnSight = true;
    }
}
