/*
 * Gives a GUITexture button a press effect and opens leaderboards on a completed click. Start
 * stores the original inset and a shrink of 5.5 percent of the inset's size. OnMouseDown shrinks
 * the inset around its original centre, and OnMouseExit restores the stored texture, size and
 * position. OnMouseUpAsButton does the same restore and then calls JCBridge.LaunchLeaderboards.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour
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
		// The shrink is taken from the current inset, while the position below is recentred
		// against the stored original size and position.
		inset.height = inset.height - height;
		inset.width = inset.width - width;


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

		// Runs only on a click released over the button, after the visual reset.
		JCBridge.LaunchLeaderboards();
	}
}
