// Stand-in for UnityEngine.UI.HorizontalLayoutGroup and UnityEngine.RectOffset (Unity UI): the group
// holds its padding; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
    }
}
