// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): holds the scroll position, (0,0) bottom-left to
// (1,1) top-right.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        public Vector2 normalizedPosition { get; set; } = new Vector2(0f, 1f);
    }
}
