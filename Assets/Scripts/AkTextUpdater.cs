/*
 * Keeps a UI Text label in step with a value read from Monitor's static fields or PlayerPrefs,
 * picked by the number field, and can play a short scale pulse with iTween. Start caches the Text
 * component and the starting scale, so it must run before Update or any scale call uses them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class AkTextUpdater : MonoBehaviour
{
    /// <summary>
    /// Selects the value this label shows; 1000 only sets fixed text in Start, and any unmatched
    /// number leaves the text as it is.
    /// </summary>
    public int number;

    private Text textComponent;

    private int fadeFlag;

    private Vector3 ActualScale;

    public virtual void Start()
    {
        textComponent = (Text)transform.GetComponent(typeof(Text));
        ActualScale = transform.localScale;
        fadeFlag = -1;
        if (number == 1000) textComponent.text = "Select it";
    }

    public virtual void Update()
    {
        // Each check compares before assigning, so the label is only rewritten when the value
        // changes; numbers 4 and 5 show the same value.
        if (number == 1 && textComponent.text != "" + Monitor.enemiesLabel )
            textComponent.text = "" + Monitor.enemiesLabel;

        if (number == 2 && textComponent.text != "" + Monitor.requiredKeys )
            textComponent.text = "" + Monitor.requiredKeys;

        if (number == 3 && textComponent.text != "You Need " + Monitor.requiredKeys )
            textComponent.text = "You Need " + Monitor.requiredKeys;

        if (number == 4 && textComponent.text != "" + Monitor.availableKeys )
            textComponent.text = "" + Monitor.availableKeys;

        if (number == 5 && textComponent.text != "" + Monitor.availableKeys )
            textComponent.text = "" + Monitor.availableKeys;

        if (number == 6 && textComponent.text != "" + PlayerPrefs.GetInt("availableBalance") )
            textComponent.text = "" + PlayerPrefs.GetInt("availableBalance");

        if (number == 101 && textComponent.text != "" + Monitor.responseHeading )
            textComponent.text = "" + Monitor.responseHeading;

        if (number == 102 && textComponent.text != "" + Monitor.responseDescription )
            textComponent.text = "" + Monitor.responseDescription;
    }

    /// <summary>
    /// Grows to ActualScale times scl over 0.1 seconds, then iTween calls scaleActual on this
    /// object to ease back; scl 1.2 on a (1,1,1) scale peaks at (1.2,1.2,1.2).
    /// </summary>
    public virtual void scaleEffect(float scl)
    {
        iTween.ScaleTo(
            gameObject,
            iTween.Hash(
                "scale",
                ActualScale * scl,
                "time",
                0.1f,
                "easetype",
                iTween.EaseType.easeInSine,
                "oncomplete",
                "scaleActual",
                "oncompletetarget",
                gameObject
            )
        );
    }

    public virtual void scaleActual()
    {
        iTween.Stop(gameObject);
        iTween.ScaleTo(
            gameObject,
            iTween.Hash(
                "scale",
                ActualScale,
                "time",
                0.1f,
                "easetype",
                iTween.EaseType.easeOutBack
            )
        );
    }

    public virtual string stringIn00xxxFormat(int n)
    {
        // Pads n with zeros to six digits by finding the first power of ten that divides it to
        // zero: for 42, 42/10 is 4 but 42/100 is 0, giving "0000" + "42" = "000042". Six or more
        // digits come back unpadded.
        return n / 10 != 0 ? n / 100 != 0 ? n / 1000 != 0 ? n / 10000 != 0 ? n / 100000 != 0 ? "" + n : "0" + n : "00" + n : "000" + n : "0000" + n : "00000" + n;
    }

    public virtual void Main()
    {
    }
}
