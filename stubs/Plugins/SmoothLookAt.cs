// Stand-in for Unity's standard asset SmoothLookAt: turns its object smoothly toward `target` each frame.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6.0f;

	void LateUpdate()
	{
		if (target == null) return;
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
}
