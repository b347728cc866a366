// Stand-in for the engine: the frame count that EngineLoop raises.
namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
	}
}
