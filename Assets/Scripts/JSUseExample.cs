/*
 * Draws a Connect button that sends a connect message to this object's components; two handlers
 * log connection events.
 */
using System;
using UnityEngine;

[Serializable]
public class JSUseExample : MonoBehaviour
{
	public void OnGUI ()
	{
		if (GUI.Button(new Rect(10f, 70f, 200f, 70f), "Connect"))
			gameObject.SendMessage("ConnectToPlaySertivce");
	}
	
	public void PlayerConnectd ()
	{
		Debug.Log("Player Connected Event received");
	}
	
	public void PlayerDisconected ()
	{
		Debug.Log("Player Disconected Event received");
	}

	public void Main ()
	{
	}
}
