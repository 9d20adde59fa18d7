// Stand-in for Unity's IMGUI (GUI) and WWW. GUI draws nothing: each
// call is recorded for the screen printout, and GUI.Button answers true in the frame that a tap or
// click ends inside its rect (GUI y runs down from the top). WWW is a real HTTP GET.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> log = new List<string>();
		public static bool enabled = true;

		/// True while the OnGUI calls of a frame run: GUI calls draw only there.
		internal static bool drawing;
		internal static void BeginFrame() => log.Clear();
		static void Rec(string kind, Rect r, string what) { if (drawing) log.Add(kind + " \"" + what + "\" at " + r); }
		static string N(Texture t) => t == null ? "(none)" : t.name;
		static bool Clicked(Rect r) => enabled && Input.MouseUpNow && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

		public static void Label(Rect r, string text) => Rec("label", r, text);
		public static void DrawTexture(Rect r, Texture t) => Rec("texture", r, N(t));
		public static bool Button(Rect r, string text) { Rec("button", r, text); return Clicked(r); }
	}

	/// A real HTTP GET through HttpClient, which honours the standard http_proxy setting.
	public class WWW
	{
		readonly Task task;
		public string url;
		public byte[] bytes { get; private set; }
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
				}
				catch (Exception) { }
			});
		}
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType type)
		{
			var clip = new AudioClip { name = url };
			byte[] b = bytes ?? new byte[0];
			// A RIFF/WAVE answer tells its own byte rate, and so its length.
			if (b.Length > 44 && b[0] == 'R' && b[1] == 'I' && b[8] == 'W') clip.length = (b.Length - 44) / (float)Math.Max(1, BitConverter.ToInt32(b, 28));
			return clip;
		}
	}
}
