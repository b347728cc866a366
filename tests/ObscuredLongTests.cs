/*
 * Checks that ObscuredLong values made under different keys are stored differently. They still
 * compare, hash and convert as the same long, and keep doing so after RefreshCryptoKey, increment
 * and decrement.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ObscuredLongTests
{
	[Fact]
	public void KeepsItsValueAcrossKeyChanges()
	{
		ObscuredLong first = 5000000000L;
		ObscuredLong.SetEncryptionKey(987654321);
		ObscuredLong second = ObscuredLong.Create(5000000000L);

		Assert.NotEqual(first.GetEncrypted(), second.GetEncrypted());
		Assert.True(first.Equals(second));
		Assert.Equal(first.GetHashCode(), second.GetHashCode());
		Assert.Equal(0, first.CompareTo(second));

		first.RefreshCryptoKey();
		first++;
		second--;
		Assert.Equal(5000000001L, (long)first);
		Assert.Equal("4999999999", second.ToString());
		Assert.Equal(0L, (long)default(ObscuredLong));

		// Incrementing long.MaxValue is expected to wrap to long.MinValue rather than throw.
		ObscuredLong max = long.MaxValue;
		max++;
		Assert.Equal(long.MinValue, max.GetDecrypted());
	}

	[Fact]
	public void CompareToObjectRejectsNullAndOtherTypes()
	{
		ObscuredLong value = 1;
		Assert.Equal(-1, value.CompareTo((object)2L));
		// CompareTo(object) takes a boxed long: null gives ArgumentNullException, and a boxed int
		// such as 1 gives ArgumentException.
		Assert.Throws<ArgumentNullException>(() => value.CompareTo(null));
		Assert.Throws<ArgumentException>(() => value.CompareTo((object)1));
	}
}
