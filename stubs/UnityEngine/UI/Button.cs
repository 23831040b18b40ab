// Stand-in for UnityEngine.UI's Selectable and Button (Unity UI): a click is a call to the
// listeners, made by the host or a test.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A copy gets its own click event: listeners added at run time are not copied.</summary>
        internal override void OnCopied() { base.OnCopied(); onClick = new ButtonClickedEvent(); }
    }
}
