// Stand-in for the play-services plugin's connect receiver: answers ConnectToPlaySertivce by
// connecting the plain sign-in of the game-services stand-in and sending PlayerConnectd back to its object.
using UnityEngine;

public class PlayServicesConnectReceiver : MonoBehaviour
{
	void ConnectToPlaySertivce()
	{
		UM_GameServiceManager.instance.Connect();
		if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
			gameObject.SendMessage("PlayerConnectd", SendMessageOptions.DontRequireReceiver);
	}
}
