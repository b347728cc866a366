// Stand-in for the engine: a raycast's result.
namespace UnityEngine
{
	public struct RaycastHit
	{
	}
}
