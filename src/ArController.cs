using UnityEngine;

/// <summary>
/// Touch control of the AR content: two-finger gestures scale it (the gestures' factor in [0, 1]
/// spans the content's smallest to its full size) and turn it.
/// </summary>
public class ArController : MonoBehaviour
{
	public const float ROTATION_DEGREES_PER_SECOND = 180f;
	public const float MIN_SCALE = 0.1f;

	public Transform content;
	public CameraScaleAndRotateModel gestures;

	private void Update()
	{
		content.localScale = Vector3.one * Mathf.Lerp(MIN_SCALE, 1f, gestures.ScaleFactor);
		content.Rotate(new Vector3(0f, gestures.RotationSpeed * ROTATION_DEGREES_PER_SECOND * Time.deltaTime, 0f));
	}

	public void ToggleTouch(bool _enabled)
	{
		gestures.ToggleScale(_enabled);
		gestures.ToggleRotation(_enabled);
	}
}
