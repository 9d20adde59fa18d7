/*
 * A component whose only member is an empty Main method.
 */
using System;
using UnityEngine;

[Serializable]
public class UseOnlyUnlitShaders : MonoBehaviour
{
	public void Main ()
	{
	}
}
