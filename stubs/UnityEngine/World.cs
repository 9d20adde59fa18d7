// Stand-in for the Unity player loop: the one static world of objects, the frame loop (input,
// OnMouse*, Start/Update, coroutines, physics, LateUpdate, OnGUI, destroys, scene loads),
// Instantiate and message dispatch. The host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingLevel;
		static int building;
		static readonly List<MonoBehaviour> asleep = new List<MonoBehaviour>();

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToList()) g.destroyed = true;
			foreach (GameObject g in objects) foreach (Component c in g.components) c.destroyed = true;
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); asleep.Clear();
			pendingLevel = null; building = 0;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			if (methodCache.TryGetValue((t, name, args), out MethodInfo m)) return m;
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type x = t; x != null && m == null; x = x.BaseType)
			{
				var all = x.GetMethods(f).Where(mi => mi.Name == name && !mi.IsGenericMethodDefinition).ToList();
				m = all.FirstOrDefault(mi => mi.GetParameters().Length == args) ?? (args == 1 ? null : all.FirstOrDefault(mi => mi.GetParameters().Length == 1));
				if (m == null && args == 1) m = all.FirstOrDefault(mi => mi.GetParameters().Length == 0);
			}
			return methodCache[(t, name, args)] = m;
		}
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, hasArg ? 1 : 0);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : DefaultOf(m.GetParameters()[0].ParameterType) };
			object r;
			try { r = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
			if (r is IEnumerator e2) StartCoroutine(b, e2);
			return true;
		}
		static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
		internal static bool Send(GameObject g, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.destroyed) any |= Call(b, name, arg, hasArg && arg != null);
			return any;
		}

		// ---- lifecycle ----
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (building > 0) asleep.Add(b);
				else if (c.gameObject.activeInHierarchy) Awaken(b);
			}
		}
		static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Call(b, "Awake");
		}
		internal static void Wake(GameObject g)
		{
			if (building > 0 || !g.activeInHierarchy) return;
			foreach (Transform t in g.transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Awaken(b);
		}
		internal static void BeginBuild() => building++;
		internal static void EndBuild()
		{
			if (--building > 0) return;
			var list = asleep.ToList(); asleep.Clear();
			foreach (MonoBehaviour b in list) if (b.gameObject.activeInHierarchy) Awaken(b);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}
		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-5f;
				case WWW w: return w.isDone;
				// Any other yield value, a yielded Coroutine included, resumes on the next frame;
				// Unity waits for a yielded Coroutine to finish first.
				default: return true;
			}
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (Ready(c)) Step(c);
			}
		}
		internal static void StopCoroutinesOf(GameObject g) => coroutines.RemoveAll(c => c.owner.transform.IsChildOf(g.transform));

		// ---- destroy ----
		internal static void ScheduleDestroy(Object o, float t) => destroys.Add((o, Time.time + t));
		/// <summary>
		/// No OnDestroy message is sent to scripts here, unlike Unity.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		// ---- instantiate ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			BeginBuild();
			GameObject copy = Clone(src, null, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (var (a, b) in pairs) CopyFields(a, b, map);
			if (pos.HasValue) copy.transform.position = pos.Value;
			if (rot.HasValue) copy.transform.rotation = rot.Value;
			// A root overlay canvas lays its rect over the screen, wherever it is made.
			if (copy.transform is RectTransform crt && copy.GetComponent<Canvas>() != null) { crt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0); crt.sizeDelta = new Vector2(Screen.width, Screen.height); }
			EndBuild();
			return original is GameObject ? copy : (Object)map[original];
		}
		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = src.tag, layer = src.layer };
			if (!src.activeSelf) g.SetActive(false);
			map[src] = g; map[src.transform] = g.transform;
			pairs.Add((src.transform, g.transform));
			if (parent != null) g.transform.SetParent(parent, false);
			foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = g.AddComponent(c.GetType());
				map[c] = n; pairs.Add((c, n));
			}
			foreach (Transform child in src.transform.children.ToList()) Clone(child.gameObject, g.transform, map, pairs);
			return g;
		}
		static void CopyFields(Component a, Component b, Dictionary<Object, Object> map)
		{
			if (a is Transform ta) { var tb = (Transform)b; tb.localPosition = ta.localPosition; tb.localRotation = ta.localRotation; tb.localScale = ta.localScale; }
			if (a is Behaviour ba) ((Behaviour)b).enabled = ba.enabled;
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// Copies every writable field of the script, private and non-serialized ones too,
			// where Unity copies only serialized fields; a List or other non-array collection ends
			// up shared by both objects, while Unity gives the clone its own copy of a serialized
			// list.
			for (Type t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != null; t = t.BaseType)
				foreach (FieldInfo fi in t.GetFields(f))
				{
					if (fi.IsInitOnly) continue;
					object v = fi.GetValue(a);
					if (v is Object o && map.TryGetValue(o, out Object m)) v = m;
					else if (v is Array arr && !(v is string))
					{
						var na = (Array)arr.Clone();
						for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						v = na;
					}
					fi.SetValue(b, v);
				}
		}

		// ---- frame ----
		internal static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			MouseEvents.Process();
			StartAll();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			RunCoroutines();
			// Physics runs once here, after Update and coroutines, and no FixedUpdate is called;
			// Unity steps physics at its fixed rate before Update.
			Physics.Step();
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, "LateUpdate");
			GUI.BeginFrame();
			GUI.drawing = true;
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy) Call(b, "OnGUI");
			GUI.drawing = false;
			foreach (var d in destroys.ToList())
				if (Time.time >= d.at - 1e-5f) { destroys.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
			if (pendingLevel != null) LoadNow();
		}
		// Every script enabled by now starts before any Update of the frame, as in Unity.
		static void StartAll()
		{
			foreach (MonoBehaviour b in behaviours.ToList())
				if (!b.destroyed && b.enabled && b.awoken && !b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}
		internal static void LoadNow()
		{
			string level = pendingLevel; pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			destroys.RemoveAll(d => d.obj.destroyed);
			Application.loadedLevelName = level;
			Application.loadedLevel = sceneOrder.IndexOf(level);
			Host.Print("-- scene " + level + " loaded");
			int n = destroys.Count;
			BeginBuild();
			try { if (scenes.TryGetValue(level, out Action build)) build(); }
			finally { EndBuild(); }
			// What destroyed itself in its Awake is gone, and the scene has started, before anything draws or is touched.
			foreach (var d in destroys.Skip(n).Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
			StartAll();
		}
	}
}
