// Stand-in for UnityEngine.UI.InputField (Unity UI): holds the text typed (set by the host or a test),
// cut to the character limit (0: no limit).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        string value = "";

        public int characterLimit { get; set; }

        public string text
        {
            get { return value; }
            set { this.value = value == null ? "" : characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value; }
        }
    }
}
