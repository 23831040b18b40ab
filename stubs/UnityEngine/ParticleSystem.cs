// Stand-in for UnityEngine.ParticleSystem (Unity engine): an effect component; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
    }
}
