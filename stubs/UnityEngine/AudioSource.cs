// Stand-in for UnityEngine.AudioSource (Unity engine): no sound is made; the source holds its clip
// and plays for the clip's length in simulated time.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float endTime = -1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get { return endTime >= 0f && (loop || Time.time < endTime); } }

        public void Play() { endTime = clip == null ? -1f : Time.time + clip.length; }
        public void Stop() { endTime = -1f; }
    }
}
