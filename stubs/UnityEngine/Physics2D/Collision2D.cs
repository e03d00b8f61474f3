// Stand-in for Unity's UnityEngine.Collision2D: what a collision message carries.
namespace UnityEngine
{
	public class Collision2D
	{
		internal Collision2D(Collider2D other, Rigidbody2D otherBody)
		{
			collider = other;
			rigidbody = otherBody;
		}

		// The other side: its collider, body, and the GameObject of its body (or of its collider).
		public Collider2D collider { get; private set; }
		public Rigidbody2D rigidbody { get; private set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}
}
