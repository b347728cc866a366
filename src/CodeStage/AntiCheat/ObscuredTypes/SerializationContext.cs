namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Handed through every read and write of one serialization.
	/// </summary>
	public class SerializationContext
	{
	}
}
