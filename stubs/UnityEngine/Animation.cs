// Stand-in for UnityEngine.Animation (Unity engine, legacy animation): no animation runs; it holds
// the clip it was last told to play.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }
}
