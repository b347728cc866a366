using CodeStage.AntiCheat.Common;
using CodeStage.AntiCheat.Utils;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Reports, through CheatDetected, the tampered values that the obscured types find.
	/// </summary>
	public class ObscuredCheatingDetector : ACTkDetectorBase
	{
		internal const string DetectorName = "Obscured Cheating Detector";

		/// <summary>
		/// Single instance of the detector.
		/// </summary>
		public static ObscuredCheatingDetector Instance { get; private set; }

		/// <summary>
		/// True while the detector is in the scene to be notified.
		/// </summary>
		public static bool IsAvailable
		{
			get { return Instance != null; }
		}

		public static bool IsRunning
		{
			get { return IsAvailable && Instance.running; }
		}

		/// <summary>
		/// When set, the first read of an ObscuredBool starts the detector.
		/// </summary>
		public static bool ShouldStart { get; set; }

		/// <summary>
		/// When set, the obscured types keep their plain copy equal to the value they read.
		/// </summary>
		public static bool KeepFakeValueUpdated { get; set; }

		/// <summary>
		/// Adds the detector to the scene on its own kept-alive object, or reuses the one there,
		/// and starts it.
		/// </summary>
		public static void StartDetection()
		{
			if (Instance == null)
			{
				GameObject detectorObject = new GameObject(DetectorName);
				detectorObject.AddPreventDestruction();
				Instance = detectorObject.AddComponent<ObscuredCheatingDetector>();
			}
			Instance.OnStartDetection();
		}

		public static void NotifyAboutCheat()
		{
			if (IsAvailable)
				Instance.NotifyThreatDetected();
		}

		/// <summary>
		/// Reports a tampered value while the detector runs.
		/// </summary>
		public void NotifyThreatDetected()
		{
			if (running)
				OnCheatingDetected();
		}

		protected override void OnStartDetection()
		{
			running = true;
		}

		protected override void OnStopDetection()
		{
			running = false;
		}

		protected override bool IsDetectionAllowed()
		{
			return true;
		}

		protected override void PerformCheck()
		{
		}

		protected override void ResetDetection()
		{
		}
	}
}
