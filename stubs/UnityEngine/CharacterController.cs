// Stand-in for the engine: a character's collider.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public bool detectCollisions = true;
	}
}
