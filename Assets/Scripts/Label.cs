/*
 * Moves a text popup, read from the first child, upward from a random start offset while fading
 * its alpha, and destroys the popup once it is fully transparent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Label : MonoBehaviour
{
	private Text label;

	private RectTransform rectTransform;

	public Label()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
		this.rectTransform = (RectTransform)transform.GetChild(0);
		this.label = (Text)this.rectTransform.GetComponent(typeof(Text));
		// A "Head shot" label starts higher and closer to the centre. Its x is -50..49 and y is
		// 100..149, against -80..79 and 50..79 for other labels, because the integer Range
		// excludes its maximum.
		if (label.text!="Head shot")
			this.rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-80, 80), UnityEngine.Random.Range(50, 80), 0);
		else
			this.rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(100, 150), 0);
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public virtual void Update()
	{
		this.rectTransform.localPosition = Vector3.Lerp(this.rectTransform.localPosition, new Vector3(this.rectTransform.localPosition.x, this.rectTransform.localPosition.y + 150, this.rectTransform.localPosition.z), Time.deltaTime);
		Color labelColor = this.label.color;
		// Alpha falls 0.6 per second, so a label that starts fully opaque lasts about 1.67
		// seconds.
		labelColor.a = this.label.color.a - 0.2f * Time.deltaTime * 3;
		this.label.color = labelColor;
		
		if (this.label.color.a <= 0)
		{
			Destroy(gameObject);
		}
		
	}
}
