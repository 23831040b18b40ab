/*
 * Slides the shop message panel in from the left on open and out to the right on close, with
 * DOTween. Close can first show a final message, opening an inactive popup if needed.
 */
using UnityEngine;
using DG.Tweening;

public class FENLAREXShopMessagePopup : BravoShopMessagePopup
{
	//Const(s)
	private const float ANIM_TIME = 0.5f;

	//Public
	public Transform messageTr;

	public FENLAREXShopMessagePopup()
	{
	}

	public override void Open(string _message)
	{
		base.Open(_message);

		//Default
		Vector3 pos = messageTr.localPosition;
		// Reset off-screen left so every open slides in from the same place.
		pos.x = -2000;
		messageTr.localPosition = pos;

		//Animate
		messageTr.DOLocalMoveX(0, ANIM_TIME).SetEase(Ease.OutExpo);
	}

	public override void Close(string _message, float _delay)
	{
		if (!string.IsNullOrEmpty(_message))
		{
			//Open incase we display message when closed
			if (!gameObject.activeSelf)
			{
				//Open now
				Open (_message);

				// Delays the exit until the entrance slide has finished.
				_delay += ANIM_TIME;
			}
			else
			{
				LocalizeMessage (_message);
			}
		}

		//Close
		if (gameObject.activeSelf)
		{
			// Hide is called only after the slide-out completes.
			messageTr.DOLocalMoveX(2000, ANIM_TIME).SetDelay(_delay).SetEase(Ease.InExpo).OnComplete(Hide);
		}
	}
}
