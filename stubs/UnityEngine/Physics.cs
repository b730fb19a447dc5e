// Stand-in for the game engine's physics types (UnityEngine). Nothing is simulated: what the
// physics would produce (velocity, what a wheel touches, collisions) is plain data that whoever
// plays the engine sets.
namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public enum RigidbodyConstraints { FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force / mass;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float brakeTorque;
		public float motorTorque;
		public float steerAngle;
		public float rpm;
		/// <summary>The stand-in's own member: the collider this wheel rests on, or null in the air.</summary>
		public Collider ground;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { collider = ground };
			return ground;
		}
	}

	public struct RaycastHit
	{
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	/// <summary>What the engine hands OnCollisionEnter: the other object, the contacts and the
	/// relative velocity.</summary>
	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
		public Vector3 relativeVelocity;
	}

	public enum ConfigurableJointMotion { Locked, Limited, Free }

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
	}
}
