// Stand-in for UnityEngine.UI.GradientV2, a UI gradient effect bundled with the game's UI assets (not
// part of Unity UI): it holds the top (vertex1) and bottom (vertex2) colours; nothing is drawn.
namespace UnityEngine.UI
{
    public class GradientV2 : MonoBehaviour
    {
        public Color vertex1 = Color.white;
        public Color vertex2 = Color.white;
    }
}
