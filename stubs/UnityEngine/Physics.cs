// Stand-in for the game engine's physics and cameras (UnityEngine). Every collider is a box around
// its transform; queries and triggers work on the boxes' world bounds. Not a physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;
		public Bounds bounds { get { return Physics.Box(transform, center, size); } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		// A ray along the camera's forward from the point one world unit per pixel away from the
		// camera's position, measured from the screen's centre.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = transform.position + transform.right * (p.x - Screen.width / 2f) + transform.up * (p.y - Screen.height / 2f);
			return new Ray(o, transform.forward);
		}
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) yield return (Collider)c;
		}

		// The world box around the corners of a local box.
		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + Vector3.Scale(size / 2, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
				Vector3 w = t.TransformPoint(c);
				for (int k = 0; k < 3; k++) { min[k] = Math.Min(min[k], w[k]); max[k] = Math.Max(max[k], w[k]); }
			}
			return new Bounds((min + max) / 2, max - min);
		}

		internal static bool Overlap(Bounds a, Bounds b)
		{
			for (int k = 0; k < 3; k++) if (a.min[k] >= b.max[k] || b.min[k] >= a.max[k]) return false;
			return true;
		}

		static float Distance(Vector3 p, Bounds b)
		{
			float sum = 0;
			for (int k = 0; k < 3; k++)
			{
				float d = Math.Max(Math.Max(b.min[k] - p[k], p[k] - b.max[k]), 0);
				sum += d * d;
			}
			return (float)Math.Sqrt(sum);
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		// The nearest collider within the distance; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				bool inside = true, miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					inside &= origin[k] > b.min[k] && origin[k] < b.max[k];
					if (Math.Abs(d[k]) < 1e-6f) { miss = origin[k] < b.min[k] || origin[k] > b.max[k]; continue; }
					float t1 = (b.min[k] - origin[k]) / d[k], t2 = (b.max[k] - origin[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || inside || far <= 0 || far < near) continue;
				float t = Math.Max(near, 0);
				if (t <= best) { best = t; hit.collider = c; }
			}
			return hit.collider != null;
		}

		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (Collider c in Colliders()) if (Distance(position, c.bounds) <= radius) return true;
			return false;
		}

		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius)
		{
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				// The distance to a box is convex along the segment: narrow down its least value.
				float lo = 0, hi = 1;
				for (int i = 0; i < 60; i++)
				{
					float m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
					if (Distance(Vector3.Lerp(start, end, m1), b) <= Distance(Vector3.Lerp(start, end, m2), b)) hi = m2;
					else lo = m1;
				}
				if (Distance(Vector3.Lerp(start, end, lo), b) <= radius) return true;
			}
			return false;
		}
	}
}
