// Stand-in for the Unity player's host side: Host, the one class the Player and the tests call to reset the
// world, register and load scenes, run frames, feed touches and read what the devices were asked to do;
// and for Unity's Application, Time, Screen, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// Everything the devices did (sounds, ads, dialogs, shares, logs), in order; the host reads and clears it.
		public static readonly List<string> Events = new List<string>();
		public static Action<string> Output = s => Console.WriteLine(s);

		public static void Print(string line) { Events.Add(line); Output?.Invoke(line); }
		public static void Record(string line) => Events.Add(line);
		/// Raised when the world is emptied, so that the plugin stand-ins start again at their defaults.
		public static event Action Resetting;

		/// Empties the world; the registered scenes and the prefs file stay.
		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			Advertisements.Advertisement.Reset();
			Events.Clear();
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Resetting?.Invoke();
		}
		public static void RegisterScene(string name, Action build) { World.scenes[name] = build; if (!World.sceneOrder.Contains(name)) World.sceneOrder.Add(name); }
		public static void LoadScene(string name) { World.pendingLevel = name; World.LoadNow(); }
		/// Runs code as a scene builder does: Awake waits until the objects are all made and linked.
		public static void Build(Action build) { World.BeginBuild(); try { build(); } finally { World.EndBuild(); } }
		public static void Frame() => World.Frame();
		public static void Frames(int n) { for (int i = 0; i < n; i++) World.Frame(); }
		public static void Seconds(float s) => Frames(Mathf.CeilToInt(s * 60 - 1e-3f));
		public static IEnumerable<GameObject> Objects => World.objects.Where(o => !o.destroyed);
		public static void SetPlatform(RuntimePlatform p) => Application.platform = p;
		public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }
		public static string PrefsPath { get => PlayerPrefs.path; set { PlayerPrefs.path = value; PlayerPrefs.Load(); } }

		public static void TouchDown(int finger, Vector2 pos) => Input.Down(finger, pos);
		public static void TouchMove(int finger, Vector2 pos) => Input.Move(finger, pos);
		public static void TouchUp(int finger) => Input.Up(finger);
		/// A finger down on the point for one frame, then up.
		public static void Tap(Vector2 pos) { TouchDown(0, pos); Frame(); TouchUp(0); Frame(); }

		/// Where an object shows on screen: the centre of its GUITexture or UI rect, else its projection by the main camera.
		public static Vector2? ScreenPoint(GameObject g)
		{
			if (g.GetComponent<GUITexture>() is GUITexture gt) return gt.GetScreenRect().center;
			if (g.transform is RectTransform rt) return rt.ScreenRect().center;
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 v = cam.WorldToScreenPoint(g.collider != null ? g.collider.bounds.center : g.transform.position);
			return v.z > 0 ? new Vector2(v.x, v.y) : (Vector2?)null;
		}

		/// What the graphic draws: its quad run through the BaseVertexEffects on its object.
		public static List<UIVertex> DrawQuad(UI.Graphic g)
		{
			Rect r = g.rectTransform.rect; Vector3 p = g.rectTransform.position;
			var verts = new List<UIVertex>();
			foreach (var (x, y) in new[] { (r.xMin, r.yMin), (r.xMin, r.yMax), (r.xMax, r.yMax), (r.xMax, r.yMin) })
				verts.Add(new UIVertex { position = new Vector3(p.x + x, p.y + y, 0), color = g.color });
			foreach (UI.BaseVertexEffect e in g.GetComponents<UI.BaseVertexEffect>()) if (e.enabled) e.ModifyVertices(verts);
			return verts;
		}
		/// The IMGUI calls of the last frame (labels, textures, buttons), for the screen printout.
		public static IReadOnlyList<string> GuiLog => GUI.log;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player, WP = WP8Player, MetroPlayerX86 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate = -1;
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.WP8Player;
		public static void LoadLevel(string name) { World.pendingLevel = name; }
		public static void LoadLevel(int index) { World.pendingLevel = index >= 0 && index < World.sceneOrder.Count ? World.sceneOrder[index] : "scene " + index; }
	}

	public static class Time
	{
		public const float frame = 1f / 60f;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		internal static void Advance()
		{
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; }
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Debug
	{
		public static void Log(object m) => Host.Print("log: " + m);
		public static void LogError(object m) => Host.Print("error: " + m);
		public static void LogException(Exception e) => Host.Print("exception: " + e);
		public static void DrawRay(Vector3 start, Vector3 dir, Color c) { }
	}

	/// PlayerPrefs kept in one JSON file whose path the host sets, so they outlive a run as on the phone.
	public static class PlayerPrefs
	{
		internal static string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-playerprefs.json");
		static Dictionary<string, object> values;
		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }
		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!System.IO.File.Exists(path)) return;
			var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(path));
			foreach (var p in doc.RootElement.EnumerateObject())
			{
				string v = p.Value.GetString();
				values[p.Name] = v[0] == 'i' ? int.Parse(v.Substring(2)) : v[0] == 'f' ? float.Parse(v.Substring(2), System.Globalization.CultureInfo.InvariantCulture) : (object)v.Substring(2);
			}
		}
		public static void Save()
		{
			var d = Values.ToDictionary(k => k.Key, k => k.Value is int i ? "i:" + i : k.Value is float f ? "f:" + f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : "s:" + k.Value);
			System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(d));
		}
		static void Set(string key, object v) { Values[key] = v; Save(); }
		public static void SetInt(string key, int v) => Set(key, v);
		public static void SetFloat(string key, float v) => Set(key, v);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int def) => Values.TryGetValue(key, out object v) && v is int i ? i : def;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float def) => Values.TryGetValue(key, out object v) && v is float f ? f : def;
	}
}
