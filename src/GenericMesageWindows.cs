using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store's message panel: it tells the player that the store is being contacted and then
/// whether the purchase failed. Like the store, it stays over scene changes.
/// </summary>
public class GenericMesageWindows : MonoBehaviour
{
	private const string CONTACTING_STORE_KEY = "CONTACTING_STORE";
	private const string RESTORING_PURCHASES_KEY = "RESTORING_PURCHASES";

	public Text message;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SendContactingMSG(bool _restoring)
	{
		message.text = RebornLocalization.Get(_restoring ? RESTORING_PURCHASES_KEY : CONTACTING_STORE_KEY);
		gameObject.SetActive(true);
	}

	public void SendMsgSuccess()
	{
		gameObject.SetActive(false);
	}

	public void SendMsgFailed(string _error)
	{
		message.text = _error;
		gameObject.SetActive(true);
	}
}
