/*
 * Each frame places this object on the y = 0 plane along the AR camera's heading, at a ground
 * distance of height / tan(pitch) from the camera.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    public GameObject arCam;

    private float n1, n2, n3;
    private float x, y, z;

    void Update()
    {
        Vector3 loc = arCam.transform.position;
        Vector3 rot = arCam.transform.eulerAngles;

        n1 = loc.y / Mathf.Tan(rot.x / 57.3f);
        n2 = loc.x + n1 * Mathf.Sin(rot.y / 57.3f);
        n3 = loc.z + n1 * Mathf.Cos(rot.y / 57.3f);
        x = x + (n2 - x);
        z = z + (n3 - z);
       transform.position = new Vector3(x, 0f, z);
    }
}
