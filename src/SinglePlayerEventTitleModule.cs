/*
 * Sets the title label from the event's localized title key and runs ArabicFix on that label. It
 * then passes the chain type, title key and description key to the tooltip button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerEventTitleModule : MonoBehaviour
{
	[SerializeField] private Text m_title;
	[SerializeField] private MissionTitleAndDescriptionTooltupButton m_tooltip;

	public void Initialize(SerializableLiveEvent liveEvent)
    {
		m_title.text = RebornLocalization.Get(liveEvent.GetTitleKey());
		RebornLocalizationExt.ArabicFix(m_title);
		m_tooltip.Initialize(liveEvent.GetChainedMatch().chainedType, liveEvent.GetTitleKey(), liveEvent.GetDescKey());
	}
}
