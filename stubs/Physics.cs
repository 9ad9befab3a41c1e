// Stand-in for the engine's Camera, Ray, RaycastHit, Physics, Collider, BoxCollider, Rigidbody and
// RectTransformUtility. The camera looks straight down; colliders are boxes without rotation. No
// gravity, movement or contact detection: the host passes contacts on with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The first active, enabled Camera whose object is tagged "MainCamera".
		public static Camera main => World.Tree(null, true).Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// A ray from (p.x, camera height, p.y) pointing down.
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), Vector3.down);
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.z);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, ~0);

		// The nearest box the ray enters, among the objects whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			bool found = false;
			foreach (BoxCollider box in Colliders(layerMask))
				if (box.Enter(ray, out float distance) && (!found || distance < nearest) && distance <= nearest)
				{
					nearest = distance;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = box };
					found = true;
				}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			Colliders(layerMask).Where(box => box.Distance(position) <= radius).ToArray();

		static IEnumerable<BoxCollider> Colliders(int layerMask) => World.Tree(null, true)
			.Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled);
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		// The box: size times the scale down its parents, centred on the object.
		void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scaled = Vector3.Scale(size, transform.lossyScale);
			Vector3 half = new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)) / 2;
			min = transform.position - half;
			max = transform.position + half;
		}

		// Whether a ray from outside the box enters it, and how far along.
		internal bool Enter(Ray ray, out float distance)
		{
			Bounds(out Vector3 min, out Vector3 max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis], d = ray.direction[axis];
				if (d == 0)
				{
					if (o < min[axis] || o > max[axis])
						near = float.PositiveInfinity;
					continue;
				}
				float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near >= 0 && near <= far && !float.IsInfinity(near);
		}

		internal float Distance(Vector3 point)
		{
			Bounds(out Vector3 min, out Vector3 max);
			Vector3 outside = new Vector3(Outside(point.x, min.x, max.x), Outside(point.y, min.y, max.y), Outside(point.z, min.z, max.z));
			return outside.magnitude;
		}

		static float Outside(float v, float min, float max) => Math.Max(0, Math.Max(min - v, v - max));
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}
}
