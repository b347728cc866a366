/*
 * Checks that an ObscuredBool stays true after the static crypto key changes, and that equality,
 * comparison, hashing and text follow the plain value rather than the key.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class ObscuredBoolTests
{
	[Fact]
	public void KeepsItsValueAcrossKeyChanges()
	{
		ObscuredBool.SetCryptoKey(1);
		ObscuredBool first = true;
		ObscuredBool.SetCryptoKey(2);
		ObscuredBool second = true;

		Assert.True(first);
		Assert.True(ObscuredBool.FromEncryptedInt(second.GetEncryptedValue()));
		Assert.True(first.Equals(second));
		Assert.Equal(0, first.CompareTo(second));
		Assert.Equal(first.GetHashCode(), second.GetHashCode());
		Assert.Equal("True", first.ToString());
		Assert.False((bool)(ObscuredBool)false);
	}
}
