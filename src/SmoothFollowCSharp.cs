/*
 * Camera follow that finds the CameraPivot-tagged object in every LateUpdate. It eases its own yaw
 * toward the pivot's and its height toward the pivot's height plus height. It then places itself
 * distance behind the pivot along that eased yaw and looks at it.
 */
using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public float distance = 6f;
    public float height = 1.5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    void Start()
    {

    }

    void LateUpdate()
    {
        var pivot = GameObject.FindWithTag("CameraPivot");
        // With no CameraPivot present, the camera stays where it is.
        target = pivot ? pivot.transform : null;
        if (!target)
            return;

        var wantedRotationAngle = target.eulerAngles.y;

        var wantedHeight = target.position.y + height;
        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // LerpAngle takes the short way round, e.g. 350 toward 10 passes through 0. With damping 3
        // at 60 fps, each frame covers 5% of the gap.
        currentRotationAngle =  Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(target);
    }
}
