/*
 * Turns a touch or mouse press on this object's GUI texture into a left button press on the shared
 * GamePlay delegate. After sending the press, it hides the texture until something enables it
 * again. Both paths ignore input while the player is deactivated, halted, loading a gun or paused.
 * Start hides the texture at launch.
 */
using UnityEngine;

[System.Serializable]
public class LeftClick : MonoBehaviour {

	// The side this button runs the player to.
	protected virtual Button button { get { return Button.left; } }

	public virtual void Start ()   {
		guiTexture.enabled = false;
	}

	public virtual void Update ()   {

		int c = Input.touchCount;

		// Touches are read only when at least one exists and the player status allows input.
		if(GamePlay.playerStatus!=  PlayerStatus.deActived && GamePlay.playerStatus!=  PlayerStatus.tempHalt && GamePlay.playerStatus!=  PlayerStatus.gunLoading  && c>0
			&& GamePlay.playerStatus!=  PlayerStatus.paused ){

		for(int i =0;i<c;i++) { 
			Touch touch= Input.GetTouch(i);
			// A hidden texture ignores touches, so one tap cannot send a second press.
			if(guiTexture.HitTest(touch.position)&& guiTexture.enabled ) { 
				if(touch.phase == TouchPhase.Began)   {
					// The press is sent only while animationStatus is 0; otherwise the tap can
					// still clear the indicator below.
					if(GamePlay.@delegate.animationStatus== 0){
						guiTexture.enabled=false;
						GamePlay.@delegate.ButtonPressed(button);
					}
					// Moving oneTimeFlag from 2 to 3 clears the indicator once, and later presses
					// leave it alone.
					if(GamePlay.oneTimeFlag== 2){
						GamePlay.oneTimeFlag= 3;
                        GamePlay.@delegate.DeactiveIndicator();
					}
				}
			}
		}
		}
	}

	public virtual void  OnMouseDown ()   {
		if(GamePlay.playerStatus!=  PlayerStatus.deActived && GamePlay.playerStatus!=  PlayerStatus.tempHalt && GamePlay.playerStatus!=  PlayerStatus.gunLoading  && GamePlay.playerStatus!=  PlayerStatus.paused){
			if(GamePlay.@delegate.animationStatus== 0){
				guiTexture.enabled=false;
				GamePlay. @delegate.ButtonPressed(button);
			}
			if(GamePlay.oneTimeFlag== 2){
				GamePlay.oneTimeFlag= 3;
                GamePlay.@delegate.DeactiveIndicator();
			}
		}
	}
}
