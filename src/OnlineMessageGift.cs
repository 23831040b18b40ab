using UnityEngine;

/// <summary>
/// An inbox row that tells of a gift: its button opens the gift waiting among the pending rewards.
/// </summary>
public class OnlineMessageGift : OnlineMessageAbstract
{
    public RebornButton openGiftButton;

    private void Awake()
    {
        openGiftButton.OnClickEvent += HandleOnOpenGift;
    }

    private void HandleOnOpenGift(GameObject _source)
    {
        RewardsRegistry gift = GameFSM.gameData.pendingRewards.Find(_reward => _reward.isAGift);
        openGiftButton.interactable = gift != null;
        if (gift != null)
        {
            CityHud.Instance.OpenPendingGiftsRewardsWindow(gift);
        }
    }
}
