namespace CodeStage.AntiCheat.Common
{
	/// <summary>
	/// One value a detector reports with a detection; null when it was not filled.
	/// </summary>
	public class DetectionResult
	{
		public object value;
	}
}
