// Stand-in for the engine's frame loop. This class is the stand-in's own: the engine has no such call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Runs one frame: FixedUpdate, then Update, on each active and enabled behaviour; then the
		/// coroutines that wait for the next frame; then those that wait for the end of this one.
		/// </summary>
		public static void RunFrame()
		{
			SendToActive("FixedUpdate");
			SendToActive("Update");
			ResumeCoroutines(false);
			ResumeCoroutines(true);
			Time.frameCount++;
		}

		/// <summary>
		/// Calls the named message on the target, whatever its access, as the engine does.
		/// </summary>
		internal static void Send(object target, string message)
		{
			MethodInfo method = target.GetType().GetMethod(message,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static void SendToActive(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf)
					Send(behaviour, message);
		}

		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
				foreach (IEnumerator routine in behaviour.coroutines.ToArray())
					if (behaviour.coroutines.Contains(routine) && (routine.Current is WaitForEndOfFrame) == endOfFrame &&
					    !routine.MoveNext())
						behaviour.coroutines.Remove(routine);
		}

		private static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject gameObject in GameObject.All.ToArray())
				foreach (Component component in gameObject.components.ToArray())
					if (component is MonoBehaviour)
						yield return (MonoBehaviour)component;
		}
	}
}
