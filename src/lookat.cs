using UnityEngine;

public class lookat : MonoBehaviour {
	public Transform traget;
	public Vector3 offset;
	public float smoothSpeed = 0.125f;

	void FixedUpdate()
	{
		Vector3 desiredPosition = traget.position + offset;
		// The camera closes smoothSpeed of the gap each fixed step.
		Vector3 smoothedPosition = Vector3.Lerp (transform.position, desiredPosition, smoothSpeed);
		transform.position = smoothedPosition;
		transform.LookAt(traget);
	}
}
