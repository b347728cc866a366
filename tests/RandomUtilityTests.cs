/*
 * Samples 1000 times: NextInRange excludes its upper bound, and NextInt is never negative.
 */
using Xunit;

public class RandomUtilityTests
{
	[Fact]
	public void NumbersStayInTheirRanges()
	{
		for (int i = 0; i < 1000; i++)
		{
			Assert.InRange(RandomUtility.NextInRange(-3, 3), -3, 2);
			Assert.InRange(RandomUtility.NextBelow(4), 0, 3);
			Assert.True(RandomUtility.NextInt() >= 0);
		}
	}
}
