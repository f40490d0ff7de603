// Stand-in for the Unity engine (not Unity itself): plain physics. A collider is an axis-aligned box centred on
// its object; a rigidbody has velocity and gravity, stops falling on top of a solid collider below it, and a
// new overlap tells the scripts of both objects through OnTriggerEnter or OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal Vector3? lastMin, lastMax;
		internal Vector3 min => transform.position - size / 2;
		internal Vector3 max => transform.position + size / 2;
		internal override Component CloneTo(GameObject go)
		{
			Collider c = (Collider)base.CloneTo(go);
			c.lastMin = c.lastMax = null;
			return c;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		/// <summary>A force acts over one physics step of 0.02 s.</summary>
		const float Step = 0.02f;
		public void AddRelativeForce(Vector3 force) => velocity += transform.rotation * force / mass * Step;
		/// <summary>
		/// The position is ignored, so only velocity changes; Unity also adds the torque a force
		/// applied away from the centre of mass gives.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force / mass * Step;
	}

	/// <summary>
	/// Carries only the other object; Unity's Collision also reports the collider, the contact
	/// points and the relative velocity.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		const float Gap = 1e-3f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() => Engine.objects.Where(o => o.own).Select(o => o.collider).Where(c => c != null).ToArray();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance);

		/// <summary>The nearest active collider, triggers too, but not one that holds the ray's origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			Vector3 n = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, d = { n.x, n.y, n.z };
			foreach (Collider c in Colliders())
			{
				float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
				if (Enumerable.Range(0, 3).All(i => o[i] >= lo[i] && o[i] <= hi[i])) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
						continue;
					}
					float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far)
				{
					hitInfo.collider = c;
					hitInfo.distance = distance = near;
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Reset() => touching.Clear();

		internal static void Step(float dt)
		{
			Collider[] all = Colliders();
			foreach (GameObject o in Engine.objects.Where(o => o.own && o.rigidbody != null).ToArray())
			{
				Rigidbody body = o.rigidbody;
				if (body.useGravity) body.velocity.y -= 9.81f * dt;
				Vector3 p = o.transform.position + body.velocity * dt;
				Collider c = o.collider;
				if (c != null && !c.isTrigger && body.velocity.y <= 0)
				{
					float half = c.size.y / 2, bottom = p.y - half, before = o.transform.position.y - half;
					foreach (Collider g in all)
						if (g != c && !g.isTrigger && g.max.y <= before + 0.01f && g.max.y > bottom
							&& p.x - c.size.x / 2 < g.max.x && g.min.x < p.x + c.size.x / 2
							&& p.z - c.size.z / 2 < g.max.z && g.min.z < p.z + c.size.z / 2)
						{
							bottom = g.max.y;
							body.velocity.y = 0;
						}
					p.y = bottom + half;
				}
				o.transform.position = p;
			}

			// A rigidbody's box spans where it was at the last step and where it is now, so fast shells don't pass through.
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || a.gameObject.rigidbody == null && b.gameObject.rigidbody == null || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a, "OnTriggerEnter", b);
						Tell(b, "OnTriggerEnter", a);
					}
					else
					{
						Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			// Only Enter messages are ever sent; unlike Unity, no Stay or Exit message for
			// triggers or collisions reaches the scripts.
			touching = now;
			foreach (Collider c in all)
			{
				c.lastMin = c.min;
				c.lastMax = c.max;
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin = Low(a), amax = High(a), bmin = Low(b), bmax = High(b);
			return amin.x < bmax.x - Gap && bmin.x < amax.x - Gap && amin.y < bmax.y - Gap && bmin.y < amax.y - Gap
				&& amin.z < bmax.z - Gap && bmin.z < amax.z - Gap;
		}
		static Vector3 Low(Collider c) => c.lastMin is Vector3 l && c.gameObject.rigidbody != null ? new Vector3(Math.Min(l.x, c.min.x), Math.Min(l.y, c.min.y), Math.Min(l.z, c.min.z)) : c.min;
		static Vector3 High(Collider c) => c.lastMax is Vector3 h && c.gameObject.rigidbody != null ? new Vector3(Math.Max(h.x, c.max.x), Math.Max(h.y, c.max.y), Math.Max(h.z, c.max.z)) : c.max;

		static void Tell(Collider c, string message, object arg)
		{
			foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (c.gameObject.own && !c.gameObject.destroyed) Engine.Send(b, message, arg);
		}
	}
}
