// Stand-in for the engine: whether a renderer uses light probes.
namespace UnityEngine.Rendering
{
	public enum LightProbeUsage
	{
		Off
	}
}
