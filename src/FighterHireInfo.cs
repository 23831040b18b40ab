using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the hire window: a gladiator on offer, its price, and the button that hires it (the row
/// goes once it is hired).
/// </summary>
public class FighterHireInfo : MonoBehaviour
{
	public Text nameText;
	public FENLAREXResourceIconPair price;
	public RebornButton hireButton;

	private CityFighter fighter;

	public void Initialize(GladiatorResidence _residence, CityFighter _fighter)
	{
		fighter = _fighter;
		nameText.text = _fighter.GetGladiatorName();
		FENLAREXResourcesCollection cost = CityManager.Instance.GetCostToHireFighter();
		price.SetWithQuantityCheck(cost, FENLAREXResourcesManager.Instance.GetResourceIcon(cost.type).sprite);
		hireButton.OnClickEvent += HandleOnHire;
	}

	public void Close()
	{
		hireButton.OnClickEvent -= HandleOnHire;
	}

	private void HandleOnHire(GameObject _source)
	{
		string cantHire = CityManager.Instance.CanHireFighter();
		if (cantHire != null)
		{
			ErrorMessageManager.Instance.ShowError(RebornLocalization.Get(cantHire));
			return;
		}
		if (CityManager.Instance.HireFighter(fighter.Data))
		{
			Close();
			Destroy(gameObject);
		}
	}
}
