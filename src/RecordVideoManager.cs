using UnityEngine;
using UnityEngine.Apple.ReplayKit;

/// <summary>
/// Records the screen with the device's recorder, where the device has one.
/// </summary>
public class RecordVideoManager : MonoBehaviour
{
	public static RecordVideoManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public bool IsRecordVideoAvilable()
	{
		return ReplayKit.APIAvailable;
	}

	public bool IsRecording()
	{
		return ReplayKit.isRecording;
	}

	public void StartRecord()
	{
		ReplayKit.StartRecording();
	}

	/// <summary>
	/// Stops a running recording and throws it away.
	/// </summary>
	public void Discard()
	{
		ReplayKit.StopRecording();
		ReplayKit.Discard();
	}
}
