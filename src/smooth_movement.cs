/*
 * Follows the AR camera's position with a lag, turns to face target, and copies the camera's roll.
 */
using UnityEngine;

public class smooth_movement : MonoBehaviour
{
    public GameObject ARcam;
    public Transform target;

    private float x, y, z;

    void FixedUpdate()
    {
        Vector3 loc = ARcam.transform.position;
        // Each physics step covers a tenth of the remaining gap: with the camera at 10 and this
        // object at 0, x goes to 1, then 1.9.
        x = x + (loc.x - x) / 10;
        y = y + (loc.y - y) / 10;
        z = z + (loc.z - z) / 10;
        Vector3 tLoc = transform.position;
        tLoc.x = x; tLoc.z = z; tLoc.y = y;
        transform.position = tLoc;
        transform.LookAt(target);
        Vector3 rot = transform.eulerAngles;
        rot.z = (ARcam.transform.eulerAngles).z;
        transform.eulerAngles = rot;
    }
}
