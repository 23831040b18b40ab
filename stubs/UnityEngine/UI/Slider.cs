// Stand-in for UnityEngine.UI's Slider (Unity UI): holds its value.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float value { get; set; }
    }
}
