/*
 * Animates a marker over a level map, then loads the chosen level. Start reads selectedLevel from
 * PlayerPrefs and shows every earlier level as completed. On a first launch it pans the map and
 * then hands on to moveToTarget; otherwise it calls moveToTarget at once. Past level 20 it parks
 * the marker on the last level and raises a completion alert through Monitor. moveToTarget,
 * rotateOnce and loadGame are chained by iTween oncomplete callbacks on this object. The chain
 * ends with a door close and open and loading the scene level_N.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelsMap : MonoBehaviour
{
	public Transform target;
	public Texture completedTexture;
	public Transform[] levels;
	private int selectedLevel;

	void Awake()
	{
	}

	IEnumerator Start()
	{
		// GetInt returns 0 for a missing key, so a first run starts at level 1.
		if (PlayerPrefs.GetInt("selectedLevel") == 0)
			PlayerPrefs.SetInt("selectedLevel", 1);
		selectedLevel = PlayerPrefs.GetInt("selectedLevel");
		Monitor.alertStatus = 0;
		// With selectedLevel 3, indices 0 and 1, which are levels 1 and 2, get the completed
		// texture and a green tint.
		for (int i = 0; i < selectedLevel - 1; i++)
		{
			levels[i].GetComponent<RawImage>().texture = completedTexture;
			levels[i].GetComponent<RawImage>().color = Color.green;
		}
		if (selectedLevel <= 20)
		{
			if (PlayerPrefs.GetInt("firstTime") == 0)
			{
				PlayerPrefs.SetInt("firstTime", 1);
				target.localScale = new Vector3(0, 0, 0);
				transform.position = new Vector3(0, transform.position.y, transform.position.z);

				yield return new WaitForSeconds(0.75f);
				iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(Screen.width, transform.position.y, transform.position.z), "time", 4, "easeType", "easeInOutSine", "oncomplete", "moveToTarget", "oncompletetarget", gameObject));

			}
			else
				StartCoroutine(moveToTarget());
		}
		else
		{
			target.localScale = new Vector3(0, 0, 0);
			target.position = levels[19].position;
			// Pans the map so that a marker right of centre stays visible. Example: with a screen
			// width of 800 and the marker at x 600, the map moves to x 800 - (600 - 400) = 600.
			if (target.position.x > Screen.width / 2)
				transform.position = new Vector3(Screen.width - (target.position.x - Screen.width / 2), transform.position.y, transform.position.z);
			if (transform.position.x < 0)
				transform.position = new Vector3(0, transform.position.y, transform.position.z);
			Monitor.responseHeading = "Missions Complete!!";
			Monitor.responseDescription = "You have cleared all the levels.\nMore levels are coming soon.";
			Monitor.alertStatus = 4;
		}
	}

	IEnumerator moveToTarget()
	{
		if (selectedLevel > 1)
		{
			// The marker starts on the previous level and tweens to the current one. Level 1 has
			// no previous level, so its marker instead scales from 6 down to 1.
			target.position = levels[selectedLevel - 2].position;
			if (target.position.x > Screen.width / 2)
				transform.position = new Vector3(Screen.width - (target.position.x - Screen.width / 2), transform.position.y, transform.position.z);
			if (transform.position.x < 0)
				transform.position = new Vector3(0, transform.position.y, transform.position.z);
			iTween.MoveTo(target.gameObject, iTween.Hash("position", levels[selectedLevel - 1].position, "time", 2, "easeType", "easeInOutQuad", "oncomplete", "rotateOnce", "oncompletetarget", gameObject));
		}
		else
		{
			target.position = levels[selectedLevel - 1].position;
			target.localScale = new Vector3(6, 6, 6);
			yield return new WaitForSeconds(0.1f);
			iTween.ScaleTo(target.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeInSine", "oncomplete", "rotateOnce", "oncompletetarget", gameObject));
		}
	}

	void rotateOnce()
	{
		// Only this tween carries the loadGame callback. The child spins the opposite way over the
		// same 1.2 seconds.
		iTween.RotateBy(target.gameObject, iTween.Hash("amount", new Vector3(0, 0, .5f), "easetype", iTween.EaseType.easeInOutBack, "time", 1.2f, "oncomplete", "loadGame", "oncompletetarget", gameObject));
		iTween.RotateBy(target.GetChild(0).gameObject, iTween.Hash("amount", new Vector3(0, 0, -1), "easetype", iTween.EaseType.easeInOutBack, "time", 1.2f));
	}

	IEnumerator loadGame()
	{
		Monitor.delegateObject.closeDoor();
		yield return new WaitForSeconds(0.6f);
		Monitor.delegateObject.openDoor();
		Application.LoadLevel("level_" + selectedLevel);
	}
}
