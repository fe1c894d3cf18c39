/*
 * Turns this object each frame to face the same way as the main camera. It waits one second after
 * Start before finding the camera.
 */
using UnityEngine;
using System.Collections;

public class CameraFacingBillboard : MonoBehaviour {
    public Camera m_Camera;
    bool ready;
    void Start()
    {
        StartCoroutine(delayStart());
    }

    void Update()
    {
        if (!ready)
            return;
        if (m_Camera == null)
            return;
        // Aims along the camera's forward and up vectors, so the face stays parallel to the view
        // plane.
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
    }

    IEnumerator delayStart()
    {
        yield return new WaitForSeconds(1 );
        m_Camera = Camera.main;
        ready = true;
    }
}
