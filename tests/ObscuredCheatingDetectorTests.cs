/*
 * Checks the cheat detector for obscured values. It can start on a bool read while ShouldStart is
 * set, and it raises CheatDetected for each report. Writing the hidden field by reflection counts
 * as a cheat, but SetEncryptedValue does not.
 */
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ObscuredCheatingDetectorTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this count starts at zero every time.
	/// </summary>
	private int reports;

	[Fact]
	public void StartsOnFirstBoolReadWhenShouldStartAndReportsCheats()
	{
		Object.DestroyImmediate(ObscuredCheatingDetector.Instance);
		ObscuredBool flag = true;
		ObscuredCheatingDetector.ShouldStart = true;
		Assert.True(flag);
		ObscuredCheatingDetector.ShouldStart = false;
		Assert.True(ObscuredCheatingDetector.IsRunning);

		ObscuredCheatingDetector.Instance.CheatDetected += () => reports++;
		ObscuredCheatingDetector.NotifyAboutCheat();
		Assert.Equal(1, reports);
	}

	[Fact]
	public void ChangedHiddenValuesAreReported()
	{
		ObscuredCheatingDetector.StartDetection();
		ObscuredCheatingDetector.Instance.CheatDetected += () => reports++;

		// The value is boxed so that SetValue writes into the same copy that is read back. On an
		// unboxed struct, SetValue would change only a temporary copy.
		object score = (ObscuredLong)100;
		Tamper(score, 999L);
		Assert.NotEqual(100L, (long)(ObscuredLong)score);
		ObscuredString name = "Player";
		Tamper(name, new byte[] { 65, 0 });
		Assert.Equal(1, name.Length);
		Assert.Equal(2, reports);

		ObscuredLong untouched = 100;
		// Going through SetEncryptedValue replaces the value without a report, so the count stays
		// at 2.
		untouched.SetEncryptedValue(ObscuredLong.Encrypt(5));
		Assert.Equal(5L, (long)untouched);
		Assert.Equal(2, reports);
	}

	/// <summary>
	/// Writes over the hidden value as a memory editor would.
	/// </summary>
	private static void Tamper(object obscured, object hiddenValue)
	{
		obscured.GetType().GetField("hiddenValue", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obscured, hiddenValue);
	}
}
