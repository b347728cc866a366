/*
 * Exercises the detectors end to end; the main camera must exist before WallHackDetector starts,
 * or no camera quad is built.
 */
using System;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds a scene with a main camera, starts the detectors, uses obscured
/// values as a game script would and runs frames with the stand-in's loop.
/// </summary>
internal static class Program
{
	private static void Main()
	{
		// Camera.main finds a camera only on an active object tagged MainCamera whose camera is
		// enabled.
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

		ObscuredCheatingDetector.StartDetection();
		ObscuredCheatingDetector.Instance.CheatDetected += () => Console.WriteLine("Obscured value tampered with!");
		WallHackDetector.StartDetection(() => Console.WriteLine("Wall hack detected!"));
		Console.WriteLine("WallHackDetector started, camera quad built: " + (GameObject.Find("/ACTkWallHackCameraQuad") != null));

		ObscuredBool alive = true;
		ObscuredVector3 position = new Vector3(1f, 2f, 3f);
		position += new Vector3(0.5f, 0f, 0f);
		position.y = 4f;
		ObscuredVector3.SetGlobalCryptoKey(4242);
		position.ChangeCryptoKey();
		ObscuredLong score = 1000;
		// Leaves score at 1001.
		score++;
		ObscuredString nickname = "player";

		for (int frame = 0; frame < 3; frame++)
			EngineLoop.RunFrame();

		Console.WriteLine("alive: " + alive);
		// 1 + 0.5 gives x = 1.5 and y was set to 4, so the comparison expects (1.5, 4, 3).
		Console.WriteLine("position: " + position + ", equals (1.5, 4, 3): " + (position == new Vector3(1.5f, 4f, 3f)));
		Console.WriteLine("score: " + score + ", nickname: " + nickname + " (" + nickname.Length + " letters)");

		WallHackDetector.StopDetection();
		EngineLoop.RunFrame();
		// The three frames of the loop plus the one above make frameCount 4.
		Console.WriteLine("WallHackDetector stopped after frame " + Time.frameCount);
		WallHackDetector.Dispose();
		// The tests expect Instance to be null after Dispose.
		Console.WriteLine("WallHackDetector disposed, instance left: " + (WallHackDetector.Instance != null));
	}
}
