// Stand-in for Unity's UnityEngine.Collision2D and ContactPoint2D: what a collision message carries.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(Collider2D self, Collider2D other, Rigidbody2D selfBody, Rigidbody2D otherBody, Vector2 point, Vector2 normal)
		{
			collider = other;
			otherCollider = self;
			rigidbody = otherBody;
			otherRigidbody = selfBody;
			Vector2 v = otherBody != null ? otherBody.velocity : Vector2.zero;
			Vector2 w = selfBody != null ? selfBody.velocity : Vector2.zero;
			relativeVelocity = v - w;
			contacts = new[] { new ContactPoint2D(point, normal, self, other) };
		}

		// The other side: its collider, body, and the GameObject of its body (or of its collider).
		public Collider2D collider { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
		public Collider2D otherCollider { get; private set; }
		public Rigidbody2D otherRigidbody { get; private set; }
		public Vector2 relativeVelocity { get; private set; }
		public ContactPoint2D[] contacts { get; private set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public struct ContactPoint2D
	{
		internal ContactPoint2D(Vector2 point, Vector2 normal, Collider2D self, Collider2D other)
		{
			this.point = point;
			this.normal = normal;
			otherCollider = self;
			collider = other;
		}

		public Vector2 point { get; private set; }
		public Vector2 normal { get; private set; }
		public Collider2D collider { get; private set; }
		public Collider2D otherCollider { get; private set; }
	}
}
