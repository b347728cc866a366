/*
 * Checks that Reset on an ACTkByte8 and Flush on an ACTkByte4 bring back the default value after
 * some bytes were set.
 */
using CodeStage.AntiCheat.Common;
using Xunit;

public class ACTkByteTests
{
	[Fact]
	public void ResetAndFlushClearEveryByte()
	{
		ACTkByte8 eight = new ACTkByte8 { FirstByte = 1, FourthByte = 4, EighthByte = 8 };
		eight.Reset();
		Assert.Equal(default(ACTkByte8), eight);

		ACTkByte4 four = new ACTkByte4 { FirstByte = 1, FourthByte = 4 };
		four.Flush();
		Assert.Equal(default(ACTkByte4), four);
	}
}
