using UnityEngine;

/// <summary>
/// Touch control of the AR content: two-finger gestures scale and turn it.
/// </summary>
public class ArController : MonoBehaviour
{
	public const float ROTATION_DEGREES_PER_SECOND = 180f;

	public Transform content;
	public CameraScaleAndRotateModel gestures;

	private void Update()
	{
		content.localScale = Vector3.one * gestures.ScaleFactor;
		content.Rotate(new Vector3(0f, gestures.RotationSpeed * ROTATION_DEGREES_PER_SECOND * Time.deltaTime, 0f));
	}

	public void ToggleTouch(bool _enabled)
	{
		gestures.ToggleScale(_enabled);
		gestures.ToggleRotation(_enabled);
	}
}
