using UnityEngine;

/// <summary>
/// The camera that draws one model into a texture for the UI (the statue, a new gladiator): it sits
/// at a distance and a height angle from the model, over an optional floor plane.
/// </summary>
[RequireComponent(typeof(Camera))]
public class ObjectRenderer : MonoBehaviour
{
    /// <summary>
    /// The city scene's render camera carries this tag, by which the windows find it.
    /// </summary>
    public const string CAMERA_TAG = "RenderToTextureCamera";

    public GameObject plane;

    private GameObject target;
    private RenderTexture renderTexture;

    public Camera Cam
    {
        get { return GetComponent<Camera>(); }
    }

    public bool ShowPlane
    {
        get { return plane.activeSelf; }
        set { plane.SetActive(value); }
    }

    /// <summary>
    /// The size in pixels of a UI rectangle on the screen that the UI camera draws (its size scaled
    /// with its parents).
    /// </summary>
    public static Vector2 GetRectTransformSizeInPixels(Camera _uiCamera, RectTransform _rect)
    {
        Vector3 scale = _rect.lossyScale;
        return new Vector2(_rect.rect.width * scale.x, _rect.rect.height * scale.y);
    }

    /// <summary>
    /// Starts drawing a model that is already in the scene into a new texture of the given size;
    /// with _lookAtTarget the camera turns to face the model.
    /// </summary>
    public void OpenInstantiated(GameObject _target, string _textureName, int _width, int _height, float _fieldOfView, float _distance, float _angle, bool _lookAtTarget)
    {
        target = _target;
        renderTexture = new RenderTexture(_width, _height, 24);
        renderTexture.name = _textureName;
        Cam.targetTexture = renderTexture;
        SetCameraAttributes(_fieldOfView, _distance, _angle);
        if (_lookAtTarget)
        {
            Cam.transform.LookAt(target.transform.position);
        }
        Cam.enabled = true;
    }

    public void SetCameraAttributes(float _fieldOfView, float _distance, float _angle)
    {
        Cam.fieldOfView = _fieldOfView;
        if (target != null)
        {
            Cam.transform.position = target.transform.position + Quaternion.Euler(_angle, 0f, 0f) * (Vector3.back * _distance);
        }
    }

    public RenderTexture GetRenderTexture()
    {
        return renderTexture;
    }

    /// <summary>
    /// Stops drawing; with _releaseTexture the texture's memory is given back.
    /// </summary>
    public void Close(bool _releaseTexture)
    {
        Cam.targetTexture = null;
        Cam.enabled = false;
        if (_releaseTexture && renderTexture != null)
        {
            renderTexture.Release();
        }
        renderTexture = null;
        target = null;
    }
}
