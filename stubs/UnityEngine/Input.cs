// Stand-in for UnityEngine.Input: the touch screen is a device, so the host feeds fingers and the
// stand-in turns them into touches with phases; on a phone platform the first finger also drives the
// mouse and the OnMouse* messages, as Unity does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		class Finger { public int id; public Vector2 pos, lastPos; public bool began, ended; }
		static readonly List<Finger> fingers = new List<Finger>();
		static Touch[] touches = new Touch[0];
		static bool mouseHeld, mouseDown, mouseUp;
		static Vector3 mousePos;

		internal static void Reset() { fingers.Clear(); touches = new Touch[0]; mouseHeld = mouseDown = mouseUp = false; }
		internal static void Down(int id, Vector2 p) { fingers.RemoveAll(f => f.id == id); fingers.Add(new Finger { id = id, pos = p, lastPos = p, began = true }); }
		internal static void Move(int id, Vector2 p) { Finger f = fingers.FirstOrDefault(x => x.id == id); if (f != null) f.pos = p; }
		internal static void Up(int id) { Finger f = fingers.FirstOrDefault(x => x.id == id); if (f != null) f.ended = true; }

		internal static void BeginFrame()
		{
			touches = fingers.Select(f => new Touch
			{
				fingerId = f.id, position = f.pos, deltaPosition = f.began ? Vector2.zero : f.pos - f.lastPos,
				phase = f.began ? TouchPhase.Began : f.ended ? TouchPhase.Ended : f.pos != f.lastPos ? TouchPhase.Moved : TouchPhase.Stationary
			}).ToArray();
			bool phone = Application.isMobilePlatform;
			mouseDown = mouseUp = false;
			if (phone && touches.Length > 0)
			{
				Touch t = touches[0];
				mousePos = t.position;
				mouseDown = t.phase == TouchPhase.Began;
				mouseUp = t.phase == TouchPhase.Ended;
				mouseHeld = !mouseUp;
			}
			else mouseHeld = false;
		}
		internal static void EndFrame()
		{
			foreach (Finger f in fingers) { f.began = false; f.lastPos = f.pos; }
			fingers.RemoveAll(f => f.ended && touches.Any(t => t.fingerId == f.id && t.phase == TouchPhase.Ended));
		}

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		/// <summary>
		/// Off a phone platform the pointer never moves in this stub, and it keeps its last touch
		/// position, unlike Unity, which reports the real mouse.
		/// </summary>
		public static Vector3 mousePosition => mousePos;
		/// <summary>
		/// Only "Fire1" is known here, and only the first finger on a phone platform presses it;
		/// any other name gives false, where Unity reads the buttons set up in its Input Manager.
		/// </summary>
		public static bool GetButtonDown(string name) => name == "Fire1" && mouseDown;
		public static bool GetButtonUp(string name) => name == "Fire1" && mouseUp;
		internal static bool MouseDownNow => mouseDown;
		internal static bool MouseUpNow => mouseUp;
		internal static bool MouseHeld => mouseHeld;
	}

	/// OnMouse* messages: to the topmost enabled GUITexture under the pointer, else to the collider that the
	/// main camera's ray through the pointer hits.
	internal static class MouseEvents
	{
		static GameObject over, pressed;
		internal static void Process()
		{
			if (over == null) over = null;
			if (pressed == null) pressed = null;
			GameObject hit = Input.MouseHeld || Input.MouseUpNow ? HitAt(Input.mousePosition) : null;
			if (over != null && hit != over) Send(over, "OnMouseExit");
			over = hit;
			if (Input.MouseDownNow && hit != null) { pressed = hit; Send(hit, "OnMouseDown"); }
			else if (Input.MouseHeld && pressed != null && !Input.MouseUpNow) Send(pressed, "OnMouseDrag");
			if (Input.MouseUpNow)
			{
				if (pressed != null)
				{
					Send(pressed, "OnMouseUp");
					if (hit == pressed) Send(pressed, "OnMouseUpAsButton");
				}
				pressed = null;
				if (over != null) { Send(over, "OnMouseExit"); over = null; }
			}
		}
		static void Send(GameObject g, string m) { if (g != null) World.Send(g, m, null, false); }
		internal static GameObject HitAt(Vector3 p)
		{
			GUITexture top = World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<GUITexture>())
				.Where(t => t.enabled && t.HitTest(p)).OrderByDescending(t => t.transform.position.z).FirstOrDefault();
			if (top != null) return top.gameObject;
			Camera cam = Camera.main;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit h)) return h.collider.gameObject;
			return null;
		}
	}
}
