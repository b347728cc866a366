/*
 * Checks that ObscuredVector3 keeps its components across a global key change and ChangeCryptoKey,
 * and that component setters, scaling, FromEncrypted and formatting all act on the decrypted
 * vector.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ObscuredVector3Tests
{
	[Fact]
	public void KeepsItsValueAcrossKeyChanges()
	{
		ObscuredVector3 first = new Vector3(1f, 2f, 3f);
		ObscuredVector3.SetGlobalCryptoKey(777);
		ObscuredVector3 second = new ObscuredVector3(1f, 2f, 3f);

		Assert.True(first == second);
		Assert.True(first.Equals(second));
		Assert.Equal(first.GetHashCode(), second.GetHashCode());

		first.ChangeCryptoKey();
		first.y = 5f;
		Assert.Equal(new Vector3(1f, 5f, 3f), first.GetDecryptedValue());
		Assert.Equal(new Vector3(2f, 10f, 6f), (Vector3)(first * 2f));
		Assert.Equal(new Vector3(1f, 2f, 3f), (Vector3)ObscuredVector3.FromEncrypted(second.GetEncryptedValue()));
		// F1 gives each component one decimal place.
		Assert.Equal("(1.0, 5.0, 3.0)", first.ProcessText("F1"));
	}
}
