// Stand-in for EasyFontTextMesh (the Easy Font Text Mesh asset, 3D text in the scene): it holds its
// text; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text { get; set; } = "";
}
