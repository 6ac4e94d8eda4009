// Stand-in for Unity's physics API: colliders as boxes (their bounds), real ray and sphere casts against them; Rigidbody holds the data the host sets (no simulation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>The collider's shape: a unit box scaled by the transform.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return Physics.Cast(this, ray, 0, maxDistance, false, ref hitInfo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
	}

	/// <summary>A contact, made by the host when it delivers OnCollisionEnter.</summary>
	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		private static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (ignore) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }
			else { ignored.Remove(Tuple.Create(a, b)); ignored.Remove(Tuple.Create(b, a)); }
		}
		public static bool GetIgnoreCollision(Collider a, Collider b) { return ignored.Contains(Tuple.Create(a, b)); }
		internal static void Reset() { ignored.Clear(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return First(CastAll(ray, 0, maxDistance, layerMask, false), out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return First(CastAll(new Ray(origin, direction), radius, maxDistance, layerMask, false), out hitInfo);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			return CastAll(new Ray(origin, direction), radius, maxDistance, DefaultRaycastLayers, true);
		}

		private static bool First(RaycastHit[] hits, out RaycastHit hit)
		{
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		/// <summary>Hits nearest first; a sphere is swept as the ray against each box grown by the radius. Colliders the cast starts inside count only for SphereCastAll (distance 0), as in Unity.</summary>
		private static RaycastHit[] CastAll(Ray ray, float radius, float maxDistance, int layerMask, bool overlapsCount)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					var hit = new RaycastHit();
					if (c is Collider && !c.destroyed && Cast((Collider)c, ray, radius, maxDistance, overlapsCount, ref hit)) hits.Add(hit);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		internal static bool Cast(Collider c, Ray ray, float radius, float maxDistance, bool overlapsCount, ref RaycastHit hit)
		{
			if (!c.enabled) return false;
			Bounds b = c.bounds;
			b.Expand(radius * 2);
			float distance;
			if (!b.IntersectRay(ray, out distance) || distance > maxDistance) return false;
			if (b.Contains(ray.origin))
			{
				if (!overlapsCount) return false;
				hit = new RaycastHit { collider = c, distance = 0, point = Vector3.zero, normal = -ray.direction };
				return true;
			}
			Vector3 p = ray.GetPoint(distance);
			// The hit point is the point of the collider's box nearest to where the ray enters the
			// grown box, and the normal is always the reversed ray direction. Unity reports the
			// point on the collider's surface and that surface's normal.
			hit = new RaycastHit { collider = c, distance = distance, point = c.bounds.ClosestPoint(p), normal = -ray.direction };
			return true;
		}
	}
}
