namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Marks a serializer of an obscured type.
	/// </summary>
	public interface ISerializer
	{
	}
}
