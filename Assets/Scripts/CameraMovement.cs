/*
 * Adds no behaviour: its only method, Main, has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMovement : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
