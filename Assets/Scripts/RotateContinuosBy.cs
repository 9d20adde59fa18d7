/*
 * Rotates the object each frame by rotationAmount degrees per 1/60 second of frame time, so the
 * speed doesn't depend on the frame rate.
 */
using UnityEngine;

public class RotateContinuosBy : MonoBehaviour
{
	public Vector3 rotationAmount;

	void Update()
	{
		transform.Rotate(rotationAmount.x * Time.deltaTime * 60, rotationAmount.y * Time.deltaTime * 60, rotationAmount.z * Time.deltaTime * 60);
	}
}
