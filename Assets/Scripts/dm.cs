/*
 * A button shows the glow texture while pressed; a completed click slides two door textures shut
 * and, once they close, reports btnRestart to GamePlay's delegate.
 */
using UnityEngine;

[System.Serializable]
public class dm : MonoBehaviour
{
	public Texture2D texture_resumeNor;
    public Texture2D texture_resumeGlow;
    public GUITexture gui_topDoor;
    public GUITexture gui_buttomDoor;
    public void Start()
    {
        
    }

    public void OnMouseDown()
    {
        guiTexture.texture = texture_resumeGlow;

    }

    public void OnMouseExit()
    {
        guiTexture.texture = texture_resumeNor;
    }

    public void OnMouseUpAsButton()
    {
        guiTexture.texture = texture_resumeNor;
        
        Vector3 v;
        // The bottom door is set to y -1 and the top door to y 1 before they are enabled, so each
        // slides in from its own side.
        v = gui_buttomDoor.transform.position;
        v.y = -1;
        gui_buttomDoor.transform.position = v;

        v = gui_topDoor.transform.position;
        v.y = 1;
        gui_topDoor.transform.position = v;

        gui_buttomDoor.enabled = true;
        gui_topDoor.enabled = true;

        // Both tweens move linearly to y 0 over 0.5 s and keep each door's z. Only the bottom
        // tween has the oncomplete callback, so RestartTheGame runs once.
        iTween.MoveTo(gui_topDoor.gameObject, iTween.Hash("position", new Vector3(0,0, gui_topDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f));
        iTween.MoveTo(gui_buttomDoor.gameObject, iTween.Hash("position", new Vector3(0,0,gui_buttomDoor.transform.position.z), "easetype", iTween.EaseType.linear, "time", 0.5f, "oncomplete", "RestartTheGame", "oncompletetarget", this.gameObject));


    }

    /// <summary>
    /// iTween calls this by its name string through oncomplete, so renaming it stops the restart.
    /// </summary>
    public void RestartTheGame() {
        GamePlay.@delegate.ButtonPressed(Button.btnRestart);
    }
}
