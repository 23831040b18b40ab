using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picture of a 3D model (a chest, an item, a statue) in the UI: the model is placed before the
/// thumbnail's camera under the named framing and rendered into the image. A kept model stays there
/// (and may spin, as a chest on show does); otherwise it is destroyed once the picture is taken. A 2D
/// item's texture is shown as it is.
/// </summary>
public class Thumbnail : MonoBehaviour
{
	private const float SPIN_DEGREES_PER_SECOND = 30f;

	public RawImage image;
	public Camera snapshotCamera;

	public string SnapshotName { get; private set; }
	public string Framing { get; private set; }
	public GameObject Model { get; private set; }

	private bool spin;

	public void TakeSnapshot(string _name, GameObject _model, string _framing = "DEFAULT", bool _keepModel = true, Vector2 _size = default(Vector2), bool _spin = true)
	{
		DestroyThumbnail();
		SnapshotName = _name;
		Framing = _framing;

		Vector2 size = _size == default(Vector2) ? image.rectTransform.sizeDelta : _size;
		RenderTexture picture = new RenderTexture(Mathf.Max(1, (int)size.x), Mathf.Max(1, (int)size.y), 16);
		_model.transform.SetParent(snapshotCamera.transform, false);
		snapshotCamera.targetTexture = picture;
		snapshotCamera.Render();
		image.texture = picture;

		if (_keepModel)
		{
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
