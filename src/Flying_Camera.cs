/*
 * Moves this object smoothly toward a mount transform every frame, after showing only the canvas
 * whose index was saved under "UINumber". Start picks the mount from alltarget for indices 1 to 3,
 * and for 0 the mount set in the inspector stays. setMount lets other code retarget the glide at
 * any time.
 */
using UnityEngine;

public class Flying_Camera : MonoBehaviour
{
    public Transform currentMount;
    //mounting point
    public Transform[] alltarget;
    public int currentTarget;

    public GameObject[] allcanvas;
    public float speedFactor = 0.1f;

    // Use this for initialization
    void Start()
    {
        currentTarget = PlayerPrefs.GetInt("UINumber");
        Debug.Log(currentTarget);
        for (int i = 0; i < allcanvas.Length; i++)
            allcanvas[i].SetActive(false);

        // The saved index must be a valid canvas index. GamePlay's Level and Menu write 2 and 0
        // here.
        allcanvas[currentTarget].SetActive(true);

        if (currentTarget == 1)
        {
            currentMount = alltarget[1];
        }
        else if (currentTarget == 2)
        {
            currentMount = alltarget[2];
        }
        else if (currentTarget == 3)
        {
            currentMount = alltarget[3];
        }
    }

    // Update is called once per frame
    void Update()
    {
        // With speedFactor 0.1, each frame closes a tenth of the remaining gap, so the approach
        // slows near the mount and its speed depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, currentMount.position, speedFactor);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentMount.rotation, speedFactor);
    }

    public void setMount(Transform newMount)
    {
        currentMount = newMount;
    }
}
