using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that pays with one or more resources: it shows each cost (in red where the player has
/// too little) and, when clicked, tells whether the player can pay them all. After a payable click it
/// stays locked for the given seconds (a huge value: until it is initialized again), so a double tap
/// does not pay twice.
/// </summary>
public class FENLAREXMultiResourceButton : MonoBehaviour
{
	public RebornButton button;
	public Text label;
	public FENLAREXResourceIconPair costTemplate;

	private FENLAREXResourcesCollection[] costs;
	private Action<bool> callback;
	private float lockSeconds;
	private float lockedUntil = -1f;

	public void Initialize(FENLAREXResourcesCollection[] _costs, float _lockSeconds, Action<bool> _callback, string _textKey)
	{
		costs = _costs;
		lockSeconds = _lockSeconds;
		callback = _callback;
		lockedUntil = -1f;
		label.text = RebornLocalization.Get(_textKey);

		foreach (Transform shown in costTemplate.transform.parent)
		{
			if (shown != costTemplate.transform)
			{
				Destroy(shown.gameObject);
			}
		}
		costTemplate.gameObject.SetActive(true);
		foreach (FENLAREXResourcesCollection cost in _costs)
		{
			FENLAREXResourceIconPair pair = Instantiate(costTemplate, costTemplate.transform.parent);
			pair.SetWithQuantityCheck(cost, FENLAREXResourcesManager.Instance.GetResourceIcon(cost.type).sprite);
		}
		costTemplate.gameObject.SetActive(false);

		button.OnClickEvent -= OnClick;
		button.OnClickEvent += OnClick;
	}

	private void OnClick(GameObject _source)
	{
		if (Time.time < lockedUntil)
		{
			return;
		}
		bool payable = ResourcesCollection<ResourceTypes>.AllPositives(FENLAREXResourcesManager.Instance.GetResourcesDiff(costs));
		if (payable)
		{
			lockedUntil = Time.time + lockSeconds;
		}
		callback(payable);
	}
}
