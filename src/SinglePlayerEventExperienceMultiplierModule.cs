/*
 * Shows the event's experience bonus as a percentage, and hides its own object when the event
 * leaves experience unchanged.
 */
using UnityEngine;

public class SinglePlayerEventExperienceMultiplierModule : MonoBehaviour
{
    [SerializeField] private RebornText m_value;

    public void Initialize(SerializableLiveEvent liveEvent)
    {
        gameObject.SetActive(liveEvent.ModifiedXp);

        // A multiplier of 1.5 shows as "+50%".
        float multiplier = ((liveEvent.XpMultiplier - 1) * 100);
        // G7 keeps up to seven significant digits, so 50 prints as "50" without trailing decimals.
        m_value.text = string.Format("+{0}%", multiplier.ToString("G7"));
    }
}
