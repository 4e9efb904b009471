using UnityEngine;

public class lookat : MonoBehaviour {
	public Transform traget;
	public Vector3 offset;
	public float smoothSpeed = 0.125f;

	void FixedUpdate()
	{
		Vector3 desredPosition = traget.position + offset;
		// The lerp factor is 0.125 * deltaTime, for example 0.0025 at a 0.02 s step, so the camera
		// closes only a small part of the gap each step.
		Vector3 smoothedPosition = Vector3.Lerp (transform.position, desredPosition, smoothSpeed * Time.deltaTime);
		transform.position = smoothedPosition;
		transform.LookAt(traget);
	}
}
