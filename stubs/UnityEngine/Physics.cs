// Stand-in for the Unity engine's physics (not rebuilt): box colliders, raycasts, rigidbodies
// integrated each fixed step with gravity, and trigger enter messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
				return null;
			}
		}
		internal virtual (Vector3 min, Vector3 max) Granice() { return (transform.position, transform.position); }
		internal bool Radi { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override (Vector3 min, Vector3 max) Granice()
		{
			// The box is axis-aligned: it uses the object's scale but not its rotation. A Unity
			// BoxCollider turns with its object.
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
			return (c - h, c + h);
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Impulse ? force / mass : mode == ForceMode.VelocityChange ? force
				: mode == ForceMode.Acceleration ? force * dt : force * dt / mass;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		/// <summary>
		/// Bodies only gain gravity and move by their velocity. Nothing stops them at a solid
		/// collider, and no drag is applied, while Unity resolves contacts and applies drag.
		/// </summary>
		internal void Korak(float dt)
		{
			if (isKinematic || !gameObject.activeInHierarchy) return;
			if (useGravity) velocity += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			transform.position += velocity * dt;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> dodiri = new HashSet<(Collider, Collider)>();

		static List<Collider> Svi()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Player.objekti)
				foreach (Component c in go.komponente)
					if (c is Collider k && k.Radi) l.Add(k);
			return l;
		}

		/// <summary>The nearest enabled collider of an active object along the ray, within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Svi())
			{
				var (min, max) = c.Granice();
				float t0 = 0, t1 = maxDistance;
				bool pogodak = true;
				for (int i = 0; i < 3 && pogodak; i++)
				{
					float o = i == 0 ? ray.origin.x : i == 1 ? ray.origin.y : ray.origin.z;
					float d = i == 0 ? ray.direction.x : i == 1 ? ray.direction.y : ray.direction.z;
					float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
					// A ray that starts inside a box hits it at distance 0 here. Unity's Raycast
					// does not detect a collider that contains the ray's origin.
					if (Math.Abs(d) < 1e-9f) { pogodak = o >= lo && o <= hi; continue; }
					float a = (lo - o) / d, b = (hi - o) / d;
					t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
					pogodak = t0 <= t1;
				}
				if (pogodak && t0 < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = t0, point = ray.origin + ray.direction * t0 };
			}
			return hitInfo.collider != null;
		}

		internal static void Korak(float dt)
		{
			foreach (GameObject go in Player.objekti.ToArray())
				go.GetComponent<Rigidbody>()?.Korak(dt);
			List<Collider> svi = Svi();
			HashSet<(Collider, Collider)> sada = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < svi.Count; i++)
				for (int j = i + 1; j < svi.Count; j++)
				{
					Collider a = svi[i], b = svi[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || ra == rb) continue;
					var (amin, amax) = a.Granice();
					var (bmin, bmax) = b.Granice();
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					sada.Add((a, b));
					if (dodiri.Contains((a, b))) continue;
					// Only OnTriggerEnter is ever sent. This stub has no OnTriggerStay,
					// OnTriggerExit or OnCollision messages, which Unity sends.
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (a.Radi && b.Radi) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			dodiri.Clear();
			dodiri.UnionWith(sada);
		}
		internal static void Reset() { dodiri.Clear(); gravity = new Vector3(0, -9.81f, 0); }
	}
}
