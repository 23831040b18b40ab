using System;
using UnityEngine;

/// <summary>
/// A tab button of the new shop: a click asks the shop for its tab; the selected look follows the
/// open tab.
/// </summary>
public class GladiatorOffersWindowTap : MonoBehaviour
{
	public event Action<GladiatorOffersShopWindows.WindowStates> OnTapClicked;

	[SerializeField]
	private GladiatorOffersShopWindows.WindowStates m_state;
	[SerializeField]
	private RebornButton m_button;
	[SerializeField]
	private GameObject m_selected;

	private void OnEnable()
	{
		m_button.OnClickEvent += OnClick;
	}

	private void OnDisable()
	{
		m_button.OnClickEvent -= OnClick;
	}

	public GladiatorOffersShopWindows.WindowStates GetStateToInvoke()
	{
		return m_state;
	}

	public void ToggleTap(bool _selected)
	{
		m_selected.SetActive(_selected);
	}

	private void OnClick(GameObject _source)
	{
		if (OnTapClicked != null)
		{
			OnTapClicked(m_state);
		}
	}
}
