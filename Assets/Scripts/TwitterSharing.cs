/*
 * Posts text and textureForPost to Twitter through UM_ShareUtility when this object receives a
 * mouse press.
 */
using UnityEngine;

public class TwitterSharing : MonoBehaviour {
	public Texture2D textureForPost;
	public string text;

	// Use this for initialization
	void Awake () {
	
	}
	
	public void OnMouseDown () {
		UM_ShareUtility.TwitterShare (text, textureForPost);
	}
}
