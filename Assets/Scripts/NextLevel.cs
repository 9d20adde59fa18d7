/*
 * Declares a component with no behaviour of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NextLevel : MonoBehaviour
{

	public NextLevel()
	{
	}
}
