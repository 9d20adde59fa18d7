using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoogleTextToSpeech : MonoBehaviour
{
    public static string words = "hi";
    IEnumerator Start()
    {
        Regex rgx = new Regex(@"\s+");
        string result = System.Uri.EscapeDataString(rgx.Replace(words, " "));
        string url = "http://translate.google.com/translate_tts?tl=en&q=" + result;
        WWW www = new WWW(url);
        yield return www;
        // Each run of whitespace becomes a single %20, so "good  game" goes out as "good%20game";
        // other characters are percent-escaped, so "&" goes out as "%26".
        audio.clip = www.GetAudioClip(false, false, AudioType.MPEG);
        audio.Play();
    }
}
