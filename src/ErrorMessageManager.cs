using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the game's error messages over any screen for a while; a long message stays twice as long.
/// A new message replaces the one shown.
/// </summary>
public class ErrorMessageManager : MonoBehaviour
{
	private const float SECONDS_SHOWN = 2.5f;

	public static ErrorMessageManager Instance { get; private set; }

	public GameObject messagePanel;
	public Text messageText;

	private void Awake()
	{
		Instance = this;
		messagePanel.SetActive(false);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void ShowError(string _message, bool _long = false)
	{
		Debug.Log("Error message: " + _message);
		messageText.text = _message;
		messagePanel.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", _long ? 2 * SECONDS_SHOWN : SECONDS_SHOWN);
	}

	private void Hide()
	{
		messagePanel.SetActive(false);
	}
}
