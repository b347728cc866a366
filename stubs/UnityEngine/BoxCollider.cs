// Stand-in for the engine: a box-shaped collider.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
