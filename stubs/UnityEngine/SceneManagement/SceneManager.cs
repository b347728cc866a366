// Stand-in for the engine: the scene events; the stand-in loads no other scene, so it never raises sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
	}
}
