using UnityEngine;
using System;

[Serializable]
public class AdjustGUI : MonoBehaviour
{
	public GUITexture[] TextureArray;
	
	public GUITexture[] squareTextureArray;
	
	private float wmult;
	
	private float hmult;
	
	public void  Awake ()
	{
		//get the current screen resolution multiplies (to make the values)
		wmult = (Screen.width) / 480f;
		// Multipliers against a 480x320 layout; e.g. a 960x640 screen gives wmult 2 and hmult 2.
		hmult = (Screen.height) / 320f;
		
		//fetch all the normal GUI textures attached in the script component
		for (int i = 0; i < TextureArray.Length; i ++) 
		{
			//manipulate there sizes and positions with the multiplied value
			//get the size of the current width value, multiply and set it
			// Rect is a struct, so each edited copy has to be written back to pixelInset to take
			// effect.
			Rect widthInset = TextureArray[i].pixelInset;
			widthInset.width = TextureArray[i].pixelInset.width * wmult;
			TextureArray[i].pixelInset = widthInset;
			
			//do the like..for the height
			Rect heightInset = TextureArray[i].pixelInset;
			heightInset.height = TextureArray[i].pixelInset.height * hmult;
			TextureArray[i].pixelInset = heightInset;
			
			//for the position on the x-axis
			Rect xInset = TextureArray[i].pixelInset;
			xInset.x = TextureArray[i].pixelInset.x * wmult;
			TextureArray[i].pixelInset = xInset;
			
			//and finally for the y-axis
			Rect yInset = TextureArray[i].pixelInset;
			yInset.y = TextureArray[i].pixelInset.y * hmult;
			TextureArray[i].pixelInset = yInset;
		}
		
		//clena the script reference
		TextureArray = null;
 
		// fetch all the textures with square components attached
		for (int j = 0; j < squareTextureArray.Length; j ++) 
		{
			// get the width size and multiply it independently
			Rect widthInset = squareTextureArray[j].pixelInset;
			widthInset.width = squareTextureArray[j].pixelInset.width * wmult;
			squareTextureArray[j].pixelInset = widthInset;
			
			//get the height size but with width multiplier
			Rect heightInset = squareTextureArray[j].pixelInset;
			heightInset.height = squareTextureArray[j].pixelInset.height * wmult;
			squareTextureArray[j].pixelInset = heightInset;
			
			//attach the multiplied value with square components to axis
 			// get the x position first
			Rect xInset = squareTextureArray[j].pixelInset;
			xInset.x = squareTextureArray[j].pixelInset.x * wmult;
			squareTextureArray[j].pixelInset = xInset;
			
			// and the y position finally
			Rect yInset = squareTextureArray[j].pixelInset;
			yInset.y = squareTextureArray[j].pixelInset.y * hmult;
			squareTextureArray[j].pixelInset = yInset;
		}
		
		// Awake runs once per instance, so clearing the list means these textures are scaled a
		// single time.
		squareTextureArray = null;
		
	}

	public void Main ()
	{
	}
}
