/*
 * Sets the VIP ad button's localized title and shows its price only to players who are not VIP,
 * and refreshes both each time the object is enabled.
 */
using UnityEngine;

public class VipShopAdButton : MonoBehaviour
{
    private const string BECOME_VIP_KEY =  "BECOME_VIP";
    private const string ALREDY_VIP_KEY = "ALREDY_VIP";

    [SerializeField] private RebornText m_titleText;
    [SerializeField] private GameObject m_priceText;

    private void OnEnable()
    {
        // Before game data exists, the button keeps its current text and price visibility.
        if (GameFSM.gameData != null)
        {
            if (GameFSM.gameData.GetImVIP() == true)
            {
                m_titleText.text = RebornLocalization.Get( ALREDY_VIP_KEY );
                m_priceText.SetActive(false);
            }
            else
            {
                m_titleText.text = RebornLocalization.Get( BECOME_VIP_KEY );
                m_priceText.SetActive(true);
            }
        }
    }
}
