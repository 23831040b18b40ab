using UnityEngine;

/// <summary>
/// The scene's main camera; full-screen windows switch it off while they cover the scene.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraBehaviour : MonoBehaviour
{
	public static CameraBehaviour Instance { get; private set; }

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

	public void ToggleCamera(bool _toggle)
	{
		GetComponent<Camera>().enabled = _toggle;
	}
}
