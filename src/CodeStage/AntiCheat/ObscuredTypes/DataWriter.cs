using System.IO;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Writes serialized data to a stream; DataReader reads it back.
	/// </summary>
	public struct DataWriter
	{
		private readonly Stream stream;

		public DataWriter(Stream stream)
		{
			this.stream = stream;
		}

		public void WriteByte(byte value, SerializationContext context)
		{
			stream.WriteByte(value);
		}
	}
}
