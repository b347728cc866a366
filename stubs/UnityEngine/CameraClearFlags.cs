// Stand-in for the engine: what a camera clears to.
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		SolidColor
	}
}
