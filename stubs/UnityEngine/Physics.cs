// Stand-in for the Unity engine, not Unity's own code: physics and cameras. Every collider is an
// axis-aligned box centred on its transform; rigidbodies move by their velocity, with no gravity.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Vector3 Size => Vector3.one;

		internal bool Overlaps(Collider other)
		{
			Vector3 apart = transform.position - other.transform.position, reach = (Size + other.Size) / 2;
			return Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal override Vector3 Size => size;
	}

	// Unity's default capsule, radius 0.5 and height 2, as a box.
	public class CharacterController : Collider
	{
		internal override Vector3 Size => new Vector3(1, 2, 1);
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		// One 50 Hz physics step of a 1 kg body.
		public void AddForce(Vector3 force)
		{
			velocity += force * 0.02f;
		}

		public void MovePosition(Vector3 position)
		{
			// The body is placed at once, unlike Unity, which moves it during the next physics
			// step.
			this.position = position;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float distance;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public static class LayerMask
	{
		/// <summary>
		/// Only Default and Ignore Raycast are known here, and every other name gives -1, unlike
		/// Unity, which also returns the indices of its other built-in layers and of layers set up
		/// in the project.
		/// </summary>
		public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? 2 : -1;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		// The nearest enabled collider on any layer but Ignore Raycast; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			foreach (Collider collider in Engine.Colliders())
			{
				if (collider.gameObject.layer == 2)
					continue;
				Vector3 low = collider.transform.position - collider.Size / 2 - origin, high = low + collider.Size;
				float enter = 0, exit = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (low[i] > 0 || high[i] < 0)
							exit = -1;
						continue;
					}
					float near = Math.Min(low[i] / d[i], high[i] / d[i]), far = Math.Max(low[i] / d[i], high[i] / d[i]);
					if (near > enter)
					{
						enter = near;
						axis = i;
					}
					exit = Math.Min(exit, far);
				}
				if (axis < 0 || enter > exit || enter > maxDistance || (hitInfo.collider != null && enter >= hitInfo.distance))
					continue;
				float side = -Math.Sign(d[axis]);
				hitInfo = new RaycastHit { point = origin + d * enter, collider = collider, distance = enter,
					normal = new Vector3(axis == 0 ? side : 0, axis == 1 ? side : 0, axis == 2 ? side : 0) };
			}
			return hitInfo.collider != null;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore)
				Engine.ignored.Add((collider1, collider2));
			else
				Engine.ignored.Remove((collider1, collider2));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.objects)
				{
					Camera camera = o.GetComponent<Camera>();
					if (o.active && o.tag == "MainCamera" && camera != null && camera.enabled)
						return camera;
				}
				return null;
			}
		}

		// Both work from the camera's position along its forward.
		public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + transform.forward * position.z;
		/// <summary>
		/// The viewport point is ignored here, unlike Unity, whose ray passes through that point of
		/// the view.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
	}
}
