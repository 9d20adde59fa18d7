/*
 * Gives a GUITexture button a press effect. Start stores the original inset and a shrink amount of
 * 5.5 percent of its height and width. OnMouseDown shrinks the inset and keeps it centred on the
 * stored rectangle. OnMouseExit and OnMouseUpAsButton put back the stored texture, size and
 * position. Start must run before any mouse callback, because every restore reads the values it
 * stores.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour
{
	private Texture2D normalTexture;
	private float ConstantPercentage = 5.5f;

	private float height;
	private float width;

	private float ActualHeight;
	private float ActualWidth;

	private float ActualX;
	private float ActualY;

	void Awake()
	{
	}

	void Start()
	{
		normalTexture = (Texture2D)guiTexture.texture;

		ActualHeight = guiTexture.pixelInset.height;
		ActualWidth = guiTexture.pixelInset.width;

		height = (guiTexture.pixelInset.height * ConstantPercentage) / 100;
		width = (guiTexture.pixelInset.width * ConstantPercentage) / 100;

		ActualX = guiTexture.pixelInset.x;
		ActualY = guiTexture.pixelInset.y;
	}

	void OnMouseExit()
	{
		guiTexture.texture = normalTexture;

		Rect inset = guiTexture.pixelInset;
		inset.height = ActualHeight;
		inset.width = ActualWidth;

		inset.x = ActualX;
		inset.y = ActualY;
		guiTexture.pixelInset = inset;
	}

	void OnMouseDown()
	{
		Rect inset = guiTexture.pixelInset;
		inset.height = inset.height - height;
		inset.width = inset.width - width;


		// Example: ActualWidth 100 gives a shrink of 5.5, so the width becomes 94.5 and x moves
		// right by 2.75 to keep the centre.
		inset.x = ActualX + ((ActualWidth - inset.width) / 2);
		inset.y = ActualY + ((ActualHeight - inset.height) / 2);
		guiTexture.pixelInset = inset;
	}

	void OnMouseUpAsButton()
	{
		guiTexture.texture = normalTexture;
		Rect inset = guiTexture.pixelInset;
		inset.height = ActualHeight;
		inset.width = ActualWidth;
		inset.x = ActualX;
		inset.y = ActualY;
		guiTexture.pixelInset = inset;
	}
}
