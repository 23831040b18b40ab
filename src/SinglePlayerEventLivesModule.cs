/*
 * Shows one indicator per allowed attempt and hides the spares, checking the first (attempts minus
 * livesLeft) indicators as used.
 */
using UnityEngine;

public class SinglePlayerEventLivesModule : MonoBehaviour
{
    [SerializeField] private SinglePlayerEventLives[] m_templates;

    public void Initialize(SerializableLiveEvent liveEvent)
    {
        gameObject.SetActive(true);

        int attempts = liveEvent.GetLiveAttemps();
        LiveEventData data = GameFSM.gameData.GetLiveEventData(liveEvent.GetEventDataID());
        // For example, 3 attempts with 1 life left gives left = 2, so indicators 0 and 1 are
        // checked and indicator 2 is not.
        int left = attempts - data.livesLeft; 

        // m_templates needs at least as many entries as the event allows attempts.
        for (int i = 0; i < attempts; i++)
        {
            m_templates[i].gameObject.SetActive(true);
            m_templates[i].Initialize(i < left);
        }

        for (int i = attempts; i < m_templates.Length; i++)
        {
            m_templates[i].gameObject.SetActive(false);
        }
    }
}
