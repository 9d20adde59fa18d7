/*
 * Turns a UI RawImage into a pressable button. Every frame, Update polls touches, or Fire1 and the
 * mouse on other platforms, and hit-tests them against a rectangle measured once in Start. The
 * input pass sets isRecting when a pointer is on the button. The shared tail of Update turns
 * changes in that flag into selection, a shrink-and-restore iTween scale, calls to the virtual
 * hooks and texture swaps. The static isSomeoneSelected is shared by every instance, so a press
 * begun on one button lets a drag onto another select it. Subclasses react by overriding the empty
 * On* methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonListenerCS : MonoBehaviour {
	/// <summary>
	/// Shown while entering, pressed and held; the image's starting texture is put back on up,
	/// click and exit.
	/// </summary>
	public Texture heldTexture;
	private Texture buttonEnter;
	private Texture buttonDown;
	private Texture buttonHold;
	private Texture buttonClicked;
	private Texture buttonUp;
	private Texture buttonExit;
	/// <summary>
	/// Set true in Start; while false, Update runs only OnUpdate and skips all input handling.
	/// </summary>
	protected bool isEnabled;
	
	public bool scaleOnHold = true;
	private float ConstantPercentage = 5.5f;
	private float ActualHeight;
	private float ActualWidth;
	private float ActualX; 
	private float ActualY;

	/// <summary>
	/// World position recorded when the button became selected; compared each frame with the
	/// current position to drop a press if the button has moved.
	/// </summary>
	private Vector3 PositionBackUp;
	/// <summary>
	/// Resting scale from Start; tweens shrink to 0.8 of it and spring back to it.
	/// </summary>
	private Vector3 ActualScale;
	
	private RectTransform rectTransform;
	private RawImage imageComponent;
	
	private int heldStatus = 0;
	static private int globalHeldStatus = 0;
	/// <summary>
	/// Per-frame flag, reset near the top of Update: 1 when a pointer is on the button this frame,
	/// or the mouse is still held on a selected button.
	/// </summary>
	private int isRecting = 0;
	/// <summary>
	/// 1 while the button is selected; set only by the tail of Update, cleared on a click or when
	/// the pointer leaves.
	/// </summary>
	private int isSelected = 0;
	/// <summary>
	/// Set together with isSelected but cleared only when the touch or mouse press ends, so
	/// OnButtonUp fires once per press even after the button was exited.
	/// </summary>
	private int wasSelected = 0;
	/// <summary>
	/// 1 from a Fire1 press until its release; enables the drag-into-button check in the mouse
	/// path.
	/// </summary>
	private int mouseStatus = 0;
	/// <summary>
	/// Static, so shared by all buttons: 1 once any button got a press, 0 again when no touches
	/// remain or the mouse is released. Every instance's Start also resets it.
	/// </summary>
	static int isSomeoneSelected = 0;
	
	void Awake(){
		OnAwake();
	}
	
	void Start(){
		isEnabled = true;
		// Textures for up, click and exit come from the image's starting texture; if there is none
		// they stay null and those swaps are skipped.
		imageComponent = (RawImage)transform.GetComponent (typeof(RawImage));
		if(imageComponent != null && imageComponent.texture != null){
			buttonUp = imageComponent.texture;
			buttonClicked = buttonUp;
			buttonExit = buttonUp;
		}
		if(heldTexture != null){
			buttonEnter = heldTexture;
			buttonDown = heldTexture;
			buttonHold = heldTexture;
		}
		
		// Clears the selection state, including the shared static value, each time any button
		// starts.
		heldStatus = 0;
		globalHeldStatus = 0;
		isSelected = 0;
		isSomeoneSelected = 0;
		mouseStatus = 0;
		
		
		rectTransform = (RectTransform)transform;
		ActualScale = rectTransform.localScale;
		// Size is multiplied by the starting localScale and taken only here, so the 0.8 shrink
		// tween never shrinks the hit area. Example: sizeDelta 200x100 at scale 1 gives a 200 by
		// 100 hit box.
		ActualWidth = rectTransform.sizeDelta.x*ActualScale.x;
		ActualHeight = rectTransform.sizeDelta.y*ActualScale.y;
		ActualX = rectTransform.position.x;
		ActualY = rectTransform.position.y;
		
		// Runs last, so overrides see the captured size, scale and textures.
		OnStart();
	}
	
	void Update(){
		// Called before the enable check, so subclasses get it every frame even when input
		// handling is off.
		OnUpdate ();
		if(!isEnabled){
			return;
		}
		Rect buttonRect;
		Vector2 fingerPos = new Vector2 (0.0f,0.0f);
		isRecting = 0;
		//iPhones
		switch (Application.platform) {		
		case RuntimePlatform.IPhonePlayer:
			// The hit box treats the world position as its centre and is tested against
			// screen-space touch positions. Example: position (400,300) with a 200 by 100 box
			// covers x 300 to 500 and y 250 to 350.
			buttonRect = new Rect(rectTransform.position.x - ActualWidth/2, rectTransform.position.y - ActualHeight/2, ActualWidth, ActualHeight);
			var iPhonetouchNumbers = Input.touchCount;
			if(iPhonetouchNumbers > 0){
				// Every touch is checked, so any one finger on the button keeps isRecting at 1 for
				// the frame.
				for (int i = 0; i < Input.touchCount; i++) {	
					Touch touch = Input.GetTouch(i);
					fingerPos = touch.position;
					if(touch.phase == TouchPhase.Began && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y))){
						isRecting = 1;
						isSomeoneSelected = 1;
						OnButtonDown ();
						//held
						if(buttonDown != null){
							imageComponent.texture = buttonDown;
						}
					}
					// A resting finger keeps the button only while isSomeoneSelected is 1, that is
					// after some press began on a button.
					if(touch.phase == TouchPhase.Stationary && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
					}
					// A moving finger inside counts under the same condition and fires
					// OnButtonEnter on every frame it moves.
					if(touch.phase == TouchPhase.Moved && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
						OnButtonEnter ();
						//enter
						if(buttonEnter != null){
							imageComponent.texture = buttonEnter;
						}
					}
					// OnButtonUp goes out if this button was selected during the press. A click
					// happens only if the finger lifts inside while still selected. Lifting
					// outside leaves isSelected at 1 with isRecting 0, so the tail sends
					// OnButtonExit instead.
					if(touch.phase == TouchPhase.Ended){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
					// A cancelled touch is handled exactly like an ended one, including the click.
					if(touch.phase == TouchPhase.Canceled){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
				}
			}else{
				// With no fingers down the shared flag is cleared for every button.
				isSomeoneSelected = 0;
			}
			break;
			
			
		//Windows Phone
		case RuntimePlatform.WP8Player:
			// Same touch handling as the iPhone case.
			buttonRect = new Rect(rectTransform.position.x - ActualWidth/2, rectTransform.position.y - ActualHeight/2, ActualWidth, ActualHeight);
			// Reuses the local declared in the iPhone section, since switch sections share one
			// scope.
			iPhonetouchNumbers = Input.touchCount;
			if(iPhonetouchNumbers > 0){
				for (int i = 0; i < Input.touchCount; i++) {	
					Touch touch = Input.GetTouch(i);
					fingerPos = touch.position;
					if(touch.phase == TouchPhase.Began && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y))){
						isRecting = 1;
						isSomeoneSelected = 1;
						OnButtonDown ();
						//held
						if(buttonDown != null){
							imageComponent.texture = buttonDown;
						}
					}
					if(touch.phase == TouchPhase.Stationary && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
					}
					if(touch.phase == TouchPhase.Moved && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
						OnButtonEnter ();
						//enter
						if(buttonEnter != null){
							imageComponent.texture = buttonEnter;
						}
					}
					if(touch.phase == TouchPhase.Ended){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
					if(touch.phase == TouchPhase.Canceled){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
				}
			}else{
				isSomeoneSelected = 0;
			}
			break;
			
		// Android
		case RuntimePlatform.Android:
			// Same touch handling as the iPhone case.
			buttonRect = new Rect(rectTransform.position.x - ActualWidth/2, rectTransform.position.y - ActualHeight/2, ActualWidth, ActualHeight);
			iPhonetouchNumbers = Input.touchCount;
			if(iPhonetouchNumbers > 0){
				for (int i = 0; i < Input.touchCount; i++) {	
					Touch touch = Input.GetTouch(i);
					fingerPos = touch.position;
					if(touch.phase == TouchPhase.Began && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y))){
						isRecting = 1;
						isSomeoneSelected = 1;
						OnButtonDown ();
						//held
						if(buttonDown != null){
							imageComponent.texture = buttonDown;
						}
					}
					if(touch.phase == TouchPhase.Stationary && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
					}
					if(touch.phase == TouchPhase.Moved && buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSomeoneSelected == 1){
						isRecting = 1;
						OnButtonEnter ();
						//enter
						if(buttonEnter != null){
							imageComponent.texture = buttonEnter;
						}
					}
					if(touch.phase == TouchPhase.Ended){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
					if(touch.phase == TouchPhase.Canceled){
						if(wasSelected == 1){
							OnButtonUp();
							wasSelected = 0;
							if(buttonUp != null){
								imageComponent.texture = buttonUp;
							}
						}
						if(buttonRect.Contains(new Vector2(fingerPos.x,fingerPos.y)) && isSelected == 1){
							isSelected = 0;
							if(scaleOnHold){
								iTween.Stop(gameObject);
								iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
							}
							OnButtonClicked();
							if(buttonClicked != null){
								imageComponent.texture = buttonClicked;
							}
						}
					}
				}
			}else{
				isSomeoneSelected = 0;
			}
			break;
			
		// Other
		default:
			// Mouse path: the pointer is polled every frame and Fire1 marks the press and the
			// release.
			buttonRect = new Rect (rectTransform.position.x - ActualWidth / 2, rectTransform.position.y - ActualHeight / 2, ActualWidth, ActualHeight);
			fingerPos = Input.mousePosition;
			// A selected button stays pressed while Fire1 is held, until the drag check below sees
			// the pointer leave.
			if (isSelected == 1) {
				isRecting = 1;
			}
			if (Input.GetButtonDown ("Fire1")) {
				mouseStatus = 1;
				if (buttonRect.Contains (new Vector2 (fingerPos.x, fingerPos.y))) {
					isRecting = 1;
					isSomeoneSelected = 1;
					OnButtonDown ();
					//held
					if (buttonDown != null) {
						imageComponent.texture = buttonDown;
					}
				}
			}
			// On release, OnButtonUp is sent if this button was selected during the press. A click
			// happens only if released inside while selected. The shared flag is then cleared for
			// all buttons.
			if (Input.GetButtonUp ("Fire1")) {
				mouseStatus = 0;
				if (wasSelected == 1) {
					OnButtonUp ();
					wasSelected = 0;
					if (buttonUp != null) {
						imageComponent.texture = buttonUp;
					}
				}
				if (buttonRect.Contains (new Vector2 (fingerPos.x, fingerPos.y)) && isSelected == 1) {
					isSelected = 0;
					isRecting = 0;
					if (scaleOnHold) {
						iTween.Stop (gameObject);
						iTween.ScaleTo (gameObject, iTween.Hash ("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
					}
					OnButtonClicked ();
					if (buttonClicked != null) {
						imageComponent.texture = buttonClicked;
					}
				}
				isSomeoneSelected = 0;
			}
			// While held, dragging in fires OnButtonEnter once per entry, because isRecting is
			// already 1 while the button stays selected. Dragging out drops isRecting so the tail
			// sends OnButtonExit. Since the flag is static, a press started on another button also
			// counts.
			if (mouseStatus == 1 && isSomeoneSelected == 1) {
				if (buttonRect.Contains (new Vector2 (fingerPos.x, fingerPos.y)) && isRecting == 0) {
					isRecting = 1;
					OnButtonEnter ();
					//entered
					if (buttonEnter != null) {
						imageComponent.texture = buttonEnter;
					}
				}
				if (!buttonRect.Contains (new Vector2 (fingerPos.x, fingerPos.y)) && isRecting == 1) {
					isRecting = 0;
				}
			}
			break;
		}
		//stop it from clicking when it's pressed and the button moved
		if(wasSelected == 1 && Vector3.Distance(PositionBackUp,rectTransform.position) > 2){
			isRecting = 0;
		}
		// Selection starts once per entry: remember the position and shrink to 0.8 scale over 0.7
		// seconds, stopping any running tween first so the two do not compete.
		if(isRecting == 1){
			if(isSelected == 0){
				isSelected = 1;
				wasSelected = 1;
				PositionBackUp = rectTransform.position;
				if(scaleOnHold){
					iTween.Stop(gameObject);
					iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale*0.8f,"time",0.7f,"easetype",iTween.EaseType.easeOutElastic));
				}
			}
		}else{
			// Losing the pointer while selected restores the scale over 0.5 seconds and sends
			// OnButtonExit.
			if(isSelected == 1){
				isSelected = 0;
				if(scaleOnHold){
					iTween.Stop(gameObject);
					iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
				}
				OnButtonExit();
				if(buttonExit != null){
					imageComponent.texture = buttonExit;
				}
			}
		}
		// Runs every selected frame after the other swaps, so the hold texture replaces the down
		// or enter texture set earlier in the same frame.
		if(isSelected == 1){
			OnButtonHold();
			if(buttonHold != null){
				imageComponent.texture = buttonHold;
			}
		}
	}
	
	/// <summary>
	/// Empty hooks for subclasses: OnAwake from Awake, OnStart at the end of Start, OnUpdate each
	/// frame; the rest are raised by the input handling in Update.
	/// </summary>
	public virtual void OnAwake(){
		
	}
	public virtual void OnStart(){
		
	}
	public virtual void OnUpdate(){
		
	}
	public virtual void OnButtonEnter(){

	}
	public virtual void OnButtonDown(){
	}
	public virtual void OnButtonHold(){
	}
	public virtual void OnButtonClicked(){
	}
	
	public virtual void OnButtonUp(){
	}
	public virtual void OnButtonExit(){
	}
}
