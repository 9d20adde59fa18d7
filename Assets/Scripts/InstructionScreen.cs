/*
 * Clicking the instruction screen starts play: it enables enemy spawning, activates the player,
 * hides the texture and destroys the object shortly after.
 */
using UnityEngine;

[System.Serializable]
public class InstructionScreen : MonoBehaviour
{
	public void Start()
    {
        // The player stays without a status until the screen is clicked.
        GamePlay.playerStatus = PlayerStatus.noStatus;
    }
	
	public void Update () {
	
	}

    public void OnMouseDown()
    {
        EnemyManager.spawnEnemyFlag = 1;
        GamePlay.playerStatus = PlayerStatus.actived;
        transform.guiTexture.enabled = false;

        Destroy(gameObject, 0.2f);
    }
}
