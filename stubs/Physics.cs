// Stand-in for Unity's physics components: the data that the scripts set and read, bodies that
// move by their velocity, and a ray against box colliders. No collision solver.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	/// <summary>An axis-aligned box at its object's place plus center.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>Keeps its values; nothing is simulated.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, rpm;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1;

		/// <summary>A force over one step of a frame.</summary>
		public void AddForce(Vector3 force)
		{
			velocity += force * (Time.frame / mass);
		}
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest running box within the distance that the ray enters; a box that holds
		/// the ray's start is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (BoxCollider box in Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).ToList())
			{
				Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
				float near = 0, far = distance;
				bool inside = true;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float o = Axis(origin, axis), dir = Axis(d, axis), lo = Axis(min, axis), hi = Axis(max, axis);
					inside &= o > lo && o < hi;
					if (System.Math.Abs(dir) < 1e-6f)
					{
						if (o < lo || o > hi)
							far = -1;
						continue;
					}
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (inside || near > far || (found && near >= hitInfo.distance))
					continue;
				found = true;
				hitInfo.distance = near;
				hitInfo.collider = box;
			}
			return found;
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}
}
