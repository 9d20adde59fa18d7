using UnityEngine;

/// <summary>
/// A flying bot's cover point. It registers itself in FlyingBots.fbTempArray at randomPos, where
/// EnemyManager marks it when it sends a bot there.
/// </summary>
[System.Serializable]
public class FlyingBotCoverPoint : MonoBehaviour {
	public int randomPos;
	[HideInInspector]
	public bool removeBotsOnCP;

	public virtual void Awake() {
		if(FlyingBots.fbTempArray.Length <= randomPos)
			System.Array.Resize(ref FlyingBots.fbTempArray, randomPos + 1);
		FlyingBots.fbTempArray[randomPos] = this;
	}
}
