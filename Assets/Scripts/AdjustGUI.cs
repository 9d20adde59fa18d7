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
			float width_ = TextureArray[i].pixelInset.width * wmult;
			// Rect is a struct, so each edited copy has to be written back to pixelInset to take
			// effect.
			Rect widthInset = TextureArray[i].pixelInset;
			widthInset.width = width_;
			TextureArray[i].pixelInset = widthInset;
			
			//do the like..for the height
			float height_ = TextureArray[i].pixelInset.height * hmult;
			Rect heightInset = TextureArray[i].pixelInset;
			heightInset.height = height_;
			TextureArray[i].pixelInset = heightInset;
			
			//for the position on the x-axis
			float x_ = TextureArray[i].pixelInset.x * wmult;
			Rect xInset = TextureArray[i].pixelInset;
			xInset.x = x_;
			TextureArray[i].pixelInset = xInset;
			
			//and finally for the y-axis
			float y_ = TextureArray[i].pixelInset.y * hmult;
			Rect yInset = TextureArray[i].pixelInset;
			yInset.y = y_;
			TextureArray[i].pixelInset = yInset;
		}
		
		//clena the script reference
		TextureArray = null;
 
		// fetch all the textures with square components attached
		for (int j = 0; j < squareTextureArray.Length; j ++) 
		{
			// get the width size and multiply it independently
			float width_b_ = squareTextureArray[j].pixelInset.width * wmult;
			Rect widthInset = squareTextureArray[j].pixelInset;
			widthInset.width = width_b_;
			squareTextureArray[j].pixelInset = widthInset;
			
			//get the height size but with width multiplier
			float height_b_ = squareTextureArray[j].pixelInset.height * wmult;
			Rect heightInset = squareTextureArray[j].pixelInset;
			heightInset.height = height_b_;
			squareTextureArray[j].pixelInset = heightInset;
			
			//attach the multiplied value with square components to axis
 			// get the x position first
			float x_b_ = squareTextureArray[j].pixelInset.x * wmult;
			Rect xInset = squareTextureArray[j].pixelInset;
			xInset.x = x_b_;
			squareTextureArray[j].pixelInset = xInset;
			
			// and the y position finally
			float y_b_ = squareTextureArray[j].pixelInset.y * hmult;
			Rect yInset = squareTextureArray[j].pixelInset;
			yInset.y = y_b_;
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
