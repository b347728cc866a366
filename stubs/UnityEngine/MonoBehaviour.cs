// Stand-in for the engine: a script component; EngineLoop runs its updates and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>
		/// Runs the routine to its first yield at once; EngineLoop resumes it from there.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add(routine);
		}

		public void StopAllCoroutines()
		{
			coroutines.Clear();
		}

		internal override void OnDestroyed()
		{
			base.OnDestroyed();
			coroutines.Clear();
		}
	}
}
