namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Base of the serializer of the obscured type T.
	/// </summary>
	public abstract class SerializerBase<T>
	{
	}
}
