using UnityEngine;

namespace CodeStage.AntiCheat.Utils
{
	internal static class GameObjectExtensions
	{
		/// <summary>
		/// Keeps the object alive across scene loads.
		/// </summary>
		internal static void AddPreventDestruction(this GameObject gameObject)
		{
			Object.DontDestroyOnLoad(gameObject);
		}
	}
}
