/*
 * Writes a bool, a long and three strings through the obscured-type serializers into one memory
 * stream. It then reads them back in the same order and checks each value, including that null and
 * empty strings stay distinct.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class SerializerTests
{
	[Fact]
	public void ValuesReadBackAsWritten()
	{
		SerializationContext context = new SerializationContext();
		MemoryStream stream = new MemoryStream();
		DataWriter writer = new DataWriter(stream);
		new ObscuredBool.ObscuredBoolSerializer().WriteValue(ref writer, true, context);
		new ObscuredLong.ObscuredLongSerializer().Write(ref writer, -123456789012L, context);
		ObscuredString.ObscuredStringSerializer strings = new ObscuredString.ObscuredStringSerializer();
		strings.Write(ref writer, "text", context);
		strings.Write(ref writer, null, context);
		strings.Write(ref writer, "", context);

		// Rewinds so the reader starts at the first value. The values share one stream, so reads
		// must follow the order of the writes.
		stream.Position = 0;
		DataReader reader = new DataReader(stream);
		Assert.True(new ObscuredBool.ObscuredBoolSerializer().ReadValue(ref reader, context));
		Assert.Equal(-123456789012L, (long)new ObscuredLong.ObscuredLongSerializer().Read(ref reader, context));
		Assert.Equal("text", (string)strings.Read(ref reader, context));
		Assert.Null(strings.Read(ref reader, context));
		Assert.Equal("", (string)strings.Read(ref reader, context));
	}
}
