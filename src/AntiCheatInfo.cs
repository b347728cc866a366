/// <summary>
/// Can be used to obtain some basic info about version, versions check and stuff like this.
/// </summary>
// ReSharper disable once CheckNamespace
public class AntiCheatInfo
{
	/// <summary>
	/// Current plugin version.
	/// </summary>
	public const string Version = "1.6.7";

	/// <summary>
	/// Prepended to every toolkit log message; the trailing space separates it from the text.
	/// </summary>
	public const string LogPrefix = "[ACTk] ";

	/// <summary>
	/// Link to UAS for various calls.
	/// </summary>
	public const string ApiUrl = "http://plugin-vendor.example/uas_files/actk/api/";
}
