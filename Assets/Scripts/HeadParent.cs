using UnityEngine;

[System.Serializable]
public class HeadParent : MonoBehaviour {

	public Transform parent;
	/// <summary>
	/// Holds only a parent Transform assigned in the Inspector.
	/// </summary>
	public HeadParent  ()
	{
	}

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
