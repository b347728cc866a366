namespace CodeStage.AntiCheat.Common
{
	/// <summary>
	/// Names and numbers the detectors share.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// The short name that log prefixes and service object names start with.
		/// </summary>
		internal const string PluginNameShort = "ACTk";
		internal const string COMPONENTS_MENU_NAME = PluginNameShort + "/";
		internal const string DOCS_URL_WALLHACK_DETECTOR = "http://plugin-vendor.example/docs/wallhack-detector";

		/// <summary>
		/// The engine's built-in Ignore Raycast layer.
		/// </summary>
		internal const int LAYER_IGNORE_RAYCAST = 2;
	}
}
