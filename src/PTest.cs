using UnityEngine;

/// <summary>
/// Follow camera that stays distance units behind and height units above the target, easing toward
/// its yaw and height.
/// </summary>
public class PTest : MonoBehaviour
{
    public Transform target;

    // The distance in the x-z plane to the target
    private float distance = 10.0f;
    // the height we want the camera to be above the target
    private float height = 5.0f;
    private float heightDamping = 2.0f;
    private float rotationDamping = 3.0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Runs in LateUpdate so it reads the target after that frame's movement.
    /// </summary>
    void LateUpdate()
    {
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        // Only yaw and height are damped; the camera ignores the target's pitch and roll.
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Rotating forward by the damped yaw places the camera behind the target, e.g. yaw 0 and
        // distance 10 gives target minus 10 on z.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
