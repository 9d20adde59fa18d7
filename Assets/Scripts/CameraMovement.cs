using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// This class has no behaviour, because its only member, Main, is empty.
/// </summary>
[Serializable]
public class CameraMovement : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
