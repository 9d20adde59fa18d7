// Stand-in for UnityEngine's built-in components and assets: renderers, materials, textures, GUITexture,
// GUIText, audio, animation, camera, light, particles, gizmos, IMGUI and WWW. Renderer, audio and
// screen are devices: what they are asked to do is recorded so that the host can print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 1, height = 1; public FilterMode filterMode; public TextureWrapMode wrapMode; }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
	public class Sprite : Object { public Texture2D texture; public Rect rect; }
	public class Font : Object { }
	public class Mesh : Object { }
	public class PhysicMaterial : Object { }
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; name = m.name; }
		public Material(Shader s) { shader = s; }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; else colors[prop] = c; }
		public Color GetColor(string prop) => prop == "_Color" ? color : colors.TryGetValue(prop, out Color c) ? c : Color.white;
		public bool HasProperty(string prop) => prop == "_Color" || colors.ContainsKey(prop);
		public void SetTextureOffset(string prop, Vector2 o) => mainTextureOffset = o;
		public Vector2 GetTextureOffset(string prop) => mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material sharedMaterial;
		public Material material { get => mat ?? (mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); set => mat = value; }
		public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
		public Material[] sharedMaterials { get => new[] { sharedMaterial ?? material }; set => sharedMaterial = value.FirstOrDefault(); }
		public bool castShadows, receiveShadows;
		public int sortingOrder;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public bool useWorldSpace = true;
		public void SetVertexCount(int n) => Array.Resize(ref positions, n);
		public void SetPosition(int i, Vector3 p) { if (i >= positions.Length) Array.Resize(ref positions, i + 1); positions[i] = p; }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}
	public class TrailRenderer : Renderer { public float time; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; public int fontSize; }

	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect() => ScreenRect();
		internal virtual Rect ScreenRect() => new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0);
		public bool HitTest(Vector3 p) => enabled && gameObject.activeInHierarchy && ScreenRect().Contains(p);
		public bool HitTest(Vector3 p, Camera c) => HitTest(p);
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public int border;
		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width + s.x * Screen.width, pixelInset.height + s.y * Screen.height);
		}
	}
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Color color { get => material.color; set => material.color = value; }
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public float lineSpacing = 1;
	}
	public class GUILayer : Behaviour { public GUIElement HitTest(Vector3 p) => MouseEvents.HitAt(p)?.GetComponent<GUIElement>(); }

	// ---- audio ----
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AudioType { UNKNOWN, WAV = 20, MPEG = 13, OGGVORBIS = 14 }
	public class AudioClip : Object
	{
		public float length;
		public byte[] data;
		public int frequency = 44100, channels = 1;
		public int samples => (int)(length * frequency);
		public bool isReadyToPlay => true;
	}
	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
		public bool loop, mute, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float time;
		bool playing;
		float startedAt;
		public bool isPlaying => playing && (loop || clip == null || clip.length <= 0 || Time.time - startedAt < clip.length / Math.Max(pitch, 0.01f));
		static string Name(AudioClip c) => c == null ? "(none)" : c.name;
		public void Play() { playing = true; startedAt = Time.time; Host.Record("audio play " + Name(clip) + " on " + gameObject.name + (loop ? " (loop)" : "")); }
		public void Play(ulong delay) => Play();
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float vol) => Host.Record("audio one-shot " + Name(c) + " on " + gameObject.name);
		public void Stop() { if (playing) Host.Record("audio stop " + Name(clip) + " on " + gameObject.name); playing = false; }
		public void Pause() { if (playing) Host.Record("audio pause " + Name(clip) + " on " + gameObject.name); playing = false; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) => Host.Record("audio at point " + Name(c));
		void Awake() { if (playOnAwake && clip != null) Play(); }
	}

	// ---- animation ----
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public class AnimationClip : Object { public float length = 1; }
	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1, weight = 1, normalizedTime;
		public WrapMode wrapMode;
		public bool enabled;
		public int layer;
	}
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		string playing;
		float playedAt;
		public AnimationState this[string n] { get { if (!states.TryGetValue(n, out AnimationState s)) states[n] = s = new AnimationState { name = n }; return s; } }
		public System.Collections.IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
		public bool isPlaying => playing != null && (this[playing].wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || (Time.time - playedAt) * Math.Abs(this[playing].speed) < this[playing].length);
		public bool IsPlaying(string n) => isPlaying && playing == n;
		public bool Play() => Play(clip != null ? clip.name : "default");
		public bool Play(string n) { playing = n; playedAt = Time.time; Host.Record("animation play " + n + " on " + gameObject.name); return true; }
		public bool Play(string n, PlayMode m) => Play(n);
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float t) => Play(n);
		public void CrossFade(string n, float t, PlayMode m) => Play(n);
		public void Stop() { playing = null; }
		public void Stop(string n) { if (playing == n) playing = null; }
		public void Rewind() { playedAt = Time.time; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string n) => this[n].length = c.length;
	}
	public class RuntimeAnimatorController : Object { }
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length;
		public bool IsName(string n) => state == n || (state != null && state.EndsWith("." + n));
		public int nameHash => state == null ? 0 : Animator.StringToHash(state);
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public readonly List<string> playedStates = new List<string>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public bool applyRootMotion;
		string current;
		float stateSince;
		public static int StringToHash(string n) { unchecked { int h = 17; foreach (char c in n) h = h * 31 + c; return h; } }
		void Set(int id, object v, string n) { parameters[id] = v; if (n != null) Host.Record("animator " + gameObject.name + " " + n + "=" + v); }
		public void SetBool(string n, bool v) => Set(StringToHash(n), v, n);
		public void SetBool(int id, bool v) => Set(id, v, null);
		public bool GetBool(string n) => GetBool(StringToHash(n));
		public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
		public void SetFloat(string n, float v) => Set(StringToHash(n), v, null);
		public void SetFloat(int id, float v) => Set(id, v, null);
		public float GetFloat(string n) => GetFloat(StringToHash(n));
		public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0;
		public void SetInteger(string n, int v) => Set(StringToHash(n), v, n);
		public void SetInteger(int id, int v) => Set(id, v, null);
		public int GetInteger(string n) => GetInteger(StringToHash(n));
		public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
		public void SetTrigger(string n) => Set(StringToHash(n), true, n);
		public void ResetTrigger(string n) => parameters.Remove(StringToHash(n));
		public void Play(string state) { current = state; stateSince = Time.time; playedStates.Add(state); Host.Record("animator " + gameObject.name + " play " + state); }
		public void Play(string state, int layer) => Play(state);
		public void Play(string state, int layer, float t) => Play(state);
		public void CrossFade(string state, float t) => Play(state);
		public void CrossFade(string state, float t, int layer) => Play(state);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = current, normalizedTime = Time.time - stateSince, length = 1 };
	}

	// ---- camera, light, particles ----
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public static Camera main => World.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public static Camera[] allCameras => World.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray();
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (2 * p.x / Screen.width - 1) * TanHalf * aspect, y = (2 * p.y / Screen.height - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(new Vector3(p.x * Screen.width, p.y * Screen.height, 0));
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2, (l.y / (l.z * TanHalf) + 1) / 2, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 l = new Vector3((2 * v.x - 1) * TanHalf * aspect * v.z, (2 * v.y - 1) * TanHalf * v.z, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
	}
	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour { public float intensity = 1, range = 10; public Color color = Color.white; public LightType type = LightType.Point; }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop, playOnAwake = true;
		public float duration = 1, startSpeed, startSize;
		public bool enableEmission = true;
		public void Play() { isPlaying = true; Host.Record("particles play " + gameObject.name); }
		public void Play(bool children) => Play();
		public void Stop() { isPlaying = false; }
		public void Stop(bool children) => Stop();
		public void Emit(int n) => Host.Record("particles emit " + n + " " + gameObject.name);
		public void Clear() { }
	}
	public class ParticleEmitter : Component { public bool emit = true; public void Emit() => Host.Record("particles emit " + gameObject.name); public void Emit(int n) => Emit(); public void ClearParticles() { } }
	public class ParticleAnimator : Component { public bool autodestruct; }

	public struct LayerMask
	{
		public int value;
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
		public static int NameToLayer(string n) => layers.TryGetValue(n, out int l) ? l : -1;
		public static string LayerToName(int l) => layers.FirstOrDefault(k => k.Value == l).Key ?? "";
		public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 c, float r) => Host.Record("gizmo sphere " + c + " r" + r);
		public static void DrawWireSphere(Vector3 c, float r) => Host.Record("gizmo wire sphere " + c + " r" + r);
		public static void DrawLine(Vector3 a, Vector3 b) => Host.Record("gizmo line " + a + " " + b);
		public static void DrawCube(Vector3 c, Vector3 s) => Host.Record("gizmo cube " + c);
	}

	public static class Resources
	{
		public static Object Load(string path) => null;
		public static Object Load(string path, Type t) => null;
		public static void UnloadUnusedAssets() { }
	}

	public static class Handheld
	{
		public static void Vibrate() => Host.Record("vibrate");
	}
}
