// Stand-in for the engine's 3D physics (Rigidbody, SphereCollider, BoxCollider, Physics): bodies
// move by their velocity, overlaps send trigger and collision messages; no rotation, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		internal Vector3 force;

		/// <summary>A force applied over the next step.</summary>
		public void AddForce(Vector3 f) { force += f; }
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 Centre { get { return transform.position + center; } }
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		public abstract Vector3 ClosestPoint(Vector3 point);
		// The distance along the ray to the surface, or a negative value when missed.
		internal abstract float Cast(Ray ray);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		public override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 d = point - Centre;
			return d.magnitude <= radius ? point : Centre + radius * d.normalized;
		}

		internal override float Cast(Ray ray)
		{
			Vector3 o = ray.origin - Centre;
			float b = Vector3.Dot(o, ray.direction), disc = b * b - Vector3.Dot(o, o) + radius * radius;
			float root = disc < 0 ? 0 : (float)Math.Sqrt(disc);
			return disc < 0 || root - b < 0 ? -1 : Math.Max(0, -b - root);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 c = Centre, h = size / 2;
			return new Vector3(Math.Clamp(point.x, c.x - h.x, c.x + h.x), Math.Clamp(point.y, c.y - h.y, c.y + h.y), Math.Clamp(point.z, c.z - h.z, c.z + h.z));
		}

		// Slab test: the ray's entry into the box along each axis.
		internal override float Cast(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			float[] o = Axes(ray.origin), d = Axes(ray.direction), lo = Axes(Centre - size / 2), hi = Axes(Centre + size / 2);
			for (int i = 0; i < 3; i++)
			{
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() { return Object.FindObjectsOfType<Collider>().Where(c => c.Live).ToArray(); }

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider s)
				return Vector3.Distance(b.ClosestPoint(s.Centre), s.Centre) <= s.radius;
			if (b is SphereCollider)
				return Overlap(b, a);
			Vector3 d = a.Centre - b.Centre, e = ((BoxCollider)a).size / 2 + ((BoxCollider)b).size / 2;
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter and OnTriggerExit when a pair with a trigger
		/// starts or stops overlapping, and OnCollisionEnter when a body meets a solid collider.
		/// </summary>
		public static void Simulate(float step)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.velocity += step / body.mass * body.force;
				body.force = Vector3.zero;
				body.transform.position += step * body.velocity;
			}
			Collider[] all = Colliders();
			touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody body = a.GetComponent<Rigidbody>() ?? b.GetComponent<Rigidbody>();
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && body == null || !a.Live || !b.Live)
						continue;
					bool overlap = Overlap(a, b);
					if (overlap == touching.Contains((a, b)))
						continue;
					if (overlap)
						touching.Add((a, b));
					else
						touching.Remove((a, b));
					if (trigger)
					{
						string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
						Engine.Send(a.gameObject, message, b);
						Engine.Send(b.gameObject, message, a);
					}
					else if (overlap)
					{
						// The body steps back out of the contact; the normal points away from the other side.
						body.transform.position -= step * body.velocity;
						Vector3 normal = (a is SphereCollider ? a.Centre - b.ClosestPoint(a.Centre) : a.ClosestPoint(b.Centre) - b.Centre).normalized;
						Engine.Send(a.gameObject, "OnCollisionEnter", Contact(b, normal));
						Engine.Send(b.gameObject, "OnCollisionEnter", Contact(a, -normal));
					}
				}
		}

		static Collision Contact(Collider other, Vector3 normal)
		{
			return new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { normal = normal } } };
		}

		/// <summary>Colliders on the layers of the mask that lie within radius of the point.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();
		}

		/// <summary>The nearest collider along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Colliders())
			{
				float t = c.Cast(ray);
				if (t >= 0 && t < hit.distance)
					hit = new RaycastHit { point = ray.origin + t * ray.direction, distance = t, collider = c };
			}
			return hit.collider != null;
		}
	}
}
