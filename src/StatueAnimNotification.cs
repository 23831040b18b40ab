using UnityEngine;

/// <summary>
/// On a statue's model: its break animation calls AnimationComplete at its last frame (an animation
/// event), which tells the listeners.
/// </summary>
public class StatueAnimNotification : MonoBehaviour
{
    public delegate void CompleteHandler();
    public event CompleteHandler OnComplete;

    public void AnimationComplete()
    {
        if (OnComplete != null)
        {
            OnComplete();
        }
    }
}
