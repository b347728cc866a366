using System.IO;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Reads from a stream the data that DataWriter wrote.
	/// </summary>
	public struct DataReader
	{
		private readonly Stream stream;

		public DataReader(Stream stream)
		{
			this.stream = stream;
		}

		public byte ReadByte(SerializationContext context)
		{
			int value = stream.ReadByte();
			if (value < 0)
				throw new EndOfStreamException();
			return (byte)value;
		}
	}
}
