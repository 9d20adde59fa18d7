// Stand-in for Unity's IMGUI (GUI, GUIStyle, GUIContent, GUISkin) and WWW. GUI draws nothing: each
// call is recorded for the screen printout, and GUI.Button answers true in the frame that a tap or
// click ends inside its rect (GUI y runs down from the top). WWW is a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; } }
		public static implicit operator GUIStyle(string name) => new GUIStyle();
	}
	public class GUIContent { public string text; public Texture image; public GUIContent(string t) { text = t; } public GUIContent(Texture i) { image = i; } }
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(); public Font font; }

	public static class GUI
	{
		internal static readonly List<string> log = new List<string>();
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static GUISkin skin = new GUISkin();
		public static int depth;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// True while the OnGUI calls of a frame run: GUI calls draw only there.
		internal static bool drawing;
		internal static void BeginFrame() => log.Clear();
		static void Rec(string kind, Rect r, string what) { if (drawing) log.Add(kind + " \"" + what + "\" at " + r); }
		static string N(Texture t) => t == null ? "(none)" : t.name;
		static bool Clicked(Rect r) => enabled && Input.MouseUpNow && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

		public static void Label(Rect r, string text) => Rec("label", r, text);
		public static void Label(Rect r, string text, GUIStyle s) => Rec("label", r, text);
		public static void Label(Rect r, Texture t) => Rec("label", r, N(t));
		public static void Label(Rect r, Texture t, GUIStyle s) => Rec("label", r, N(t));
		public static void Label(Rect r, GUIContent c) => Rec("label", r, c.text ?? N(c.image));
		public static void Box(Rect r, string text) => Rec("box", r, text);
		public static void Box(Rect r, string text, GUIStyle s) => Rec("box", r, text);
		public static void DrawTexture(Rect r, Texture t) => Rec("texture", r, N(t));
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) => Rec("texture", r, N(t));
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) => Rec("texture", r, N(t));
		public static bool Button(Rect r, string text) { Rec("button", r, text); return Clicked(r); }
		public static bool Button(Rect r, string text, GUIStyle s) { Rec("button", r, text); return Clicked(r); }
		public static bool Button(Rect r, Texture t) { Rec("button", r, N(t)); return Clicked(r); }
		public static bool Button(Rect r, Texture t, GUIStyle s) { Rec("button", r, N(t)); return Clicked(r); }
		public static bool Button(Rect r, GUIContent c) { Rec("button", r, c.text ?? N(c.image)); return Clicked(r); }
		public static bool Button(Rect r, GUIContent c, GUIStyle s) { Rec("button", r, c.text ?? N(c.image)); return Clicked(r); }
	}

	public struct Matrix4x4
	{
		public float m00, m11, m22, m33;
		public static Matrix4x4 identity => new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 };
		public static Matrix4x4 TRS(Vector3 p, Quaternion q, Vector3 s) => new Matrix4x4 { m00 = s.x, m11 = s.y, m22 = s.z, m33 = 1 };
	}

	/// A real HTTP GET through HttpClient, which honours the standard http_proxy setting.
	public class WWW
	{
		readonly Task task;
		public string url;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone => task.IsCompleted;
		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					string proxy = Environment.GetEnvironmentVariable("http_proxy");
					using var client = new HttpClient(new HttpClientHandler { Proxy = string.IsNullOrEmpty(proxy) ? null : new System.Net.WebProxy(proxy), UseProxy = !string.IsNullOrEmpty(proxy) }) { Timeout = TimeSpan.FromSeconds(30) };
					HttpResponseMessage r = await client.GetAsync(url);
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType type)
		{
			var clip = new AudioClip { name = url, data = bytes ?? new byte[0] };
			byte[] b = clip.data;
			// A RIFF/WAVE answer tells its own rate and byte rate; anything else is counted as 16 kB a second.
			if (b.Length > 44 && b[0] == 'R' && b[1] == 'I' && b[8] == 'W')
			{
				clip.channels = BitConverter.ToInt16(b, 22);
				clip.frequency = BitConverter.ToInt32(b, 24);
				clip.length = (b.Length - 44) / (float)Math.Max(1, BitConverter.ToInt32(b, 28));
			}
			else clip.length = b.Length / 16000f;
			return clip;
		}
	}
}
