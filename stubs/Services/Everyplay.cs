// Stand-in for the Everyplay video-sharing SDK: recording starts and stops when the game asks, the
// device grants the face-cam permission, playing the last recording shares (uploads) it, and the
// video page is printed. The SDK's events are raised as it would raise them.
using System;
using UnityEngine;

public static class Everyplay
{
    public static event Action<bool> FaceCamRecordingPermission;
    public static event Action RecordingStarted;
    public static event Action RecordingStopped;
    public static event Action<int> UploadDidComplete;

    private static bool isRecording, isFaceCamRunning;
    private static int lastVideoId;

    public static bool IsSupported() { return true; }

    public static void StartRecording()
    {
        if (isRecording) return;
        isRecording = true;
        Debug.Log("Video: recording started");
        RecordingStarted?.Invoke();
    }

    public static void StopRecording()
    {
        if (!isRecording) return;
        isRecording = false;
        Debug.Log("Video: recording stopped");
        RecordingStopped?.Invoke();
    }

    public static void SetMetadata(string key, object val) { Debug.Log("Video: metadata " + key + " = " + val); }

    public static void FaceCamRequestRecordingPermission()
    {
        Debug.Log("Video: face-cam permission granted");
        FaceCamRecordingPermission?.Invoke(true);
    }

    public static bool FaceCamIsSessionRunning() { return isFaceCamRunning; }

    public static void FaceCamStartSession()
    {
        isFaceCamRunning = true;
        Debug.Log("Video: face-cam session started");
    }

    public static void FaceCamStopSession()
    {
        isFaceCamRunning = false;
        Debug.Log("Video: face-cam session stopped");
    }

    public static void PlayLastRecording()
    {
        Debug.Log("Video: playing the last recording; shared as video " + ++lastVideoId);
        UploadDidComplete?.Invoke(lastVideoId);
    }

    public static void Show() { Debug.Log("Video: the video page is shown"); }
}
