/*
 * Clicking the button closes two door textures over the screen and then loads the next level. The
 * doors are placed at y -1 and 1 and slide to 0 in 0.5 s. When the bottom door finishes, iTween
 * calls NextLevel on this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Button_NextLevel : MonoBehaviour
{
	public EnemyManager enmManagerScript;

	public GUITexture gui_topDoor;

	public GUITexture gui_buttomDoor;

	private int nxtLvl;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
	}

	public virtual void OnMouseUpAsButton()
	{
		Vector3 bottomPosition = gui_buttomDoor.transform.position;
		bottomPosition.y = -1;
		gui_buttomDoor.transform.position = bottomPosition;
		Vector3 topPosition = gui_topDoor.transform.position;
		topPosition.y = 1;
		gui_topDoor.transform.position = topPosition;
		gui_buttomDoor.enabled = true;
		gui_topDoor.enabled = true;
		iTween.MoveTo(gui_topDoor.gameObject, iTween.Hash(
			"position",
			new Vector3(0, 0, gui_topDoor.transform.position.z),
			"easetype",
			iTween.EaseType.linear,
			"time",
			0.5f
		));
		iTween.MoveTo(gui_buttomDoor.gameObject, iTween.Hash(
			"position",
			new Vector3(0, 0, gui_buttomDoor.transform.position.z),
			"easetype",
			iTween.EaseType.linear,
			"time",
			0.5f,
			"oncomplete",
			"NextLevel",
			"oncompletetarget",
			gameObject
		));
	}

	public virtual void NextLevel()
	{
		// The pre-increment stores the new level: level 3 loads "level_4", and the field stays 4.
		Application.LoadLevel("level_" + (++enmManagerScript.level));
	}

	public virtual void Main()
	{
	}
}
