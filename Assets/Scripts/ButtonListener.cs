/*
 * Turns a UI element into a button by testing touch and mouse positions against a screen rectangle
 * each frame, then swapping RawImage textures, tinting the Image and calling virtual hooks that
 * subclasses override. Start records the element's size and scale once. Update builds the hit
 * rectangle around the current position and sets isRecting when the pointer is inside. It turns
 * changes in that flag into select, exit and hold events. The static isSomeoneSelected flag is
 * shared by all instances, and Start on any instance resets it. While selected, iTween shrinks the
 * element to 80% of its scale and springs it back on release.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class ButtonListener : MonoBehaviour
{
    /// <summary>
    /// When true, iTween shrinks the element to 0.8 of its starting scale while selected and
    /// springs it back on release or exit.
    /// </summary>
    public bool scaleOnHold = true;
    public Texture heldTexture;
    /// <summary>
    /// Applied to the Image while held only if its alpha is nonzero, so a fully transparent color
    /// turns tinting off.
    /// </summary>
    public Color heldColor;
    protected Color normalColor;
    protected UnityEngine.UI.Image imageComponent;
    protected UnityEngine.UI.RawImage rawImageComponent;
    protected bool isEnabled;
    protected Texture buttonEnter;
    protected Texture buttonDown;
    protected Texture buttonHold;
    protected Texture buttonClicked;
    protected Texture buttonUp;
    protected Texture buttonExit;
    float ConstantPercentage = 5.5f;
    private float ActualHeight;
    private float ActualWidth;
    private float ActualX;
    private float ActualY;
    private Vector3 PositionBackUp;
    private Vector3 ActualScale;
    protected RectTransform rectTransform;
    private int heldStatus;
    [NonSerialized]
    public static int globalHeldStatus;
    private int isRecting;
    /// <summary>
    /// isSelected tracks whether the button is currently held inside; wasSelected stays 1 after the
    /// pointer slides out, so OnButtonUp still fires on a release outside.
    /// </summary>
    private int isSelected;
    private int wasSelected;
    /// <summary>
    /// Set to 1 between a Fire1 press and its release; gates the drag-enter logic in Update.
    /// </summary>
    private int mouseStatus;
    [NonSerialized]
    public static int isSomeoneSelected;
    /// <summary>
    /// When true, Start keeps the RawImage's initial texture as the up, clicked and exit texture.
    /// </summary>
    public bool backToNormalTexture;

    /// <summary>
    /// Components are cached before OnAwake so subclass code can use them.
    /// </summary>
    public virtual void Awake()
    {
        rawImageComponent = (RawImage)transform.GetComponent(typeof(RawImage));
        imageComponent = (Image)transform.GetComponent(typeof(Image));
        OnAwake();
    }
    public virtual void Start()
    {
        isEnabled = true;
        if (imageComponent != null)
            normalColor = imageComponent.color;
        if (rawImageComponent != null && rawImageComponent.texture != null && backToNormalTexture)
        {
            buttonUp = rawImageComponent.texture;
            buttonClicked = buttonUp;
            buttonExit = buttonUp;
        } 
        // One held texture serves as the enter, down and hold texture.
        if (heldTexture != null)
        {
            buttonEnter = heldTexture;
            buttonDown = heldTexture;
            buttonHold = heldTexture;
        }
        heldStatus = 0;
        globalHeldStatus = 0;
        isSelected = 0;
        isSomeoneSelected = 0;
        mouseStatus = 0;
        rectTransform = transform as RectTransform;
        ActualScale = rectTransform.localScale;
        // Size in world units is sizeDelta times lossyScale, e.g. 200 by 0.5 gives 100. It is
        // captured once, so later scale tweens do not shrink the hit area.
        ActualWidth = rectTransform.sizeDelta.x * rectTransform.lossyScale.x;
        ActualHeight = rectTransform.sizeDelta.y * rectTransform.lossyScale.y;
        ActualX = rectTransform.position.x;
        ActualY = rectTransform.position.y;
        OnStart();
    }
    public virtual void Update()
    {
        // Runs before the isEnabled check, so subclass updates happen even when input is off.
        OnUpdate();
        if (!isEnabled)
            return;
        // Rectangle centered on the current position: at (300,200) with size 100x60 it spans x
        // 250–350, y 170–230. Pointer positions are screen pixels, so this assumes position is in
        // the same space.
        Rect PicturePlace = new Rect(rectTransform.position.x - ActualWidth / 2, rectTransform.position.y - ActualHeight / 2, ActualWidth, ActualHeight);
        var MousePos = new Vector2(0, 0);
        isRecting = 0;
        // Each touch is examined in turn; MousePos ends up holding the last touch's position,
        // which the Fire1 checks below reuse.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player)
        {
            var touchCount = Input.touchCount;
            if (touchCount > 0)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var touch = Input.GetTouch(i);
                    MousePos = touch.position;
                    // A touch starting inside sets the shared flag, which allows stationary and
                    // moving touches to count as inside.
                    if (touch.phase == TouchPhase.Began && PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)))
                    {
                        isRecting = 1;
                        isSomeoneSelected = 1;
                        OnButtonDown();
                        if (buttonDown != null)
                            rawImageComponent.texture = buttonDown;
                    }
                    if (touch.phase == TouchPhase.Stationary)
                    {
                        if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isSomeoneSelected == 1)
                            isRecting = 1;
                    }
                    if (touch.phase == TouchPhase.Moved)
                    {
                        if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isSomeoneSelected == 1)
                        {
                            isRecting = 1;
                            // OnButtonEnter fires only when not yet selected, but the enter
                            // texture is reapplied on every moved frame.
                            if (isSelected == 0)
                                OnButtonEnter();
                            if (buttonEnter != null)
                                rawImageComponent.texture = buttonEnter;
                        }
                    }
                    // Lifting fires OnButtonUp after any selection, wherever the finger is; a
                    // click needs the lift to happen inside while still selected.
                    if (touch.phase == TouchPhase.Ended)
                    {
                        if (wasSelected == 1)
                        {
                            OnButtonUp();
                            wasSelected = 0;
                            if (buttonUp != null)
                                rawImageComponent.texture = buttonUp;
                        }
                        if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isSelected == 1)
                        {
                            isSelected = 0;
                            if (scaleOnHold)
                            {
                                iTween.Stop(gameObject);
                                iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                            OnButtonClicked();
                            if (imageComponent != null)
                                imageComponent.color = normalColor;
                            if (buttonClicked != null)
                                rawImageComponent.texture = buttonClicked;
                        }
                    }
                    // A cancelled touch is treated exactly like an ended one, so a cancel inside
                    // the button counts as a click.
                    if (touch.phase == TouchPhase.Canceled)
                    {
                        if (wasSelected == 1)
                        {
                            OnButtonUp();
                            wasSelected = 0;
                            if (buttonUp != null)
                                rawImageComponent.texture = buttonUp;
                        }
                        if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isSelected == 1)
                        {
                            isSelected = 0;
                            if (scaleOnHold)
                            {
                                iTween.Stop(gameObject);
                                iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                            }
                            OnButtonClicked();
                            if (imageComponent != null)
                                imageComponent.color = normalColor;
                            if (buttonClicked != null)
                                rawImageComponent.texture = buttonClicked;
                        }
                    }
                }
            }
            else
                isSomeoneSelected = 0;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            // In the editor, isRecting mirrors isSelected, so a held button stays held until the
            // drag check below clears it.
            MousePos = Input.mousePosition;
            if (isSelected == 1)
                isRecting = 1;
        }
        if (Input.GetButtonDown("Fire1"))
        {
            mouseStatus = 1;
            if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)))
            {
                isRecting = 1;
                isSomeoneSelected = 1;
                OnButtonDown();
                if (buttonDown != null)
                    rawImageComponent.texture = buttonDown;
            }
        }
        // On release, the scale is always sprung back. OnButtonUp runs before OnButtonClicked when
        // both apply.
        if (Input.GetButtonUp("Fire1"))
        {
            mouseStatus = 0;
            if (scaleOnHold)
            {
                iTween.Stop(gameObject);
                iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
            }
            if (wasSelected == 1)
            {
                OnButtonUp();
                wasSelected = 0;
                if (buttonUp != null)
                    rawImageComponent.texture = buttonUp;
            }
            if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isSelected == 1)
            {
                isSelected = 0;
                isRecting = 0;
                if (scaleOnHold)
                {
                    iTween.Stop(gameObject);
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                }
                OnButtonClicked();
                if (imageComponent != null)
                    imageComponent.color = normalColor;
                if (buttonClicked != null)
                    rawImageComponent.texture = buttonClicked;
            }
            // Clearing the shared flag on release stops all buttons from reacting to drags until
            // the next press.
            isSomeoneSelected = 0;
        }
        // While Fire1 is held after a press on some button, entering this rectangle fires
        // OnButtonEnter. Leaving it clears isRecting, which triggers the exit branch below.
        if (mouseStatus == 1 && isSomeoneSelected == 1)
        {
            if (PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isRecting == 0)
            {
                isRecting = 1;
                OnButtonEnter();
                if (buttonEnter != null)
                    rawImageComponent.texture = buttonEnter;
            }
            if (!PicturePlace.Contains(new Vector2(MousePos.x, MousePos.y)) && isRecting == 1)
                isRecting = 0;
        }

        // On the first frame inside, the button becomes selected and shrinks, e.g. from scale
        // (1,1,1) to (0.8,0.8,0.8) over 0.7 seconds.
        if (isRecting == 1)
        {
            if (isSelected == 0)
            {
                isSelected = 1;
                wasSelected = 1;
                PositionBackUp = rectTransform.position;
                if (scaleOnHold)
                {
                    iTween.Stop(gameObject);
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale * 0.8f, "time", 0.7f, "easetype", iTween.EaseType.easeOutElastic));
                }
            }
        }
        else
        {
            // Runs once when the pointer leaves a selected button: restores scale, fires
            // OnButtonExit and swaps to the exit texture.
            if (isSelected == 1)
            {
                isSelected = 0;
                if (scaleOnHold)
                {
                    iTween.Stop(gameObject);
                    iTween.ScaleTo(gameObject, iTween.Hash("scale", ActualScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
                }
                OnButtonExit();
                // The color is restored only when heldColor's alpha is nonzero, since only then
                // was a tint applied.
                if (imageComponent != null && heldColor.a != 0)
                    imageComponent.color = normalColor;
                if (buttonExit != null)
                    rawImageComponent.texture = buttonExit;
            }
        }
        // Runs every frame while selected. The hold texture replaces any enter or down texture set
        // earlier in the same frame.
        if (isSelected == 1)
        {
            OnButtonHold();
            if (buttonHold != null)
                rawImageComponent.texture = buttonHold;
            if (imageComponent != null)
            {
                if (heldColor.a != 0)
                    imageComponent.color = heldColor;
            }
        }
    }
    /// <summary>
    /// Empty default hooks; subclasses override them and are called from Awake, Start and Update at
    /// the points noted above.
    /// </summary>
    public virtual void OnAwake()
    {
    }
    public virtual void OnStart()
    {
    }
    public virtual void OnUpdate()
    {
    }
    public virtual void OnButtonEnter()
    {
    }
    public virtual void OnButtonDown()
    {
    }
    public virtual void OnButtonHold()
    {
    }
    /// <summary>
    /// Called only when a press ends inside the rectangle while the button is still selected.
    /// </summary>
    public virtual void OnButtonClicked()
    {
    }
    /// <summary>
    /// Called on any release after the button was selected, even outside it.
    /// </summary>
    public virtual void OnButtonUp()
    {
    }
    /// <summary>
    /// Called when a selected button loses the pointer without a release inside it.
    /// </summary>
    public virtual void OnButtonExit()
    {
    }
}
