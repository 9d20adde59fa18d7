// The phone's touch screen and display for the Player: turns typed commands into fingers on the
// screen and prints what the screen shows and the sounds played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Device
{
	/// <summary>
	/// Receives the replies to commands and everything Show prints.
	/// </summary>
	readonly TextWriter output;
	/// <summary>
	/// Maps a name held by Press to its finger id, so Release lifts that same finger.
	/// </summary>
	readonly Dictionary<string, int> pressed = new Dictionary<string, int>();
	/// <summary>
	/// Each new touch takes the next id from 1 upward; ids are not reused.
	/// </summary>
	int nextFinger = 1;
	/// <summary>
	/// How many Host.Events earlier Show calls have already printed, so each Show lists only the
	/// sounds and plugin events that came after.
	/// </summary>
	int shownEvents;

	public Device(TextWriter output)
	{
		this.output = output;
		// Of the host's own messages, only lines starting with "-- " reach the output; the rest
		// are dropped.
		Host.Output = s => { if (s.StartsWith("-- ")) output.WriteLine(s); };
	}

	public void Run(string line)
	{
		// Splits into the command word and the rest at most once, so "swipe 10 -20" gives "swipe"
		// and "10 -20"; a blank line does nothing.
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "tap": Tap(arg); break;
			case "press": Press(arg); break;
			case "release": Release(arg); break;
			case "swipe":
				string[] d = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				// Invariant culture makes "0.5" parse the same whatever the machine's locale.
				Swipe(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
				break;
			case "wait": Host.Seconds(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			default: output.WriteLine("commands: tap NAME, press NAME, release NAME, swipe DX DY, wait SECONDS, show, quit"); break;
		}
	}

	/// The visible object of that name that shows on screen, the topmost first.
	public static GameObject Find(string name) =>
		Host.Objects.Where(o => o.name == name && o.activeInHierarchy && Visible(o) && Host.ScreenPoint(o) != null)
			.OrderByDescending(o => o.GetComponent<GUITexture>() is GUITexture g && g.enabled ? 2 : o.transform is RectTransform ? 1 : 0).FirstOrDefault();

	/// <summary>
	/// An object with neither a GUITexture nor a Graphic counts as visible; otherwise each one it
	/// has must be enabled. Find then prefers an enabled GUITexture (rank 2) over a UI element
	/// (rank 1) over anything else.
	/// </summary>
	static bool Visible(GameObject o) => (!(o.GetComponent<GUITexture>() is GUITexture g) || g.enabled) && (!(o.GetComponent<Graphic>() is Graphic gr) || gr.enabled);

	Vector2? Point(string name)
	{
		GameObject g = Find(name);
		if (g == null) output.WriteLine("no " + name + " on screen");
		// Null, after the message, when no object of that name is on screen.
		return g == null ? null : Host.ScreenPoint(g);
	}

	/// The rate dialog's buttons and the answers they give.
	static readonly Dictionary<string, MNDialogResult> dialogAnswers = new Dictionary<string, MNDialogResult> { ["Rate"] = MNDialogResult.RATED, ["Remind"] = MNDialogResult.REMIND, ["Decline"] = MNDialogResult.DECLINED };

	public void Tap(string name)
	{
		// The native rate dialog sits over the game until one of its buttons is tapped.
		if (MobileNativeRateUs.Shown != null && dialogAnswers.TryGetValue(name, out MNDialogResult answer)) { MobileNativeRateUs.Answer(answer); Host.Frame(); return; }
		if (!(Point(name) is Vector2 p)) return;
		int f = nextFinger++;
		// Down and up each get their own frame, so scripts see the touch begin and end on separate
		// frames.
		Host.TouchDown(f, p); Host.Frame();
		Host.TouchUp(f); Host.Frame();
	}

	public void Press(string name)
	{
		if (!(Point(name) is Vector2 p)) return;
		int f = nextFinger++;
		pressed[name] = f;
		Host.TouchDown(f, p); Host.Frame();
	}

	public void Release(string name)
	{
		// Releasing a name that Press did not hold only prints a message.
		if (!pressed.TryGetValue(name, out int f)) { output.WriteLine(name + " is not pressed"); return; }
		pressed.Remove(name);
		Host.TouchUp(f); Host.Frame();
	}

	/// A finger moving DX, DY pixels over a quarter second on free screen (the upper middle, away from the buttons).
	public void Swipe(float dx, float dy)
	{
		int f = nextFinger++;
		// The start is half the width and 70% of the height, (480, 448) on the 960x640 screen.
		var start = new Vector2(Screen.width * 0.5f, Screen.height * 0.7f);
		Host.TouchDown(f, start); Host.Frame();
		const int steps = 15;
		// Fifteen moves, one per frame, each i/15 of the way: a swipe of 150 0 steps 10 pixels a
		// frame and ends exactly at start plus (dx, dy).
		for (int i = 1; i <= steps; i++) { Host.TouchMove(f, start + new Vector2(dx, dy) * (i / (float)steps)); Host.Frame(); }
		Host.TouchUp(f); Host.Frame();
	}

	public void Show()
	{
		output.WriteLine("== screen (" + Application.loadedLevelName + ")");
		foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy))
		{
			// A GUITexture is listed when its screen rect overlaps the screen at all.
			if (o.GetComponent<GUITexture>() is GUITexture g && g.enabled && OnScreen(g.GetScreenRect()))
				output.WriteLine("  image " + o.name + Shows(g.texture, o) + " at " + Pos(g.GetScreenRect().center));
			if (o.GetComponent<GUIText>() is GUIText t && t.enabled && t.text != "")
				output.WriteLine("  text " + o.name + ": " + t.text.Replace("\n", " / "));
			// A UI graphic needs some alpha, a non-zero scale and a screen point on screen.
			if (o.GetComponent<Graphic>() is Graphic gr && gr.enabled && gr.color.a > 0 && o.transform.lossyScale.x * o.transform.lossyScale.y != 0 && Host.ScreenPoint(o) is Vector2 p && OnScreen(p))
			{
				if (gr is Text tx) { if (tx.text != "") output.WriteLine("  text " + o.name + ": " + tx.text.Replace("\n", " / ")); }
				else if (gr is Image im && im.type == Image.Type.Filled) output.WriteLine("  bar " + o.name + " " + (int)(im.fillAmount * 100) + "%");
				else output.WriteLine("  button " + o.name + Shows((gr as RawImage)?.texture, o) + " at " + Pos(p));
			}
			if (o.GetComponent<Renderer>() is Renderer r && r.enabled && Camera.main is Camera cam)
			{
				// World objects are projected through the main camera; z > 0 keeps only those in
				// front of it.
				Vector3 v = cam.WorldToScreenPoint(o.transform.position);
				if (v.z > 0 && OnScreen(new Vector2(v.x, v.y))) output.WriteLine("  sees " + o.name + " at " + Pos(new Vector2(v.x, v.y)));
			}
		}
		foreach (string gui in Host.GuiLog) output.WriteLine("  gui " + gui);
		if (MobileNativeRateUs.Shown != null) output.WriteLine("  dialog buttons Rate, Remind, Decline");
		foreach (string e in Host.Events.Skip(shownEvents))
		{
			// Substring(6) drops the "audio " prefix.
			if (e.StartsWith("audio") && !e.StartsWith("audio stop") && !e.StartsWith("audio pause")) output.WriteLine("  sound " + e.Substring(6));
			// What the plugins put on the screen: interstitials, videos, leaderboards, share sheets, dialogs.
			if (e.StartsWith("ads show") || e.StartsWith("ads interstitial") || e.StartsWith("game services leaderboards") || e.StartsWith("share ") || e.StartsWith("rate dialog") || e.StartsWith("billing"))
				output.WriteLine("  plugin " + e);
		}
		// Everything up to now counts as shown for the next call.
		shownEvents = Host.Events.Count;
	}
	/// The texture an image shows, where a script has swapped it for another placeholder.
	static string Shows(Texture t, GameObject o) => t != null && t.name != o.name ? " [" + t.name + "]" : "";
	/// <summary>
	/// True when the rect overlaps the screen, even partly.
	/// </summary>
	static bool OnScreen(Rect r) => r.xMax > 0 && r.yMax > 0 && r.xMin < Screen.width && r.yMin < Screen.height;
	static bool OnScreen(Vector2 p) => p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	static string Pos(Vector2 p) => "(" + (int)p.x + ", " + (int)p.y + ")";
}
