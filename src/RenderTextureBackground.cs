using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A window's blurred background: when a window opens it shows a picture of the scene behind it; it
/// is also the button that closes the window.
/// </summary>
[RequireComponent(typeof(RebornButton))]
public class RenderTextureBackground : MonoBehaviour
{
	public RawImage imageRT;

	public void WindowOpened(GameObject _window)
	{
		Camera sceneCamera = Camera.main;
		imageRT.texture = sceneCamera != null ? sceneCamera.targetTexture : null;
		imageRT.gameObject.SetActive(true);
	}

	public void DisableRenderTexture()
	{
		imageRT.texture = null;
		imageRT.gameObject.SetActive(false);
	}
}
