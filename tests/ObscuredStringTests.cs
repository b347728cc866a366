/*
 * Checks that ObscuredString compares, hashes and converts by its plain text across a key change
 * and RefreshCryptoKey, and that IsEqualTo honours a StringComparison.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ObscuredStringTests
{
	[Fact]
	public void KeepsItsValueAcrossKeyChanges()
	{
		ObscuredString first = "Player One";
		ObscuredString.SetEncryptionKey("another key");
		ObscuredString second = "Player One";

		Assert.NotEqual(first.GetEncrypted(), second.GetEncrypted());
		Assert.True(first == second);
		Assert.Equal(first.GetHashCode(), second.GetHashCode());

		first.RefreshCryptoKey();
		Assert.Equal("Player One", (string)first);
		Assert.Equal(10, first.Length);
		Assert.True(first != "Player Two");
		// A null ObscuredString converts back to a null string.
		Assert.Null((string)(ObscuredString)null);
	}

	[Fact]
	public void IsEqualToUsesTheComparisonType()
	{
		ObscuredString name = "Player";
		Assert.True(name.IsEqualTo("PLAYER", StringComparison.OrdinalIgnoreCase));
		// Without a comparison type, the match is case-sensitive.
		Assert.False(name.IsEqualTo("PLAYER"));
	}
}
