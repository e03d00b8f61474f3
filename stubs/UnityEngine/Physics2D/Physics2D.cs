// Stand-in for Unity's UnityEngine.Physics2D and RaycastHit2D: gravity, iteration values, rays against collider boxes.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
		public static int velocityIterations { get; set; } = 8;
		public static int positionIterations { get; set; } = 3;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
		}

		// Every enabled collider in the mask whose world box the ray meets, nearest first (triggers included,
		// a ray starting inside a box hits it at distance 0).
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 d = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Engine.Live<Collider2D>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Rigidbody2D rb = c.attachedRigidbody;
				if (rb != null && !rb.simulated) continue;
				Vector2 min, max;
				c.GetBox(out min, out max);
				float t;
				Vector2 n;
				// The ray meets the collider's world axis-aligned box, not its shape, so circles
				// and rotated boxes are hit at their box's edge, unlike Unity, which tests the
				// shape itself.
				if (Hit(origin, d, distance, min, max, out t, out n))
					hits.Add(new RaycastHit2D(c, origin + d * t, n, t));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Hit(Vector2 o, Vector2 d, float length, Vector2 min, Vector2 max, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = -d;
			if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y) return true;
			float near = 0f, far = length;
			for (int axis = 0; axis < 2; axis++)
			{
				float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
				float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
				if (Math.Abs(da) < 1e-9f)
				{
					if (oa < lo || oa > hi) return false;
					continue;
				}
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near)
				{
					near = t1;
					normal = axis == 0 ? new Vector2(-Math.Sign(da), 0f) : new Vector2(0f, -Math.Sign(da));
				}
				far = Math.Min(far, t2);
				if (near > far) return false;
			}
			t = near;
			return true;
		}
	}

	public struct RaycastHit2D
	{
		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
		{
			this.collider = collider;
			this.point = point;
			this.normal = normal;
			this.distance = distance;
		}

		public Collider2D collider { get; private set; }
		public Vector2 point { get; private set; }
		public Vector2 normal { get; private set; }
		public float distance { get; private set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
}
