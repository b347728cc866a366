// Stand-in for the engine: a coroutine that yields it resumes at the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame
	{
	}
}
