/*
 * Wraps one GUIText clone of a prefab so callers can change its text, offset, anchor, alignment,
 * colour, font and visibility through setter methods. The constructor applies bold, centred and
 * white defaults. The position and opacity fields keep copies of what was last pushed into the
 * GUIText. Opacity runs from 0 to 255 and maps onto material alpha, so 255 is alpha 1.
 */
using System;
using UnityEngine;

[Serializable]
public class AKLabel
{
	public Transform self;
	
	public int iTag;
	
	public Vector2 position;
	
	public int opacity;
	
	public bool active;

	public AKLabel (Transform prefab, Vector3 pos, string text, float size)
	{
		self = (Transform)UnityEngine.Object.Instantiate(prefab);
		// Assigning the Vector3 to the Vector2 field drops z, so only x and y reach the pixel
		// offset.
		position = pos;
		self.guiText.text = text;
		self.guiText.fontSize = (int)size;
		self.guiText.anchor = TextAnchor.MiddleCenter;
		self.guiText.alignment = TextAlignment.Center;
		self.guiText.fontStyle = FontStyle.Bold;
		self.guiText.material.color = Color.white;
		self.guiText.pixelOffset = position;
		iTag = 0;
		// Read after the colour is set to white, so alpha 1 gives opacity 255.
		opacity = (int)(self.guiText.material.color.a * 255);
	}
	
	public virtual void setString (string text)
	{
		self.gameObject.guiText.text = text;
	}
	
	public virtual void setPosition (Vector2 pos)
	{
		position = pos;
		self.gameObject.guiText.pixelOffset = position;
	}
	
	public virtual void setAnchor (TextAnchor anchor)
	{
		self.guiText.anchor = anchor;
	}
	
	public virtual void setAlignment (TextAlignment alignment)
	{
		self.guiText.alignment = alignment;
	}
	
	public virtual void setColor (Color color)
	{
		self.gameObject.guiText.material.color = color;
	}
	
	public virtual void setOpacity (int opc)
	{
		opacity = opc;
		// RGB is kept and only alpha changes; the float cast keeps the division fractional, so opc
		// 128 gives alpha of about 0.502 instead of 0.
		self.gameObject.guiText.material.color = new Color(self.gameObject.guiText.material.color.r, self.gameObject.guiText.material.color.g, self.gameObject.guiText.material.color.b, (float)opacity / 255);
	}
	
	public virtual void  setShadowColor (Color color)
	{
	}
	
	public virtual void setFont (Font font)
	{
		self.gameObject.guiText.font = font;
	}
	
	public virtual void setActive (bool bl)
	{
		active = bl;
		// The active field mirrors the GameObject state so callers can read it without touching
		// the object.
		self.gameObject.active = bl;
	}
}
