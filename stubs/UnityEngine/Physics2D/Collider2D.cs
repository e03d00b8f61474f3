// Stand-in for Unity's UnityEngine.Collider2D, BoxCollider2D and CircleCollider2D: world boxes for overlap tests.
using System;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		[SerializeField] bool m_IsTrigger;
		[SerializeField] Vector2 m_Offset;
		[SerializeField] PhysicsMaterial2D m_Material;

		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }
		public PhysicsMaterial2D sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		// The Rigidbody2D on this object or on the nearest parent.
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Vector2 min, max;
				GetBox(out min, out max);
				return new Bounds(new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, transform.position.z),
					new Vector3(max.x - min.x, max.y - min.y, 0f));
			}
		}

		// World axis-aligned box of the shape.
		internal virtual void GetBox(out Vector2 min, out Vector2 max)
		{
			min = max = transform.TransformPoint(m_Offset);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		/// <summary>
		/// Unity's BoxCollider2D also has edgeRadius, which rounds and grows the box; this stub has
		/// no edge radius, so the box is exactly its size.
		/// </summary>
		[SerializeField] Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size { get { return m_Size; } set { m_Size = value; } }

		internal override void GetBox(out Vector2 min, out Vector2 max)
		{
			min = new Vector2(float.MaxValue, float.MaxValue);
			max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < 4; i++)
			{
				Vector2 local = offset + new Vector2((i & 1) == 0 ? -m_Size.x / 2f : m_Size.x / 2f, (i & 2) == 0 ? -m_Size.y / 2f : m_Size.y / 2f);
				Vector2 p = transform.TransformPoint(local);
				min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
				max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		[SerializeField] float m_Radius = 0.5f;

		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		internal override void GetBox(out Vector2 min, out Vector2 max)
		{
			Vector2 c = transform.TransformPoint(offset);
			Vector3 s = transform.lossyScale;
			float r = m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			min = c - new Vector2(r, r);
			max = c + new Vector2(r, r);
		}
	}
}
