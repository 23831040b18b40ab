using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The highlighted part of an offer page: its statues and its hard coins.
/// </summary>
public class GameOfferHighlightedStatueWindowItems : MonoBehaviour
{
	public Text hardCoinsText;
	public List<string> statues = new List<string>();

	public void Initialize(ChestReward.ChestRewardInfo _content)
	{
		gameObject.SetActive(true);
		hardCoinsText.text = _content.hardCoinsContent.ToString();
		statues.Clear();
		statues.AddRange(_content.guaranteeStatues.ConvertAll(_statue => _statue.itemOrPath));
	}

	public void Close()
	{
		statues.Clear();
		gameObject.SetActive(false);
	}
}
