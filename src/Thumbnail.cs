using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picture of a 3D model (a chest, an item, a statue) in the UI image it sits on: the model is
/// placed before the thumbnails' camera under the named framing and rendered into the image. A kept
/// model stays with the thumbnail (and may spin, as a chest on show does); otherwise it is destroyed
/// once the picture is taken. A 2D item's texture is shown as it is.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class Thumbnail : MonoBehaviour
{
	private const float SPIN_DEGREES_PER_SECOND = 30f;

	private static Camera snapshotCamera;

	private RawImage image;

	public string SnapshotName { get; private set; }
	public string Framing { get; private set; }
	public GameObject Model { get; private set; }

	private bool spin;

	private void Awake()
	{
		image = GetComponent<RawImage>();
	}

	private void OnDestroy()
	{
		if (Model != null)
		{
			Destroy(Model);
		}
	}

	public void TakeSnapshot(string _name, GameObject _model, string _framing = "DEFAULT", bool _keepModel = true, Vector2 _size = default(Vector2), bool _spin = true)
	{
		DestroyThumbnail();
		SnapshotName = _name;
		Framing = _framing;

		Vector2 size = _size == default(Vector2) ? image.rectTransform.sizeDelta : _size;
		RenderTexture picture = new RenderTexture(Mathf.Max(1, (int)size.x), Mathf.Max(1, (int)size.y), 16);
		if (snapshotCamera == null)
		{
			snapshotCamera = new GameObject("ThumbnailCamera").AddComponent<Camera>();
			DontDestroyOnLoad(snapshotCamera.gameObject);
		}
		_model.transform.SetParent(snapshotCamera.transform, false);
		snapshotCamera.targetTexture = picture;
		snapshotCamera.Render();
		image.texture = picture;

		if (_keepModel)
		{
			_model.transform.SetParent(transform, false);
			Model = _model;
			spin = _spin;
		}
		else
		{
			Destroy(_model);
		}
	}

	public void TakeSnapshot(Texture2D _texture, float _scale)
	{
		DestroyThumbnail();
		SnapshotName = _texture.name;
		image.texture = _texture;
		image.rectTransform.localScale = Vector3.one * _scale;
	}

	public void DestroyThumbnail()
	{
		if (Model != null)
		{
			Destroy(Model);
		}
		Model = null;
		spin = false;
		SnapshotName = null;
		image.texture = null;
	}

	private void Update()
	{
		if (spin && Model != null)
		{
			Model.transform.Rotate(new Vector3(0, SPIN_DEGREES_PER_SECOND * Time.deltaTime, 0));
		}
	}
}
