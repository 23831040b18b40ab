using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that opens a tooltip with a mission's title and description; the icon of the mission's
/// kind of matches shows beside it.
/// </summary>
public class MissionTitleAndDescriptionTooltupButton : MonoBehaviour
{
    [SerializeField] private Text m_title;
    [SerializeField] private Text m_description;
    [SerializeField] private GameObject m_tooltip;
    [SerializeField] private Button m_button;
    [SerializeField] private GameObject[] m_typeIcons;

    private void Awake()
    {
        m_button.onClick.AddListener(() => m_tooltip.SetActive(!m_tooltip.activeSelf));
    }

    public void Initialize(LiveMatchesType _type, string _titleKey, string _descKey)
    {
        m_title.text = RebornLocalization.Get(_titleKey);
        m_description.text = RebornLocalization.Get(_descKey);
        m_tooltip.SetActive(false);
        for (int i = 0; i < m_typeIcons.Length; i++)
        {
            m_typeIcons[i].SetActive(i == (int)_type);
        }
    }
}
