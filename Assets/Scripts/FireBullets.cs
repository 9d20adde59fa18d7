/*
 * Drives the fire button and touch aiming. On phones, Update sets the static isFired while a
 * finger presses the button's GUITexture. Drags elsewhere on the screen become angles written to
 * the ShooterGameCamera, clamped to its limits. On other platforms only the mouse callbacks set
 * isFired. The button's texture swaps between normal and glow to match the firing state.
 */
using System;
using UnityEngine;

[Serializable]
public partial class FireBullets : MonoBehaviour {
	public Texture2D texture_rightNormal;
	public Texture2D texture_rightGlow;
	public ShooterGameCamera cameraRotation;
	
	float horizontalVar;
	float verticalVar;
	float rotateSpeed;
	float horizontalAngle;
	float verticalAngle;
	/// <summary>
	/// Set to 1 when a finger away from the button lifts or is cancelled; only Awake sets it back
	/// to 0.
	/// </summary>
	[NonSerialized]
	public static int isTouchedCancled;
	[NonSerialized]
	public static int isFired;
	
	int countTouches;
	int previousTotalTouches;
	
	[HideInInspector]
	public int buttonEnabled;
	Rect rect;
	int isTouched;
	int TouchesEnabled;
	[NonSerialized]
	public static FireBullets  @delegate;
	
	static  FireBullets(){
	}
	
	public virtual void  Awake (){
		@delegate = this;
		isTouchedCancled=0;
		
		isFired = 0;
		isTouched=0;
		buttonEnabled = 1;
	}
	
	public virtual void  Start ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player) TouchesEnabled = 1;
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) TouchesEnabled = 0;
		// Level 5 starts with the button hidden; EnableFireButton shows it again.
		if(EnemyManager.@delegate.level == 5) {buttonEnabled = 0;((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = false ;}
		// At 480 by 320 this covers x from 325 to 505 and y from -15 to 165. A touch anywhere
		// inside it keeps firing allowed for that frame.
		rect = new Rect(325*Screen.width/480,-15*Screen.height/320,180*Screen.width/480,180*Screen.height/320);
		
	}
	
	
	public virtual void  Update (){	
		
		 if(TouchesEnabled == 1)
		{
			int totalTouches = Input.touchCount;
			if(GamePlay.playerStatus == PlayerStatus.actived || GamePlay.playerStatus == PlayerStatus.gunLoading)
			{
					
				if(totalTouches >0 &&  ((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled)
				{
					// Cleared each frame and set again only if some touch lies inside rect.
					isTouched = 0;
					
					for(int currentTouch = 0;currentTouch < totalTouches ; currentTouch++)
					{
						Touch touch = Input.GetTouch(currentTouch);
						
						if(guiTexture.HitTest(touch.position))
						{
							if(touch.phase == TouchPhase.Began) 
							{
								countTouches = 0;
								isFired=1;
								guiTexture.texture = texture_rightGlow;
							}
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{	
								isFired=0;
								guiTexture.texture = texture_rightNormal;
							}	
							if(touch.phase == TouchPhase.Stationary)
							{       isFired=1;
									guiTexture.texture = texture_rightGlow;
							}
						}else{
							
							if(touch.phase == TouchPhase.Began){}
							if(touch.phase == TouchPhase.Moved){
								if(GamePlay.playerStatus == PlayerStatus.actived || GamePlay.playerStatus == PlayerStatus.gunLoading){
							    float devX = touch.deltaPosition.x;
					
							    float devY = touch.deltaPosition.y;
							
							    if(devX > 0){
								// Dividing by 2.5 and scaling by deltaTime * 60 gives a factor of
								// 1 at 60 frames per second, so a 5-pixel drag adds 2 to the
								// angle.
								horizontalVar+= devX/2.5f * Time.deltaTime*60;
								if(horizontalVar >= cameraRotation.maxHorizotalAngle)horizontalVar = cameraRotation.maxHorizotalAngle;
								cameraRotation.angleH =horizontalVar;					
							    }
							    if(devX < 0 ){						
								horizontalVar+=devX/2.5f * Time.deltaTime*60;
								if( horizontalVar <= cameraRotation.minHorizotalAngle )horizontalVar = cameraRotation.minHorizotalAngle;
								cameraRotation.angleH =horizontalVar;	
							    }
							    if(devY > 0 ){						
								verticalVar += devY/2.5f * Time.deltaTime*60;
								if(verticalVar >= cameraRotation.maxVerticalAngle)verticalVar = cameraRotation.maxVerticalAngle;
								cameraRotation.angleV = verticalVar;
							    }
							    if(devY < 0){						
								verticalVar += devY/2.5f * Time.deltaTime*60;
								if( verticalVar <= cameraRotation.minVerticalAngle )verticalVar = cameraRotation.minVerticalAngle;
								cameraRotation.angleV = verticalVar;			
							    }
							}
							}
							if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
								isTouchedCancled = 1;							
						}
						
						if(rect.Contains(touch.position))
							isTouched=1;
						
					}	
				}
			}
			// Firing always stops with no finger down, while the gun is loading or after a win, even
			// if the button is still held.
			if(isTouched == 0 || totalTouches == 0 || GamePlay.playerStatus == PlayerStatus.gunLoading || GamePlay.playerStatus == PlayerStatus.win)
			{
				isFired=0;
				guiTexture.texture = texture_rightNormal;
			}
		}
			
		// This check also covers mouse input, so a win stops firing on every platform.
		if(GamePlay.playerStatus == PlayerStatus.win)
		{
				isFired=0;
				guiTexture.texture = texture_rightNormal;
		}  
		
		if(buttonEnabled == 1)
		{
			((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = true;
			buttonEnabled = 2;
		}else if(buttonEnabled == 0)
		{
			((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = false ;
			buttonEnabled = 3;
		}
	}
	
	/// <summary>
	/// Both stored angles must be zeroed with the camera's angles; otherwise the next drag would
	/// add to the old value and jump back.
	/// </summary>
	public virtual void  ResetAngle (){ 		
		guiTexture.texture = texture_rightNormal;		
		cameraRotation.angleV = 0;
		verticalVar=0;
		
		cameraRotation.angleH =0;
		horizontalVar=0;
		
	}
	
	public virtual void  OnMouseDown (){
		if(TouchesEnabled!=1)
		{	isFired=1;
			guiTexture.texture = texture_rightGlow;
		}
	}
	
	public virtual void  OnMouseUp (){
		if(TouchesEnabled!=1)
		{	
			isFired=0;
			guiTexture.texture = texture_rightNormal;
		}
	}
	
	public virtual void  OnMouseDrag (){
		if(TouchesEnabled!=1)
		{
			isFired=1;
			guiTexture.texture = texture_rightGlow;
		}
	}
	
	/// <summary>
	/// The texture reverts even on touch platforms, though isFired is changed only for the mouse.
	/// </summary>
	public virtual void  OnMouseExit (){
		
		if (TouchesEnabled != 1) isFired = 0;
		guiTexture.texture = texture_rightNormal;
	}
	
	/// <summary>
	/// Shows the button at once and sets 1, so the next Update shows it again and moves to 2.
	/// </summary>
	public virtual void  EnableFireButton (){
		((GUITexture)transform.GetComponent(typeof(GUITexture))).enabled = true;
		buttonEnabled = 1;
	}
	public virtual void Main(){}		
}
