/*
 * Keeps one instance across scene loads and destroys any later copy, using a static flag.
 */
using UnityEngine;

public class LiveScript : MonoBehaviour
{
	public static bool isCreated = false;

	void Awake()
	{
		if (isCreated == true)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			isCreated = true;
		}
	}

	void Update()
	{

	}
}
