// Stand-in for the Unity engine's physics and cameras, not the engine: there is no solver, a
// Collider is a box at its object's position sized by its localScale, and a camera maps one
// screen pixel to one world unit around its position, looking along +z.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>
		/// The nearest box that the ray enters within maxDistance; a box that holds the origin is
		/// not hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			Vector3 d = direction.normalized;
			foreach (Collider c in PlayerLoop.Active<Collider>())
			{
				Vector3 min = c.min, max = c.max;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				Slab(origin.x, d.x, min.x, max.x, ref near, ref far);
				Slab(origin.y, d.y, min.y, max.y, ref near, ref far);
				Slab(origin.z, d.z, min.z, max.z, ref near, ref far);
				if (near <= far && near >= 0 && near <= hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}

		static void Slab (float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
			{
				if (origin < min || origin > max) near = float.PositiveInfinity;
				return;
			}
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal System.Collections.Generic.HashSet<Collider> inside = new System.Collections.Generic.HashSet<Collider>();

		internal Vector3 min { get { return transform.position - transform.localScale * 0.5f; } }
		internal Vector3 max { get { return transform.position + transform.localScale * 0.5f; } }

		internal bool Overlaps (Collider o)
		{
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
	}

	/// <summary>
	/// Holds the torques and steer angle the game sets; rpm is set by the host, as the engine's
	/// physics would.
	/// </summary>
	public class WheelCollider : Component
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
	}

	public struct WheelHit { }

	public class Collision { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return PlayerLoop.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }

		Vector3 corner { get { return transform.position - new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }

		public Vector3 ScreenToWorldPoint (Vector3 position) { return position + corner; }

		public Vector3 WorldToScreenPoint (Vector3 position) { return position - corner; }

		public Ray ScreenPointToRay (Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward); }
	}
}
