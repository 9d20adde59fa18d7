// Stand-in for UnityEngine's built-in components and assets: renderers, materials, textures, GUITexture,
// GUIText, audio, animation, camera, light, layers and gizmos. Renderer, audio and
// screen are devices: what they are asked to do is recorded so that the host can print it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class Font : Object { }
	public class Mesh : Object { }
	public class PhysicMaterial : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
		/// <summary>
		/// The bounds here are a box centred on the position with lossyScale as its size, not the
		/// mesh's world bounds that Unity gives.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }

	public class GUIElement : Behaviour
	{
		public Rect GetScreenRect() => ScreenRect();
		internal virtual Rect ScreenRect() => new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0, 0);
		public bool HitTest(Vector3 p) => enabled && gameObject.activeInHierarchy && ScreenRect().Contains(p);
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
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

	// ---- audio ----
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AudioType { UNKNOWN, WAV = 20, MPEG = 13, OGGVORBIS = 14 }
	public class AudioClip : Object
	{
		public float length;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float startedAt;
		public bool isPlaying => playing && (loop || clip == null || clip.length <= 0 || Time.time - startedAt < clip.length / Math.Max(pitch, 0.01f));
		static string Name(AudioClip c) => c == null ? "(none)" : c.name;
		public void Play() { playing = true; startedAt = Time.time; Host.Record("audio play " + Name(clip) + " on " + gameObject.name + (loop ? " (loop)" : "")); }
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
		public void PlayOneShot(AudioClip c, float vol) => Host.Record("audio one-shot " + Name(c) + " on " + gameObject.name);
		public void Stop() { if (playing) Host.Record("audio stop " + Name(clip) + " on " + gameObject.name); playing = false; }
		public void Pause() { if (playing) Host.Record("audio pause " + Name(clip) + " on " + gameObject.name); playing = false; }
	}

	// ---- animation ----
	public class AnimationClip : Object { }
	public class Animation : Behaviour
	{
		string playing;
		float playedAt;
		/// Every clip counts as one second long.
		public bool isPlaying => playing != null && Time.time - playedAt < 1;
		public bool Play(string n) { playing = n; playedAt = Time.time; Host.Record("animation play " + n + " on " + gameObject.name); return true; }
		/// <summary>
		/// CrossFade starts the clip at once with no blend, where Unity fades over 0.3 seconds by
		/// default.
		/// </summary>
		public void CrossFade(string n) => Play(n);
		public void Stop() { playing = null; }
	}
	public class RuntimeAnimatorController : Object { }
	public class Animator : Behaviour
	{
		/// <summary>
		/// This is a 17/31 character hash, not Unity's, so its values will not match ids computed
		/// by Unity itself.
		/// </summary>
		public static int StringToHash(string n) { unchecked { int h = 17; foreach (char c in n) h = h * 31 + c; return h; } }
		void Set(string n, object v) => Host.Record("animator " + gameObject.name + " " + n + "=" + v);
		public void SetBool(string n, bool v) => Set(n, v);
		public void SetTrigger(string n) => Set(n, true);
		public void Play(string state) => Host.Record("animator " + gameObject.name + " play " + state);
	}

	// ---- camera, light, particles ----
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => World.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public float aspect => (float)Screen.width / Screen.height;
		float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		public Ray ScreenPointToRay(Vector3 p)
		{
			float x = (2 * p.x / Screen.width - 1) * TanHalf * aspect, y = (2 * p.y / Screen.height - 1) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2, (l.y / (l.z * TanHalf) + 1) / 2, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}
	public class Light : Behaviour { }

	public struct LayerMask
	{
		/// <summary>
		/// Only Unity's five built-in named layers are known. A layer defined in the project
		/// settings gives -1 here, where Unity returns its index.
		/// </summary>
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
		public static int NameToLayer(string n) => layers.TryGetValue(n, out int l) ? l : -1;
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 c, float r) => Host.Record("gizmo sphere " + c + " r" + r);
	}
}
