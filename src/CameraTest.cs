/*
 * Keeps this object's local x equal to childPlayer's each frame, leaving its own y and z
 * unchanged.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour
{
    public Transform childPlayer;
    
    void LateUpdate()
    {
        transform.localPosition = new Vector3(childPlayer.localPosition.x, transform.localPosition.y, transform.localPosition.z);
    }
}
