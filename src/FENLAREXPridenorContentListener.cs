using UnityEngine;
using System;
using System.Collections.Generic;
using Com.EvriNor.Common.Base;
using com.pridenor;
using com.pridenor.SimpleJSON;

public class FENLAREXPridenorContentListener : MonoBehaviour, Pridenor.ContentListener
{
    // Singleton
    public static FENLAREXPridenorContentListener Instance { get; private set; }
    
    public void Initialize(Pridenor _pridenor, string _userId)
	{
		_pridenor.setUserId(_userId);
		_pridenor.contentListener = this;
    }
    
    
    // Unity
    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnEnable()
    {
        GameFSM.OnOnlineInitialized += GameFSM_OnOnlineInitialized;
    }

    private void OnDisable()
    {
        GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;
    }
    
    private void GameFSM_OnOnlineInitialized()
    {
        if (Pridenor.instance != null)
        {
            Initialize(Pridenor.instance, GameFSM.userSaveGame.GetUserInfo().GetUserId(false));
        }
    }


	// pridenor content listener
 	public List<string> enableContent(JSONNode _app, JSONNode _device)
	{
		//foreach instance of the app in store, update content
		List<String> _redeemableCodes = new List<String>();
		// Gifts are granted only once every voucher has been read, so a failed redeem grants nothing.
		List<Action> _grants = new List<Action>();

		foreach (string voucherCode in _app["vouchers"].Keys)
		{
			JSONNode voucher = _app["vouchers"][voucherCode];

			string description = (string)voucher["description"];
			JSONArray values = voucher["values"].AsArray;

			GiftManager.Gift[] gifts = new GiftManager.Gift[values.Count];

			for (int i = 0; i < values.Count; i++)
			{
				JSONNode value = values[i];

				string displayName = (string)value["displayName"];
				string type = (string)value["type"];
				string[] parts = type.Split('#');
				if (parts.Length == 2)
				{
					// store usually have a # and a type of store they correspond with
					type = parts[0];
				}

				int quantity = int.Parse((string)value["quantity"]);

				gifts [i] = new GiftManager.Gift (type, displayName, quantity);
			}

            _grants.Add(() => GiftManager.Instance.RegisterGifts(description, gifts));

            _redeemableCodes.Add(voucherCode);
		}

		_grants.ForEach(_grant => _grant());
		return _redeemableCodes;
	}

	public void redeemComplete(List<string> _redeemedVoucherCodes)
	{
		// Pridenor Content listener
		foreach(string voucherCode in _redeemedVoucherCodes)
		{
		}
	}
	
	public void redeemFailed(string message)
	{
		// Pridenor Content listener
		//could not redeem code for reason given
	}

}
