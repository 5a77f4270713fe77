// Stand-in for the Everyplay replay-recording SDK: the calls the game makes, over plain state. What the
// device supports and what the user answers to the camera permission request are settings.
using UnityEngine;

public static class Everyplay
{
	public delegate void FaceCamRecordingPermissionDelegate(bool granted);

	public static event Everyplay.FaceCamRecordingPermissionDelegate FaceCamRecordingPermission;

	public static bool recordingSupported = true;
	public static bool audioRecordingSupported = true;
	public static bool videoRecordingSupported = true;
	public static bool userGrantsPermission = true;

	public static bool permissionGranted;
	public static bool recording;
	public static bool paused;
	public static bool faceCamSessionRunning;
	public static bool faceCamAudioOnly;

	public static bool IsRecordingSupported()
	{
		return Everyplay.recordingSupported;
	}

	public static bool FaceCamIsAudioRecordingSupported()
	{
		return Everyplay.audioRecordingSupported;
	}

	public static bool FaceCamIsVideoRecordingSupported()
	{
		return Everyplay.videoRecordingSupported;
	}

	public static bool FaceCamIsRecordingPermissionGranted()
	{
		return Everyplay.permissionGranted;
	}

	/// <summary>
	/// The user answers as the setting says, and the answer arrives through FaceCamRecordingPermission.
	/// </summary>
	public static void FaceCamRequestRecordingPermission()
	{
		// The answer is stored and the event is raised at once, inside this call and with no
		// dialog; on a device the SDK asks the user and reports the answer later.
		Everyplay.permissionGranted = Everyplay.userGrantsPermission;
		if (Everyplay.FaceCamRecordingPermission != null)
		{
			Everyplay.FaceCamRecordingPermission(Everyplay.permissionGranted);
		}
	}

	public static void Show()
	{
		Debug.Log("Everyplay: the replays would open");
	}

	public static bool IsRecording()
	{
		return Everyplay.recording;
	}

	public static bool IsPaused()
	{
		return Everyplay.paused;
	}

	public static void StartRecording()
	{
		Everyplay.recording = true;
	}

	public static void PauseRecording()
	{
		Everyplay.paused = true;
	}

	public static void ResumeRecording()
	{
		Everyplay.paused = false;
	}

	public static void StopRecording()
	{
		Everyplay.recording = false;
		Everyplay.paused = false;
	}

	public static void FaceCamSetAudioOnly(bool audioOnly)
	{
		Everyplay.faceCamAudioOnly = audioOnly;
	}

	public static bool FaceCamIsSessionRunning()
	{
		return Everyplay.faceCamSessionRunning;
	}

	public static void FaceCamStartSession()
	{
		Everyplay.faceCamSessionRunning = true;
	}

	public static void FaceCamStopSession()
	{
		Everyplay.faceCamSessionRunning = false;
	}
}
