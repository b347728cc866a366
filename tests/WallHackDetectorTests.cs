using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WallHackDetectorTests
{
	private int reports;

	/// <summary>
	/// Each test starts from a scene with a main camera and none of the detector's objects.
	/// </summary>
	public WallHackDetectorTests()
	{
		WallHackDetector.Dispose();
		foreach (string name in new[] { "/ACTkWallHackTestCube", "/ACTkWallHackCameraQuad", "/ACTkWallHackInputDetector" })
			Object.DestroyImmediate(GameObject.Find(name));
		if (Camera.main == null)
			new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
	}

	[Fact]
	public void CallbackRunsOnceWhenTheHiddenCameraQuadIsShownThenHidden()
	{
		WallHackDetector.StartDetection(() => reports++);
		ShowThenHideCameraQuad();
		Assert.Equal(1, reports);

		WallHackDetector.Dispose();
		Assert.Null(WallHackDetector.Instance);
	}

	[Fact]
	public void NothingIsReportedAfterStopDetection()
	{
		WallHackDetector.StartDetection(() => reports++);
		WallHackDetector.StopDetection();
		ShowThenHideCameraQuad();
		Assert.Equal(0, reports);
	}

	[Fact]
	public void NothingStartsWithoutMainCamera()
	{
		Object.DestroyImmediate(Camera.main.gameObject);
		WallHackDetector.StartDetection(() => reports++);
		Assert.Null(GameObject.Find("/ACTkWallHackCameraQuad"));
	}

	/// <summary>
	/// Plays a cheat tool's part: shows the hidden camera quad for a frame, then hides it.
	/// </summary>
	private static void ShowThenHideCameraQuad()
	{
		EngineLoop.RunFrame();
		GameObject.Find("/ACTkWallHackCameraQuad").SetActive(true);
		EngineLoop.RunFrame();
		GameObject.Find("/ACTkWallHackCameraQuad").SetActive(false);
		for (int frame = 0; frame < 5; frame++)
			EngineLoop.RunFrame();
	}
}
