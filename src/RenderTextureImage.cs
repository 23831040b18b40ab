using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI image that shows what a render camera draws into a texture.
/// </summary>
public class RenderTextureImage : RawImage
{
    public void SetTexture(Texture _texture)
    {
        texture = _texture;
    }

    /// <summary>
    /// Takes the texture off; with _release a render texture's memory is given back too.
    /// </summary>
    public void Remove(bool _release)
    {
        RenderTexture renderTexture = texture as RenderTexture;
        if (_release && renderTexture != null)
        {
            renderTexture.Release();
        }
        texture = null;
    }
}
