// Stand-in for the engine: what the colliders share; the stand-in simulates no physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
}
