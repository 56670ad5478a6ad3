// Stand-in for the Everyplay gameplay recording and sharing service: it keeps the recording and
// paused state, raises RecordingStopped on a stop, and shows on screen what was asked of it.
using System;
using UnityEngine;

public static class Everyplay
{
	static bool recording, paused;
	public static event Action RecordingStopped;

	internal static void Reset()
	{
		recording = paused = false;
		RecordingStopped = null;
	}

	public static bool IsRecording() => recording;
	public static bool IsPaused() => paused;

	public static void StartRecording()
	{
		recording = true;
		paused = false;
		Engine.Show("everyplay recording started");
	}

	public static void StopRecording()
	{
		if (!recording && !paused) return;
		recording = paused = false;
		Engine.Show("everyplay recording stopped");
		RecordingStopped?.Invoke();
	}

	public static void PauseRecording()
	{
		if (!recording) return;
		paused = true;
		Engine.Show("everyplay recording paused");
	}

	public static void ResumeRecording()
	{
		if (!paused) return;
		paused = false;
		Engine.Show("everyplay recording resumed");
	}

	public static void SetMetadata(string key, object value) => Engine.Show("everyplay metadata " + key + " = " + value);
	public static void Show() => Engine.Show("everyplay community shown");
	public static void PlayLastRecording() => Engine.Show("everyplay last recording played");
	public static void ShowSharingModal() => Engine.Show("everyplay sharing shown");
}
