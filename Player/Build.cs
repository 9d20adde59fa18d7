// The host's part of the scenes: Unity builds scenes from its scene files, which are not written
// here; these helpers make the objects, GUITextures and UI elements that the scripts need, and fill
// every art field that a scene leaves unset with a blank placeholder of its type.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	/// A plain object at a world position, under a parent if given, with the components named.
	public static GameObject Obj(string name, Vector3 pos, Transform parent = null, params Type[] components)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.position = pos;
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// A GUITexture at viewport position (x, y), drawn at z, covering the inset in pixels.
	public static GUITexture Gui(string name, float x, float y, float z, Rect inset, bool enabled = true)
	{
		GameObject g = Obj(name, new Vector3(x, y, z));
		g.transform.localScale = Vector3.zero;
		var t = g.AddComponent<GUITexture>();
		t.pixelInset = inset;
		t.texture = Placeholder<Texture2D>(name);
		t.enabled = enabled;
		return t;
	}

	/// A UI element of the overlay canvas, centred at screen pixel (x, y) with the given size.
	public static T Ui<T>(string name, float x, float y, float w, float h, Transform parent) where T : Graphic
	{
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent, false);
		var rt = (RectTransform)g.transform;
		rt.position = new Vector3(x, y, 0);
		rt.sizeDelta = new Vector2(w, h);
		return g.AddComponent<T>();
	}

	/// A UI text.
	public static Text Label(string name, float x, float y, float w, float h, Transform parent, string text = "")
	{
		Text t = Ui<Text>(name, x, y, w, h, parent);
		t.text = text;
		return t;
	}

	/// A UI panel: an empty rect that groups elements.
	public static Transform Panel(string name, float x, float y, Transform parent)
	{
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent, false);
		g.transform.position = new Vector3(x, y, 0);
		((RectTransform)g.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		return g.transform;
	}

	/// A button of the game's ButtonListener kind on a RawImage.
	public static T Button<T>(string name, float x, float y, float w, float h, Transform parent) where T : Component
	{
		RawImage img = Ui<RawImage>(name, x, y, w, h, parent);
		img.texture = Placeholder<Texture2D>(name);
		return img.gameObject.AddComponent<T>();
	}

	/// A prefab: an object kept under an inactive holder, so that its scripts only run in its copies.
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject holder = GameObject.Find("Prefabs") ?? FindInactive("Prefabs");
		if (holder == null) { holder = new GameObject("Prefabs"); holder.SetActive(false); }
		var g = new GameObject(name);
		g.transform.parent = holder.transform;
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}
	static GameObject FindInactive(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.transform.parent == null);

	public static T Placeholder<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static readonly Type[] art = { typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Material), typeof(Sprite), typeof(Font), typeof(Mesh), typeof(AnimationClip), typeof(PhysicMaterial) };

	/// Fills every art field (textures, clips, materials) that the scripts of the scene leave unset
	/// with a blank placeholder named after the field, arrays included.
	public static void FillArt()
	{
		foreach (MonoBehaviour b in Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
			for (Type t = b.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
					{
						if (art.Contains(f.FieldType) && f.GetValue(b) == null)
							f.SetValue(b, Make(f.FieldType, f.Name));
						else if (f.FieldType.IsArray && art.Contains(f.FieldType.GetElementType()))
						{
							var a = (Array)f.GetValue(b);
							if (a == null || a.Length == 0) { a = Array.CreateInstance(f.FieldType.GetElementType(), 3); f.SetValue(b, a); }
							for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Make(f.FieldType.GetElementType(), f.Name + i), i);
						}
					}
				}
	}
	static object Make(Type t, string name) { var o = (UnityEngine.Object)Activator.CreateInstance(t); o.name = name; return o; }
}
