// Stand-in for the Everyplay screen recording and sharing service, not rebuilt: recording is
// supported and only toggles a flag, metadata is kept, the sharing and viewer screens log.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static bool IsRecording { get; private set; }
	public static readonly Dictionary<string, object> Metadata = new Dictionary<string, object>();
	public static bool IsSupported() { return true; }
	public static bool IsRecordingSupported() { return true; }
	public static void StartRecording() { IsRecording = true; }
	public static void StopRecording() { IsRecording = false; }
	public static void SetMetadata(string key, object value) { Metadata[key] = value; }
	public static void ShowSharingModal() { Debug.Log("Everyplay sharing modal"); }
	public static void Show() { Debug.Log("Everyplay viewer"); }
	internal static void Reset() { IsRecording = false; Metadata.Clear(); }
}
