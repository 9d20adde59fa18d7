using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public void OnDrawGizmos ()
	{
		Component[] waypoints_;
		// GetComponentsInChildren includes this object's own Transform, so the parent also gets a
		// sphere.
		waypoints_ = gameObject.GetComponentsInChildren(typeof(Transform));
		
		int i = 0;
		Component[] component;
		int length = (component = waypoints_).Length;
		while (i < length) {
			Transform wp = (Transform)component [i];
			++i;
			Gizmos.DrawSphere (wp.position, 1f);
		}
	}

	public void Main ()
	{
	}
}
