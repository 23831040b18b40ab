using System;
using UnityEngine.UI;

/// <summary>
/// A question with a yes and a no button; the answer goes to the caller and the window closes.
/// </summary>
public class YesNoWindow : FENLAREXWindow
{
	public RebornButton yesButton;
	public RebornButton noButton;
	public Text titleText;
	public Text bodyText;

	private Action<bool> answer;

	protected override void OnEnable()
	{
		base.OnEnable();
		yesButton.OnClickEvent += OnYes;
		noButton.OnClickEvent += OnNo;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		yesButton.OnClickEvent -= OnYes;
		noButton.OnClickEvent -= OnNo;
	}

	/// <summary>
	/// The title is a text key; the body is localized already when _bodyIsText is set.
	/// </summary>
	public void Open(Action<bool> _answer, string _titleKey, string _body, bool _bodyIsText)
	{
		answer = _answer;
		titleText.text = RebornLocalization.Get(_titleKey);
		bodyText.text = _bodyIsText ? _body : RebornLocalization.Get(_body);
		Open();
	}

	public override void Open()
	{
		transform.localScale = UnityEngine.Vector3.one;
		base.Open();
	}

	/// <summary>
	/// A closed question stays active, shrunk to nothing, so that its opener still finds the button labels it sets before opening it.
	/// </summary>
	public override void Close(bool _withAnimation = true)
	{
		base.Close(_withAnimation);
		transform.localScale = UnityEngine.Vector3.zero;
		gameObject.SetActive(true);
	}

	private void OnYes(UnityEngine.GameObject _source)
	{
		Answer(true);
	}

	private void OnNo(UnityEngine.GameObject _source)
	{
		Answer(false);
	}

	private void Answer(bool _yes)
	{
		Action<bool> callback = answer;
		answer = null;
		Close();
		if (callback != null)
		{
			callback(_yes);
		}
	}
}
