// Stand-in for Unity's 2D physics step: integrate bodies, then overlap-test collider boxes and send
// OnTrigger*2D / OnCollision*2D Enter, Stay and Exit messages. Bodies pass through each other.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	public static partial class Engine
	{
		sealed class Contact
		{
			public Collider2D A, B;
			public Rigidbody2D BodyA, BodyB;
			public bool Trigger;
		}

		static Dictionary<(int, int), Contact> s_Contacts = new Dictionary<(int, int), Contact>();

		static partial void StepPhysics(float dt)
		{
			foreach (Rigidbody2D rb in Live<Rigidbody2D>())
				if (rb && rb.simulated) rb.Step(dt);


			HashSet<(Rigidbody2D, Rigidbody2D)> joined = new HashSet<(Rigidbody2D, Rigidbody2D)>();
			foreach (Joint2D j in Live<Joint2D>())
			{
				Rigidbody2D own = j.GetComponent<Rigidbody2D>(), other = j.connectedBody;
				if (j.enabled && !j.enableCollision && own != null && other != null)
				{
					joined.Add((own, other));
					joined.Add((other, own));
				}
				// An enabled hinge holds its dynamic body at the connected body (both anchors at the bodies' origins).
				if (j is HingeJoint2D && j.enabled && own && other && own.simulated && !own.isKinematic)
				{
					own.position = other.position;
					own.velocity = other.velocity;
				}
			}

			List<(Collider2D c, Rigidbody2D rb, Vector2 min, Vector2 max)> cols = new List<(Collider2D, Rigidbody2D, Vector2, Vector2)>();
			foreach (Collider2D c in Live<Collider2D>())
			{
				if (!c || !c.enabled) continue;
				Rigidbody2D rb = c.attachedRigidbody;
				if (rb != null && !rb.simulated) continue;
				Vector2 min, max;
				c.GetBox(out min, out max);
				cols.Add((c, rb, min, max));
			}

			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < cols.Count; i++)
				for (int k = i + 1; k < cols.Count; k++)
				{
					var a = cols[i];
					var b = cols[k];
					if (a.rb == null && b.rb == null) continue;
					if (a.rb != null && ReferenceEquals(a.rb, b.rb)) continue;
					if (a.rb != null && b.rb != null && joined.Contains((a.rb, b.rb))) continue;
					// Overlap is tested on the world axis-aligned boxes from GetBox, so a circle
					// or a rotated box touches anything inside its box's corners, unlike Unity,
					// which tests the actual shapes.
					if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y) continue;
					bool trigger = a.c.isTrigger || b.c.isTrigger;
					// Collisions need a dynamic body on one side; triggers only need a body.
					if (!trigger && !Dynamic(a.rb) && !Dynamic(b.rb)) continue;
					now[Key(a.c, b.c)] = new Contact { A = a.c, B = b.c, BodyA = a.rb, BodyB = b.rb, Trigger = trigger };
				}

			Dictionary<(int, int), Contact> before = s_Contacts;
			s_Contacts = now;
			foreach (KeyValuePair<(int, int), Contact> e in before)
			{
				Contact n;
				if (!now.TryGetValue(e.Key, out n) || n.Trigger != e.Value.Trigger)
					Send(e.Value, e.Value.Trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
			}
			foreach (KeyValuePair<(int, int), Contact> e in now)
			{
				Contact o;
				bool stay = before.TryGetValue(e.Key, out o) && o.Trigger == e.Value.Trigger;
				Send(e.Value, (e.Value.Trigger ? "OnTrigger" : "OnCollision") + (stay ? "Stay2D" : "Enter2D"));
			}
		}

		static bool Dynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

		static (int, int) Key(Collider2D a, Collider2D b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		// Each side's collider GameObject, and its body's GameObject when different, gets the other side.
		static void Send(Contact c, string message)
		{
			SendSide(c.A, c.BodyA, c.B, c.BodyB, c, message);
			SendSide(c.B, c.BodyB, c.A, c.BodyA, c, message);
		}

		static void SendSide(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, Contact c, string message)
		{
			if (!self) return;
			object arg = c.Trigger ? (object)other : new Collision2D(other, otherBody);
			GameObject go = self.gameObject;
			if (go.activeInHierarchy) SendMessage(go, message, arg);
			if (selfBody && !ReferenceEquals(selfBody.gameObject, go) && selfBody.gameObject.activeInHierarchy)
				SendMessage(selfBody.gameObject, message, arg);
		}

		static partial void ResetSubsystems()
		{
			s_Contacts.Clear();
			Physics2D.gravity = new Vector2(0f, -9.81f);
			Physics2D.velocityIterations = 8;
			Physics2D.positionIterations = 3;
		}
	}
}
