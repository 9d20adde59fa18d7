// Stand-in for UnityEngine's physics and navigation: box colliders (a capsule or sphere by its bounds),
// nearest-hit raycasts, trigger enter/stay/exit, rigidbody velocity with AddForce and gravity, and a
// NavMeshAgent that walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual Vector3 LocalSize => Vector3.one;
		public Bounds bounds
		{
			get
			{
				Vector3 c = transform.TransformPoint(LocalCenter);
				Vector3 e = Vector3.Scale(LocalSize, transform.lossyScale) * 0.5f;
				Quaternion q = transform.rotation;
				Vector3 ax = q * Vector3.right, ay = q * Vector3.up, az = q * Vector3.forward;
				Vector3 w = new Vector3(
					Math.Abs(ax.x * e.x) + Math.Abs(ay.x * e.y) + Math.Abs(az.x * e.z),
					Math.Abs(ax.y * e.x) + Math.Abs(ay.y * e.y) + Math.Abs(az.y * e.z),
					Math.Abs(ax.z * e.x) + Math.Abs(ay.z * e.y) + Math.Abs(az.z * e.z));
				return new Bounds(c, w * 2);
			}
		}
		public bool Raycast(Ray r, out RaycastHit hit, float dist) => Physics.HitCollider(this, r, dist, out hit);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize => size;
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f, height = 2;
		internal override Vector3 LocalCenter => center;
		internal override Vector3 LocalSize { get { Vector3 s = Vector3.one * radius * 2; s.y = Math.Max(height, radius * 2); return s; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		/// <summary>
		/// Treats the body as having a mass of one; Unity's default force mode divides the force by
		/// the rigidbody's mass before applying it over the fixed step.
		/// </summary>
		public void AddForce(Vector3 f) => velocity += f * Time.fixedDeltaTime;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live() => World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

		internal static bool HitCollider(Collider c, Ray r, float max, out RaycastHit hit)
		{
			hit = default;
			Bounds b = c.bounds;
			if (!b.IntersectRay(r, out float d) || d > max) return false;
			Vector3 p = r.GetPoint(d), rel = p - b.center, e = b.extents;
			int axis = 0; float best = -1;
			for (int i = 0; i < 3; i++) { float v = e[i] > 0 ? Math.Abs(rel[i]) / e[i] : 0; if (v > best) { best = v; axis = i; } }
			Vector3 n = Vector3.zero; n[axis] = Math.Sign(rel[axis]) == 0 ? 1 : Math.Sign(rel[axis]);
			hit = new RaycastHit { point = p, normal = n, distance = d, collider = c };
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float dist = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default; bool any = false;
			foreach (Collider c in Live())
			{
				// Layer 2 is skipped even when the mask names it; in Unity only the default mask
				// leaves it out.
				if (c.gameObject.layer == 2 || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (HitCollider(c, ray, dist, out RaycastHit h) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float dist = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, dir), out hit, dist, layerMask);

		/// One frame of physics: rigidbodies and agents move, then triggers are told what they overlap.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (rb.destroyed) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				// Bodies move once per rendered frame by deltaTime and pass through colliders;
				// Unity steps them at the fixed rate and resolves collisions.
				rb.transform.position += rb.velocity * dt;
			}
			foreach (NavMeshAgent a in World.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList()) a.Step(dt);
			var live = Live().ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider t in live.Where(c => c.isTrigger))
				foreach (Collider o in live)
					if (o != t && o.gameObject != t.gameObject && !(o.isTrigger && now.Contains((o, t))) && t.bounds.Intersects(o.bounds)) now.Add((t, o));
			foreach (var (t, o) in now)
			{
				string m = touching.Contains((t, o)) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(t, o, m);
			}
			foreach (var (t, o) in touching.Where(p => !now.Contains(p)).ToList()) if (live.Contains(t) && live.Contains(o)) Tell(t, o, "OnTriggerExit");
			touching = now;
		}
		static void Tell(Collider t, Collider o, string m)
		{
			if (t != null && o != null) World.Send(t.gameObject, m, o, true);
			if (t != null && o != null) World.Send(o.gameObject, m, t, true);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		Vector3 dest;
		bool hasDest, stopped;
		public float remainingDistance => hasDest ? Vector3.Distance(Flat(transform.position), Flat(dest)) : 0;
		static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
		public bool SetDestination(Vector3 p) { dest = p; hasDest = true; return true; }
		public void Stop(bool stopUpdates) { stopped = true; }
		public void Resume() { stopped = false; }
		internal void Step(float dt)
		{
			if (!enabled || stopped || !hasDest || destroyed) return;
			Vector3 to = Flat(dest) - Flat(transform.position);
			float left = to.magnitude;
			if (left <= Math.Max(stoppingDistance, 1e-4f)) return;
			float step = Math.Min(speed * dt, left);
			transform.position += to / left * step;
			transform.rotation = Quaternion.LookRotation(to);
		}
	}
}
