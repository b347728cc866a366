namespace CodeStage.AntiCheat.Common
{
	/// <summary>
	/// Switches the toolkit's diagnostic logging; off until set.
	/// </summary>
	public static class ACTkDebug
	{
		public static bool Enabled { get; set; }
	}
}
