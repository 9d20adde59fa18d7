// Stand-in for the iTween tweening plugin: each tween is an iTween component on the tweened object
// that advances with Time.deltaTime and, at its end, sends `oncomplete` (with `oncompleteparams`) to
// `oncompletetarget`, by default the tweened object. Hash lower-cases the keys.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The keys delay, speed, looptype and islocal are never read. So a tween here starts at once and
/// runs once, and MoveTo and RotateTo always work in world space, unlike iTween, which honours
/// those keys.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these twelve curves are known. iTween itself also has others, such as spring, punch,
	/// easeInQuad and easeInExpo, and a string naming one of them makes Enum.Parse throw here.
	/// </summary>
	public enum EaseType { easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeOutExpo, linear, easeOutBounce, easeInBack, easeOutBack, easeInOutBack, easeOutElastic }

	public bool isRunning;
	public bool isPaused;
	internal string type;
	Hashtable args;
	float duration, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	Vector3 from, to;
	float fromAlpha, toAlpha;
	Action<Vector3> write;

	public static Hashtable Hash(params object[] pairs)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i].ToString().ToLowerInvariant()] = pairs[i + 1];
		return h;
	}
	static float F(object o) => Convert.ToSingle(o);

	static iTween Launch(GameObject target, Hashtable args, string type)
	{
		foreach (iTween old in target.GetComponents<iTween>().Where(t => t.type == type)) old.Dispose();
		var tw = target.AddComponent<iTween>();
		tw.type = type;
		tw.args = args;
		tw.duration = args.ContainsKey("time") ? F(args["time"]) : 1;
		// A string easetype is matched case-insensitively. Any other value, or no value, keeps
		// easeOutExpo, as in iTween.
		if (args["easetype"] is EaseType e) tw.ease = e;
		else if (args["easetype"] is string s) tw.ease = (EaseType)Enum.Parse(typeof(EaseType), s, true);
		tw.isRunning = true;
		return tw;
	}
	static Vector3 Target(Hashtable a, string key, Vector3 current)
	{
		Vector3 v = current;
		if (a[key] is Vector3 p) v = p;
		if (a.ContainsKey("x")) v.x = F(a["x"]);
		if (a.ContainsKey("y")) v.y = F(a["y"]);
		if (a.ContainsKey("z")) v.z = F(a["z"]);
		return v;
	}

	/// The Euler angles of `to` taken the short way round from `from`.
	static Vector3 Nearest(Vector3 from, Vector3 to) => new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "move");
		Transform t = target.transform;
		tw.write = v => t.position = v;
		tw.from = t.position;
		tw.to = Target(tw.args, "position", tw.from);
	}
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "scale");
		Transform t = target.transform;
		tw.write = v => t.localScale = v;
		tw.from = t.localScale;
		tw.to = Target(tw.args, "scale", tw.from);
	}
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "rotate");
		Transform t = target.transform;
		tw.from = t.eulerAngles;
		tw.to = Nearest(tw.from, Target(tw.args, "rotation", tw.from));
		tw.write = v => t.eulerAngles = v;
	}
	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "rotate");
		Transform t = target.transform;
		Vector3 amount = Target(tw.args, "amount", Vector3.zero);
		tw.from = t.localEulerAngles;
		tw.to = tw.from + amount * 360;
		tw.write = v => t.localEulerAngles = v;
	}
	public static void LookTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "rotate");
		Transform t = target.transform;
		object look = tw.args["looktarget"];
		Vector3 point = look is Vector3 lv ? lv : t.position + t.forward;
		tw.from = t.eulerAngles;
		tw.to = Nearest(tw.from, point == t.position ? tw.from : Quaternion.LookRotation(point - t.position).eulerAngles);
		tw.write = v => t.eulerAngles = v;
	}
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "shake");
		Transform t = target.transform;
		tw.from = t.localPosition;
		tw.to = Target(tw.args, "amount", Vector3.zero);
		tw.write = v => t.localPosition = v;
	}
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, "fade");
		tw.toAlpha = tw.args.ContainsKey("alpha") ? F(tw.args["alpha"]) : 0;
		tw.fromAlpha = Alpha(target);
	}
	static float Alpha(GameObject g)
	{
		if (g.GetComponent<GUITexture>() is GUITexture gt) return gt.color.a;
		if (g.GetComponent<Graphic>() is Graphic gr) return gr.color.a;
		if (g.GetComponent<GUIText>() is GUIText tx) return tx.material.color.a;
		if (g.GetComponent<Renderer>() is Renderer r) return r.material.color.a;
		return 1;
	}
	static void SetAlpha(GameObject g, float a)
	{
		if (g.GetComponent<GUITexture>() is GUITexture gt) { Color c = gt.color; c.a = a; gt.color = c; }
		else if (g.GetComponent<Graphic>() is Graphic gr) { Color c = gr.color; c.a = a; gr.color = c; }
		else if (g.GetComponent<GUIText>() is GUIText tx) { Color c = tx.material.color; c.a = a; tx.material.color = c; }
		else if (g.GetComponent<Renderer>() is Renderer r) { Color c = r.material.color; c.a = a; r.material.color = c; }
	}

	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Dispose(); }
	public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.isPaused = false; }
	void Dispose() { isRunning = false; Destroy(this); }

	void Update()
	{
		if (!isRunning || isPaused) return;
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = Ease(ease, p);
		if (type == "shake")
		{
			if (p >= 1) write(from);
			else { float k = 1 - p; write(from + new Vector3(UnityEngine.Random.Range(-to.x, to.x) * k, UnityEngine.Random.Range(-to.y, to.y) * k, UnityEngine.Random.Range(-to.z, to.z) * k)); }
		}
		else if (type == "fade") SetAlpha(gameObject, fromAlpha + (toAlpha - fromAlpha) * e);
		else write(from + (to - from) * e);
		if (p < 1) return;
		isRunning = false;
		Destroy(this);
		if (args["oncomplete"] is string method)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			if (args.ContainsKey("oncompleteparams")) receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			else receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Ease(EaseType t, float p)
	{
		const float s = 1.70158f;
		switch (t)
		{
			case EaseType.easeOutQuad: return -p * (p - 2);
			case EaseType.easeInOutQuad: return p < 0.5f ? 2 * p * p : -1 + (4 - 2 * p) * p;
			case EaseType.easeInSine: return 1 - Mathf.Cos(p * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(p * Mathf.PI / 2);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * p) - 1);
			case EaseType.easeOutExpo: return p >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * p);
			case EaseType.easeInBack: return p * p * ((s + 1) * p - s);
			case EaseType.easeOutBack: { float q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
			case EaseType.easeInOutBack: { float s2 = s * 1.525f; float q = p * 2; if (q < 1) return 0.5f * q * q * ((s2 + 1) * q - s2); q -= 2; return 0.5f * (q * q * ((s2 + 1) * q + s2) + 2); }
			case EaseType.easeOutBounce: return Bounce(p);
			case EaseType.easeOutElastic: return p <= 0 ? 0 : p >= 1 ? 1 : Mathf.Pow(2, -10 * p) * Mathf.Sin((p * 10 - 0.75f) * (2 * Mathf.PI / 3)) + 1;
			default: return p;
		}
	}
	static float Bounce(float p)
	{
		if (p < 1 / 2.75f) return 7.5625f * p * p;
		if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
		if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
		p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
	}
}
