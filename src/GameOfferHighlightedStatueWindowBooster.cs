using UnityEngine;

/// <summary>
/// The highlighted booster of an offer page, hidden on the pages that have none.
/// </summary>
public class GameOfferHighlightedStatueWindowBooster : MonoBehaviour
{
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
