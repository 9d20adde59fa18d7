/*
 * Shares Title, TextToShare and textureForPost through UM_ShareUtility.ShareMedia on a mouse
 * press.
 */
using UnityEngine;

public class NativeSharing : MonoBehaviour {
	public Texture2D textureForPost;
	public string Title;
	public string TextToShare;

	void OnMouseDown () {
		UM_ShareUtility.ShareMedia (Title, TextToShare, textureForPost);
	}
}
