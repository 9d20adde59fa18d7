using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class AdjustGUI1 : MonoBehaviour
{
	public RawImage[] rawImgArray;
	
	private float wmult;
	
	private float hmult;
	
	/// <summary>
	/// Runs once before Start, so the multipliers reflect the resolution at load time.
	/// </summary>
	public void  Awake ()
	{
		//get the current screen resolution multiplies (to make the values)
		wmult = (Screen.width)/480.0f;
		// Same 480x320 reference as AdjustGUI; e.g. 1440x960 gives 3 for both axes.
		hmult = (Screen.height)/320.0f;
		
		//fetch all the normal GUI textures attached in the script component
		for(int i = 0;i<rawImgArray.Length;i++) {
				//manipulate there sizes and positions with the multiplied value
				//get the size of the current width value, multiply and set it
				Rect widthRect = rawImgArray[i].rectTransform.rect;
				widthRect.width = rawImgArray[i].rectTransform.rect.width*wmult;
				//do the like..for the height
				Rect heightRect = rawImgArray[i].rectTransform.rect;
				heightRect.height = rawImgArray[i].rectTransform.rect.height*hmult;
				//for the position on the x-axis
				Rect xRect = rawImgArray[i].rectTransform.rect;
				xRect.x = rawImgArray[i].rectTransform.rect.x*wmult;
				//and finally for the y-axis
				Rect yRect = rawImgArray[i].rectTransform.rect;
				yRect.y = rawImgArray[i].rectTransform.rect.y*hmult;
				//rect is read only: the scaled size is set, and x and y follow it from the pivot
				rawImgArray[i].rectTransform.sizeDelta = new Vector2(widthRect.width, heightRect.height);
		}
		
		//clena the script reference
		rawImgArray= null;

	}

	public void Main ()
	{
	}
}
