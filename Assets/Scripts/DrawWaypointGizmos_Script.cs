/*
 * In the editor, draws a sphere of radius 1 at every Transform under this object, its own
 * Transform included.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public void OnDrawGizmos ()
	{
		Component[] waypoints = gameObject.GetComponentsInChildren(typeof(Transform));
		
		int i = 0;
		int length = waypoints.Length;
		while (i < length) {
			Transform wp = (Transform)waypoints [i];
			++i;
			Gizmos.DrawSphere (wp.position, 1f);
		}
	}

	public void Main ()
	{
	}
}
