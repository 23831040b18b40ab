using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers to cover missing resources with hard coins: it shows what they are worth, and once paid
/// the player gets them before the caller hears that it was paid.
/// </summary>
public class FENLAREXBuyHardWindow : FENLAREXWindow
{
	public static FENLAREXBuyHardWindow Instance { get; private set; }

	public Text messageText;
	public FENLAREXBuyHardButton hardButton;

	private List<FENLAREXResourcesCollection> missing = new List<FENLAREXResourcesCollection>();
	private Transform source;
	private Action<bool> callback;

	protected override void Awake()
	{
		base.Awake();
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// Opens for the differences between what is owned and a cost (negative where missing).
	/// </summary>
	public void Open(string _message, Action<bool> _callback, Transform _source, params ResourcesCollection<ResourceTypes>[] _diffs)
	{
		base.Open();
		messageText.text = RebornLocalization.Get(_message);
		callback = _callback;
		source = _source;
		missing.Clear();
		foreach (ResourcesCollection<ResourceTypes> diff in _diffs)
		{
			if (diff.quantity < 0)
				missing.Add(new FENLAREXResourcesCollection(diff.type, -diff.quantity));
		}
		hardButton.Initialize("BUY", "BuyMissingResources", HandleOnBought, FENLAREXResourcesManager.Instance.ConvertToHardCoin(missing.ToArray()));
	}

	private void HandleOnBought(bool _paid)
	{
		if (_paid)
		{
			foreach (FENLAREXResourcesCollection resource in missing)
				FENLAREXResourcesManager.Instance.TryAdd(resource.type, resource.quantity, source);
		}
		Close();
		callback(_paid);
	}
}
