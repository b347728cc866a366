// Stand-in for the engine: the platforms a player runs on.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer,
		WebGLPlayer
	}
}
