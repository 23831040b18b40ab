// Stand-in for UnityEngine.Animator (Unity engine): no animation runs; the animator holds the
// state it was told to play.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string name;

        public bool IsName(string stateName) { return name == stateName; }
    }

    public class Animator : Behaviour
    {
        string current;

        public void Play(string stateName) { current = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = current }; }
    }
}
