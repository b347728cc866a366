using UnityEngine;

namespace CodeStage.AntiCheat.Utils
{
	internal static class InternalUtils
	{
		/// <summary>
		/// True when the scene has a main camera.
		/// </summary>
		internal static bool CanAccessCamera()
		{
			return Camera.main != null;
		}
	}
}
