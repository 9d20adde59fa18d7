using UnityEngine;

[System.Serializable]
public class HeadShot : MonoBehaviour {

	/// <summary>
	/// This type has no behaviour yet.
	/// </summary>
	public HeadShot  ()
	{
		
	}

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void DestroyWithParent () {
	}

}
