// Stand-in for the Unity engine (UnityEngine): sphere and box colliders, trigger events
// (OnTriggerEnter/Exit sent to both objects when two colliders start or stop overlapping) and
// Physics.Raycast against the nearest collider within a layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		internal bool Takes { get { return enabled && !_destroyed && gameObject.activeInHierarchy; } }

		// the collider as a world box (centre, half extents) or sphere (centre, radius)
		internal abstract Vector3 WorldCenter { get; }
		internal abstract Vector3 HalfExtents { get; }
		internal abstract bool IsSphere { get; }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal float WorldRadius
		{
			get { var s = Abs(transform.lossyScale); return radius * Math.Max(s.x, Math.Max(s.y, s.z)); }
		}

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal override Vector3 HalfExtents { get { float r = WorldRadius; return new Vector3(r, r, r); } }
		internal override bool IsSphere { get { return true; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		// axis-aligned: the object's scale applied, its rotation about y taken as a turn of the box's footprint
		internal override Vector3 HalfExtents
		{
			get
			{
				// Rotated boxes are thus tested as the axis-aligned box around them, which is
				// larger than Unity's exact rotated box for turns that are not multiples of 90
				// degrees.
				Vector3 h = Abs(Vector3.Scale(size, transform.lossyScale)) / 2;
				Quaternion r = transform.rotation;
				Vector3 ax = Abs(r * new Vector3(h.x, 0, 0)), ay = Abs(r * new Vector3(0, h.y, 0)), az = Abs(r * new Vector3(0, 0, h.z));
				return ax + ay + az;
			}
		}
		internal override bool IsSphere { get { return false; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct LayerMask
	{
		static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		public static implicit operator int(LayerMask m) { return m.value; }

		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		// the layer's number; the host names new layers (e.g. "Building", "Screen") by asking for them
		public static int NameToLayer(string name)
		{
			// Unlike Unity, which returns -1 for an unknown name, an unknown name is appended here
			// and given the next number.
			int i = _names.IndexOf(name);
			if (i < 0) { _names.Add(name); i = _names.Count - 1; }
			return i;
		}

		public static int GetMask(params string[] names)
		{
			int mask = 0;
			foreach (var n in names) mask |= 1 << NameToLayer(n);
			return mask;
		}
	}

	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { _touching.Clear(); }

		internal static void Forget(Collider c) { _touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); }

		static List<Collider> AllColliders()
		{
			var list = new List<Collider>();
			var stack = new Stack<Transform>();
			foreach (var r in Engine.Roots) stack.Push(r.transform);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (var c in t.gameObject._components) if (c is Collider col && col.Takes) list.Add(col);
				foreach (var ch in t._children) stack.Push(ch);
			}
			return list;
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
			if (a.IsSphere && b.IsSphere)
			{
				float r = a.HalfExtents.x + b.HalfExtents.x;
				return (ca - cb).sqrMagnitude <= r * r;
			}
			if (a.IsSphere || b.IsSphere)
			{
				Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
				Vector3 sc = s.WorldCenter, bc = box.WorldCenter, h = box.HalfExtents;
				Vector3 d = sc - bc;
				Vector3 closest = new Vector3(Math.Max(-h.x, Math.Min(h.x, d.x)), Math.Max(-h.y, Math.Min(h.y, d.y)), Math.Max(-h.z, Math.Min(h.z, d.z)));
				float r = s.HalfExtents.x;
				return (d - closest).sqrMagnitude <= r * r;
			}
			Vector3 ha = a.HalfExtents, hb = b.HalfExtents, dd = Collider.Abs(ca - cb);
			return dd.x <= ha.x + hb.x && dd.y <= ha.y + hb.y && dd.z <= ha.z + hb.z;
		}

		// once a frame: OnTriggerEnter for pairs that began to overlap, OnTriggerExit for those that stopped
		internal static void UpdateTriggers()
		{
			// Any two overlapping colliders on different objects get messages here, while Unity
			// sends trigger messages only when one of them is a trigger and a Rigidbody is
			// involved.
			var all = AllColliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject) continue;
					if (Overlap(a, b)) now.Add(Tuple.Create(a, b));
				}
			var entered = new List<Tuple<Collider, Collider>>();
			foreach (var p in now) if (!_touching.Contains(p)) entered.Add(p);
			var exited = new List<Tuple<Collider, Collider>>();
			foreach (var p in _touching) if (!now.Contains(p)) exited.Add(p);
			_touching.Clear();
			_touching.UnionWith(now);
			foreach (var p in entered) Notify(p, "OnTriggerEnter");
			foreach (var p in exited) Notify(p, "OnTriggerExit");
		}

		static void Notify(Tuple<Collider, Collider> p, string message)
		{
			if (p.Item1 && p.Item2) p.Item1.gameObject.SendMessage(message, p.Item2, SendMessageOptions.DontRequireReceiver);
			if (p.Item1 && p.Item2) p.Item2.gameObject.SendMessage(message, p.Item1, SendMessageOptions.DontRequireReceiver);
		}

		// the nearest collider hit by the ray within the distance and the layer mask
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			float best = float.PositiveInfinity;
			foreach (var c in AllColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				if (!Hit(ray, c, out t) || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Ray ray, Collider c, out float t)
		{
			// A ray starting inside a collider hits it here, at distance 0 for a box or at the far
			// side for a sphere, whereas Unity's Raycast ignores colliders that contain its
			// origin.
			Vector3 o = ray.origin - c.WorldCenter, d = ray.direction;
			t = 0;
			if (c.IsSphere)
			{
				float r = c.HalfExtents.x, b = Vector3.Dot(o, d), q = Vector3.Dot(o, o) - r * r, disc = b * b - q;
				if (disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t < 0) t = -b + (float)Math.Sqrt(disc);
				return t >= 0;
			}
			Vector3 h = c.HalfExtents;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) return false; continue; }
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tMin = Math.Max(tMin, Math.Min(t1, t2)); tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMax < Math.Max(tMin, 0)) return false;
			t = Math.Max(tMin, 0);
			return true;
		}
	}
}
