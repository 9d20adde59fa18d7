/*
 * A GUI resume button shows the glow texture while pressed and the normal one on exit or release,
 * and a completed click reports btnResume to GamePlay's delegate.
 */
using UnityEngine;

[System.Serializable]
public class ResumeTheGame : MonoBehaviour
{
	public Texture2D texture_resumeNor;
    public Texture2D texture_resumeGlow;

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
        GamePlay.@delegate.ButtonPressed(Button.btnResume);
    }
}
