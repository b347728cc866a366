// Stand-in for the engine: a physics body's motion; the stand-in simulates no physics.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}
}
