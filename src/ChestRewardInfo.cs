using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward's row in a rewards window: its name, quantity and picture; with _checkForErrors a statue
/// that can't be opened here says why.
/// </summary>
public class ChestRewardInfo : MonoBehaviour
{
    public Text nameTxt;
    public Text value;
    public Text errorTxt;
    public Thumbnail thumbnail;

    public RewardCollection Reward { get; private set; }

    public virtual void Initialize(RewardCollection _reward, bool _showThumbnailOnInitialize, bool _checkForErrors)
    {
        Reward = _reward;
        nameTxt.text = RebornLocalization.Get(_reward.rewardType.name);
        value.text = _reward.quantity.ToString();

        StatueSO statue = _reward.rewardType as StatueSO;
        string error = _checkForErrors && statue != null ? statue.CanApplyReward(_reward, false) : null;
        errorTxt.gameObject.SetActive(error != null);
        errorTxt.text = error;

        if (_showThumbnailOnInitialize)
        {
            SetThumbnail();
        }
    }

    /// <summary>
    /// Clears the picture of an earlier reward; each kind of reward shows its own.
    /// </summary>
    protected virtual void SetThumbnail()
    {
        thumbnail.DestroyThumbnail();
    }
}
