using UnityEngine;

[System.Serializable]
public class ShooterGameCamera : MonoBehaviour
{
	public Transform player;
	public Transform fovCube;

	public Vector3 pivotOffset;
	public Vector3 pivotOffsetSitLeftSide;
	public Vector3 pivotOffsetSitRightSide;
	public Vector3 pivotOffsetShootLeftHand;
	public Vector3 pivotOffsetShootRightHand;

	public float angleH;
	public float angleV;
	public float minHorizotalAngle;
	public float maxHorizotalAngle;
	public float actualMinHorizotalAngle = -30;
	public float actualMaxHorizotalAngle = 30;
	public float minVerticalAngle = -20;
	public float maxVerticalAngle = 20;

	public virtual void Awake()
	{
		minHorizotalAngle = actualMinHorizotalAngle;
		maxHorizotalAngle = actualMaxHorizotalAngle;
	}

	/// <summary>
	/// Places the camera around the player at pivotOffset, turned by angleH and angleV within the
	/// limits, and takes the field of view from fovCube's z, which GamePlay tweens to zoom.
	/// While Back Cam is held it looks behind the player.
	/// </summary>
	public virtual void LateUpdate()
	{
		// Once the player is down the camera stays put and SmoothLookAt turns it to the ragdoll.
		if(GamePlay.playerStatus == PlayerStatus.deActived)
			return;
		angleH = Mathf.Clamp(angleH, minHorizotalAngle, maxHorizotalAngle);
		angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
		float yaw = angleH + (Monitor.backCam ? 180 : 0);
		Quaternion yawRotation = Quaternion.Euler(0, yaw, 0);
		transform.position = player.position + yawRotation * pivotOffset;
		transform.rotation = Quaternion.Euler(-angleV, yaw, 0);
		camera.fieldOfView = fovCube.position.z;
	}
}
