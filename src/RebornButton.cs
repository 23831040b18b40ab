using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's button: a click tells the listeners which object was clicked.
/// </summary>
public class RebornButton : Button
{
	public event Action<GameObject> OnClickEvent;

	protected override void Awake()
	{
		base.Awake();
		onClick.AddListener(() => { if (OnClickEvent != null) { OnClickEvent(gameObject); } });
	}
}
