using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that buys something for hard coins: a click pays its price if the player has it, and
/// tells whether it was paid.
/// </summary>
public class FENLAREXBuyHardButton : MonoBehaviour
{
	public RebornButton button;
	public Text costText;

	public int TotalHardCost { get; private set; }

	private Action<bool> callback;

	private void Awake()
	{
		button.OnClickEvent += HandleOnClick;
	}

	private void OnDestroy()
	{
		button.OnClickEvent -= HandleOnClick;
	}

	public void Initialize(string _key, string _context, Action<bool> _callback, int _hardCost)
	{
		callback = _callback;
		TotalHardCost = _hardCost;
		costText.text = _hardCost.ToString();
	}

	private void HandleOnClick(GameObject _source)
	{
		callback(FENLAREXResourcesManager.Instance.TrySubstract(new FENLAREXResourcesCollection(ResourceTypes.HARD_COIN, TotalHardCost)));
	}
}
