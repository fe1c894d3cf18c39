using UnityEngine;

// Example script showing how to create a camera following style commonly used in 3rd person shooters.
// Where the camera is following a target with a dampened motion and also controlling the distance to the target.
// The targets Y axis rotation is also taken into account when building the cameras new position.
// The new position also has an associated rotation which is always looking at the target.

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]

public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public Transform target1;
    public Transform target2;
    public Transform target3;

    public float distance = 10.0f;
    public float height = 5.0f;

    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;


    int count = 0;

    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;

        // Pulling back along the damped yaw, not the target's own yaw, is what makes the camera
        // swing round behind the target smoothly.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.localPosition.z);

        // Always look at the target	
        transform.LookAt(target);
    }

    /// <summary>
    /// Each call moves to the next of target1, target2 and target3 in turn and wraps after target3.
    /// LateUpdate is called at once so the camera snaps into place in the same frame.
    /// </summary>
    public void camera_change()
    {
        Debug.Log("entered");
        if (count == 0)
        {
            Debug.Log("0");
            count++;
            target = target1;
            LateUpdate();
        }

        else if (count == 1)
        {
            Debug.Log("1");
            count++;
            target = target2;
            LateUpdate();
        }

        else if (count == 2)
        {
            Debug.Log("2");
            count = 0;
            target = target3;
            LateUpdate();
        }
    }
}
