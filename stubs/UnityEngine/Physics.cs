// Stand-in for Unity's engine API: physics types that hold values; there is no physics engine, rays hit nothing.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit); }
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public RigidbodyInterpolation interpolation { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Any collider type that does not override this gives a zero-size box at its transform's
		/// position, where Unity gives the collider's real world-space bounds.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		public Vector3 center { get; set; }
		public override Bounds bounds { get { return Rendering.WorldBox(transform, center, size); } }
	}

	public class WheelCollider : Collider
	{
		public float motorTorque { get; set; }
		public float brakeTorque { get; set; }
		public float steerAngle { get; set; }
		/// <summary>
		/// Always 0 here because nothing turns the wheels; Unity reports the wheel's simulated
		/// rotation speed.
		/// </summary>
		public float rpm { get { return 0; } }
		public float radius { get; set; } = 0.5f;
		public float suspensionDistance { get; set; } = 0.3f;
		public Vector3 center { get; set; }
		/// <summary>
		/// The pose here leaves out suspension travel and the wheel's spin, both of which Unity's
		/// pose includes.
		/// </summary>
		public void GetWorldPose(out Vector3 pos, out Quaternion quat)
		{
			pos = transform.TransformPoint(center);
			quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
		}
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody { get; set; }
	}

	public class Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
