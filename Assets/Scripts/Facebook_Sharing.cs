/*
 * Shares text and textureForPost to Facebook through UM_ShareUtility when this object receives a
 * mouse press.
 */
using UnityEngine;

public class Facebook_Sharing : MonoBehaviour {
	public Texture2D textureForPost;
	public string text;

	// Use this for initialization
	void Awake () {
	
	}
	
	public void OnMouseDown () {
		UM_ShareUtility.FacebookShare (text, textureForPost);
	}
}
