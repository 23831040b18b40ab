using System;
using UnityEngine;

/// <summary>
/// Offers a player without VIP to become one, for the merchant's free chest: the answer (yes or no)
/// goes to the caller when the window closes.
/// </summary>
public class FreeChestForVIPAdvertWindow : FENLAREXWindow
{
	public RebornButton yesButton;
	public RebornButton noButton;

	private Action<bool> onClosed;

	public void Open(Action<bool> _onClosed)
	{
		onClosed = _onClosed;
		base.Open();
		yesButton.OnClickEvent -= OnYes;
		yesButton.OnClickEvent += OnYes;
		noButton.OnClickEvent -= OnNo;
		noButton.OnClickEvent += OnNo;
	}

	private void OnYes(GameObject _source)
	{
		Answer(true);
	}

	private void OnNo(GameObject _source)
	{
		Answer(false);
	}

	private void Answer(bool _yes)
	{
		Close();
		onClosed(_yes);
	}
}
