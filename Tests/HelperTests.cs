// UI helpers (job 20) and effects (job 24), on objects the host creates on an empty world.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
	/// Buttons of the two listener kinds that note what they turn the touches into.
	public class Probe : ButtonListener
	{
		/// <summary>
		/// Each override appends one word and a space, so a gesture reads as an ordered string such
		/// as "down hold up click ". Drag clears it before each gesture.
		/// </summary>
		public string log = "";
		public override void OnButtonDown() => log += "down ";
		public override void OnButtonHold() => log += "hold ";
		public override void OnButtonClicked() => log += "click ";
		public override void OnButtonUp() => log += "up ";
		public override void OnButtonExit() => log += "exit ";
	}
	/// <summary>
	/// The same recorder on the other listener base, so both kinds can be compared on identical
	/// touches.
	/// </summary>
	public class ProbeCS : ButtonListenerCS
	{
		public string log = "";
		public override void OnButtonDown() => log += "down ";
		public override void OnButtonHold() => log += "hold ";
		public override void OnButtonClicked() => log += "click ";
		public override void OnButtonUp() => log += "up ";
		public override void OnButtonExit() => log += "exit ";
	}

	/// <summary>
	/// Runs the builder inside Host.Build, fills art for what it created, then advances one frame
	/// so the new components have acted before the caller asserts. The result leaves the callback
	/// through the captured local.
	/// </summary>
	static T Made<T>(System.Func<T> build) { T made = default; Host.Build(() => { made = build(); Build.FillArt(); }); Host.Frame(); return made; }

	/// <summary>
	/// Both buttons sit at y 200 on one canvas, with Probe at x 200 and ProbeCS at x 600. The tests
	/// treat x 200 and 210 as on Probe, 300 as off it, and 400 as on neither button.
	/// </summary>
	static (Probe, ProbeCS) Buttons() => Made(() =>
	{
		Transform canvas = Build.Panel("Canvas", 480, 320, null);
		return (Build.Button<Probe>("Probe", 200, 200, 100, 80, canvas), Build.Button<ProbeCS>("ProbeCS", 600, 200, 100, 80, canvas));
	});

	/// A finger down at (x, 200), moved through the given x, then lifted: what each button made of it.
	static string Drag(float x, params float[] moves)
	{
		Probe p = Object.FindObjectOfType<Probe>();
		ProbeCS c = Object.FindObjectOfType<ProbeCS>();
		// Both logs are cleared together so the result holds only this gesture. Finger id 9 is
		// reused for every drag.
		p.log = c.log = "";
		Host.TouchDown(9, new Vector2(x, 200)); Host.Frame();
		foreach (float m in moves) { Host.TouchMove(9, new Vector2(m, 200)); Host.Frame(); }
		Host.TouchUp(9); Host.Frame();
		// Probe's log, a bar, then ProbeCS's log; for example "down hold up click | " when only
		// Probe is touched.
		return p.log + "| " + c.log;
	}

	[Fact]
	public void UiHelpersScaleShrinkListenFollowMonitorAndColour()
	{
		using var phone = new Phone("UiHelpers");
		var (probe, probeCS) = Buttons();
		var (share, keys, grad, picture) = Made(() =>
		{
			GUITexture s = Build.Gui("Share", 0.5f, 0.8f, 1, new Rect(-50, -25, 100, 50));
			s.gameObject.AddComponent<ButtonPress>();
			// Held by AdjustGUI, the share texture's inset doubles after the first frame: (-50,
			// -25, 100, 50) becomes (-100, -50, 200, 100).
			Build.Obj("Adjust", Vector3.zero).AddComponent<AdjustGUI>().TextureArray = new[] { s };
			Text k = Build.Label("Keys", 400, 500, 100, 40, Build.Panel("Hud", 480, 320, null));
			k.gameObject.AddComponent<AkTextUpdater>().number = 4;
			RawImage g = Build.Ui<RawImage>("Gradient", 480, 320, 100, 100, k.transform.parent);
			g.gameObject.AddComponent<Gradient>();
			RawImage p = Build.Ui<RawImage>("Picture", 240, 160, 60, 40, k.transform.parent);
			// AdjustGUI1 doubles the raw image in the same way: 60 × 40 becomes 120 × 80.
			Build.Obj("Adjust1", Vector3.zero).AddComponent<AdjustGUI1>().rawImgArray = new[] { p };
			return (s, k, g, p);
		});
		Assert.Equal(new Rect(-100, -50, 200, 100), share.pixelInset);
		Assert.Equal(new Vector2(120, 80), picture.rectTransform.sizeDelta);
		phone.Device.Press("Share");
		// While pressed, every inset number is scaled by 0.945: 200 becomes 189, 100 becomes 94.5,
		// and the corner -100 becomes -94.5. Release restores the inset exactly.
		Assert.Equal(new Rect(-94.5f, -47.25f, 189, 94.5f), share.pixelInset);
		phone.Device.Release("Share");
		Assert.Equal(new Rect(-100, -50, 200, 100), share.pixelInset);

		phone.Device.Press("Probe");
		phone.Wait(0.5f);
		// After half a second of holding, Probe's scale has shrunk to between 0.75 and 0.85.
		Assert.InRange(probe.transform.localScale.x, 0.75f, 0.85f);
		phone.Device.Release("Probe");
		// The pattern allows one or two leading downs, then exactly 31 holds before up and click.
		// A long press released inside still clicks.
		Assert.Matches("^down (down )?(hold ){31}up click $", probe.log);
		phone.Tap("ProbeCS");
		Assert.Equal("down hold up click ", probeCS.log);

		// One frame after the static changes the label shows 7, not the updater's own number 4.
		Monitor.availableKeys = 7;
		Host.Frame();
		Assert.Equal("7", keys.text);

		var quad = Host.DrawQuad(grad);
		// Vertices of the gradient quad above y 320 must be white and the rest black, so the
		// colour runs from white at the top to black at the bottom.
		Assert.All(quad, v => Assert.Equal(v.position.y > 320 ? Color.white : Color.black, (Color)v.color));
	}

	[Fact]
	public void ButtonsClickOnlyWhenReleasedInsideAndHoldOnlyTheirOwnFinger()
	{
		using var phone = new Phone("UiHelpers");
		Buttons();
		// A drag off Probe logs two downs, a hold, exit and up, but no click. ProbeCS, never
		// touched, stays empty.
		Assert.Equal("down down hold exit up | ", Drag(200, 300, 300));
		Assert.Equal("| down hold exit up ", Drag(600, 700, 700));
		// Leaving to 300 and coming back to 210 before lifting still ends in a click, so only the
		// release point decides it.
		Assert.EndsWith("hold up click | ", Drag(200, 300, 210, 210));
		Assert.EndsWith("hold up click ", Drag(600, 700, 610, 610));
		// A finger held still on another button, or on free screen, holds no other button.
		Assert.StartsWith("| down hold hold ", Drag(600, 600, 600));
		// A finger on free screen at x 400 leaves both logs empty.
		Assert.Equal("| ", Drag(400, 400, 400));
	}

	[Fact]
	public void SquareTexturesScaleByWidthOnAWideScreen()
	{
		using var phone = new Phone("UiHelpers");
		Host.SetScreen(1136, 640);
		var (plain, square) = Made(() =>
		{
			var adjust = Build.Obj("Adjust", Vector3.zero).AddComponent<AdjustGUI>();
			adjust.TextureArray = new[] { Build.Gui("Bar", 0, 0, 1, new Rect(30, 20, 120, 60)) };
			adjust.squareTextureArray = new[] { Build.Gui("Round", 0, 0, 1, new Rect(30, 20, 60, 60)) };
			return (adjust.TextureArray[0], adjust.squareTextureArray[0]);
		});
		// w ≈ 2.367 is the width ratio to 480. Heights use 640 / 320 = 2, so the bar's y 20
		// becomes 40 and its height 60 becomes 120.
		float w = 1136 / 480f;
		Assert.Equal(new Rect(30 * w, 40, 120 * w, 120), plain.pixelInset);
		// Square textures take w for both sides: the 60 × 60 texture becomes about 142 × 142 and
		// stays square, while the bar stretches unevenly.
		Assert.Equal(new Rect(30 * w, 40, 60 * w, 60 * w), square.pixelInset);
	}

	[Fact]
	public void EffectsSpinFlickerFaceFallFadeAndGo()
	{
		using var phone = new Phone("Effects");
		// selectedGun 2 makes PlayerRagdoll enable only its second gun, which is checked below as
		// false, true, false.
		PlayerPrefs.SetInt("selectedGun", 2);
		var (spin, flash, look, hole, doll, player, eye, path, label) = Made(() =>
		{
			Build.Obj("Camera", new Vector3(0, 0, -10), null, typeof(Camera)).tag = "MainCamera";
			GameObject s = Build.Obj("Spin", Vector3.zero, null, typeof(RotateContinuosBy));
			s.GetComponent<RotateContinuosBy>().rotationAmount = new Vector3(0, 2, 0);
			Ragdoll d = Build.Obj("Ragdoll", new Vector3(0, 0, 5), null, typeof(BoxCollider)).AddComponent<Ragdoll>();
			d.mainPart = Build.Obj("Hips", d.transform.position, d.transform, typeof(Rigidbody)).transform;
			d.head = Build.Obj("Head", Vector3.up, d.transform, typeof(Rigidbody)).transform;
			PlayerRagdoll p = Build.Obj("PlayerRagdoll", new Vector3(0, 0, 8)).AddComponent<PlayerRagdoll>();
			p.target = Build.Obj("Spine", p.transform.position, p.transform, typeof(Rigidbody)).transform;
			p.gunsArray = Enumerable.Range(1, 3).Select(i => Build.Obj("Gun" + i, Vector3.zero, p.transform, typeof(MeshRenderer)).transform).ToArray();
			Build.Obj("Wall", new Vector3(20, 0, 10), null, typeof(BoxCollider));
			GameObject w = Build.Obj("Waypoints", Vector3.zero, null, typeof(DrawWaypointGizmos_Script));
			Build.Obj("Waypoint", new Vector3(3, 0, 0), w.transform);
			GameObject l = Build.Obj("ScoreLabel", Vector3.zero, null, typeof(Label));
			Build.Label("Score", 0, 0, 100, 40, l.transform, "120");
			return (s, Build.Obj("MuzzleFlash", Vector3.zero, null, typeof(MuzzleFlashAnimate)), Build.Obj("Sign", new Vector3(5, 0, 0), null, typeof(LookToCamera)),
				Build.Obj("BulletHole", Vector3.zero, null, typeof(DestroySelf)), d, p, Build.Obj("Eye", new Vector3(20, 0, 0), null, typeof(PerFrameRaycast)), w, l);
		});
		doll.AddForceAtPoint(new Ray(Vector3.zero, Vector3.forward), 0, 0);
		// After Made's single frame the spinner has turned by one step of 2 degrees.
		Assert.Equal(2, spin.transform.eulerAngles.y, 3);
		Assert.InRange(flash.transform.localScale.y, 1, 1.5f);
		Assert.InRange(flash.transform.localEulerAngles.z, 0, 30);
		// The sign at (5, 0, 0) faces the camera at (0, 0, -10), so its forward must equal
		// normalised (-5, 0, -10) within 1e-4.
		Assert.InRange(Vector3.Distance(new Vector3(-5, 0, -10).normalized, look.transform.forward), 0, 1e-4f);
		Assert.True(doll.mainPart.rigidbody.velocity.z < 0);
		Assert.True(player.target.rigidbody.velocity.z < 0);
		Assert.Equal(new[] { false, true, false }, player.gunsArray.Select(g => g.renderer.enabled));
		Assert.Equal("Wall", eye.GetComponent<PerFrameRaycast>().GetHitInfo().collider.name);
		path.SendMessage("OnDrawGizmos");
		// Spheres of radius 1 are logged at the parent's origin and at the child at x 3, in that
		// order.
		Assert.Equal(new[] { "gizmo sphere (0.0, 0.0, 0.0) r1", "gizmo sphere (3.0, 0.0, 0.0) r1" }, Host.Events.Where(e => e.StartsWith("gizmo")));
		Text score = label.GetComponentInChildren<Text>();
		// y is read before waiting, so the later check measures the rise: 55 to 65 units in 0.4 s,
		// while alpha falls to 0.7–0.8.
		float y = score.rectTransform.localPosition.y;

		phone.Wait(0.4f);
		Assert.True(hole == null);
		Assert.True(doll.collider.enabled);
		Assert.InRange(score.rectTransform.localPosition.y - y, 55, 65);
		Assert.InRange(score.color.a, 0.7f, 0.8f);
		// Once the player is deactivated, the flash stops changing scale and the ragdoll's
		// collider turns off, while the spinner keeps turning.
		GamePlay.playerStatus = PlayerStatus.deActived;
		Vector3 flashScale = flash.transform.localScale;
		phone.Wait(0.2f);
		Assert.Equal(flashScale, flash.transform.localScale);
		// 74 = 2 + 36 × 2: the spinner gained 72 degrees over the 0.6 s of waits.
		Assert.Equal(74, spin.transform.eulerAngles.y, 3);
		Assert.False(doll.collider.enabled);
		phone.Wait(1.2f);
		// By 1.8 s the score label has destroyed itself. The ragdoll outlives it but is gone by
		// 3.1 s.
		Assert.True(label == null);
		Assert.False(doll == null);
		phone.Wait(1.3f);
		Assert.True(doll == null);
	}
}
