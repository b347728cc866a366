using System;
using System.Collections.Generic;
using UnityEngine;

namespace CodeStage.AntiCheat.Common
{
	/// <summary>
	/// What the detectors share: their state flags and the CheatDetected report.
	/// </summary>
	public abstract class ACTkDetectorBase : MonoBehaviour
	{
		protected bool running;
		protected bool shouldStart;
		protected bool detecting;

		/// <summary>
		/// Raised on each cheat the detector reports.
		/// </summary>
		public event Action CheatDetected;

		protected void OnCheatingDetected()
		{
			if (CheatDetected != null)
				CheatDetected();
		}

		/// <summary>
		/// Logs the filled results, then reports as OnCheatingDetected() does.
		/// </summary>
		protected void OnCheatingDetected(List<DetectionResult> results)
		{
			foreach (DetectionResult result in results)
				if (result.value != null)
					Debug.LogWarning(AntiCheatInfo.LogPrefix + "Detection result: " + result.value);
			OnCheatingDetected();
		}

		/// <summary>
		/// Three empty results for a detector to fill.
		/// </summary>
		protected List<DetectionResult> GetPrepopulatedResult()
		{
			return new List<DetectionResult> { new DetectionResult(), new DetectionResult(), new DetectionResult() };
		}

		protected virtual void OnDestroy()
		{
			OnStopDetection();
		}

		protected abstract void OnStartDetection();
		protected abstract void OnStopDetection();
		protected abstract bool IsDetectionAllowed();
		protected abstract void PerformCheck();
		protected abstract void ResetDetection();
	}
}
