// Stand-in for the engine: whether a renderer uses reflection probes.
namespace UnityEngine.Rendering
{
	public enum ReflectionProbeUsage
	{
		Off
	}
}
