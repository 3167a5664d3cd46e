using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
	public Vector3 offset;

    [Space]
	// The speed with which the camera will be following.
	public float Smoothing = 0.125f;

    void LateUpdate()
	{
		// Only the target's x is followed; y and z come from the offset alone, so the camera
		// tracks sideways.
		var desiredPosition = new Vector3(target.position.x, 0, 0) + offset;
		// Smoothing is a per-frame fraction, so the follow speed depends on frame rate.
		var smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, Smoothing);
		transform.position = smoothedPosition;

		transform.LookAt(target);
	}
}
