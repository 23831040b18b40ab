using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using com.pridenor.SimpleJSON;

namespace com.pridenor {
public class Pridenor : MonoBehaviour {

	public interface ContentListener {
		// Called by Pridenor SDK when it needs to enable content. The current API call is not completed until
		// you return a list of redeemed voucher codes, which will allow the Pridenor SDK to commit the changes
		// if necessary (the 'app' object indicated the commitUrl).
		// NOTE: When you receive this call you should do any necessary processing and then return the list of
		// voucher codes you enabled, or throw an exception otherwise.
		List<string> enableContent(JSONNode app, JSONNode device);

		// Called when the redeem and, if necessary, commit operations have successfully completed.
		// This method receives the list of voucher codes that were redeemed (which is the same list you returned
		// in the enableContent() method).
		// If redeemedVoucherCodes is null, no redeeming was required.
		void redeemComplete(List<string> redeemedVoucherCodes);
		
		// Called if there was an error during the redeem/commit operations.
		// Reasons for failing can be seen in the message.
		void redeemFailed(string message);
	}

	protected internal interface PridenorClient {
		void init(string gameObject, string apiKey, string apiSecret, string customUrl);
		void redeemForAdjust(RedeemMethod redeemMethod, string responseJson);
		void redeemForKochava(RedeemMethod redeemMethod, string attributionData);
        void redeemForAppsFlyer(RedeemMethod redeemMethod, string pushApiJson);
        void redeemForDeepLink(RedeemMethod redeemMethod, string url);
        void redeemForInstallReferrer(RedeemMethod redeemMethod);
        void commit(string commitUrl, string voucherCodesJson);
        int testAndSetInstallState();
        void setUserId(string userId);
    }

    public string ApiKey;
    public string IOSApiKey;
    public string AndroidApiKey;
    public string ApiSecret;
    public string IOSApiSecret;
    public string AndroidApiSecret;

    public enum RedeemMethod { Quick, Transactional };
    public RedeemMethod redeemMethod = RedeemMethod.Quick;

    public string CustomURL = null; //The custom url that sdk should start redeem api on
    
    public ContentListener contentListener = null;

	private static Pridenor _instance;
	public static Pridenor instance {
		get {
			return _instance;
		}
	}

	private static PridenorClient _client;

	private static string currApiKey;
	private static string currApiSecret;

	protected static PridenorClient client {get{
		if (_client == null) {
			_client = new PridenorAndroid();
		}

		return _client;
	}}

	public void Awake() {
		//Singleton
		UnityEngine.Object[] objs = FindObjectsOfType(typeof(Pridenor));
		// When a second Pridenor exists in the scene, the copy running Awake destroys its own
		// object and returns before it can replace _instance or call init again.
		if(objs.Length > 1){
			Destroy(this.gameObject);
			return;
		}

		_instance = this;
		DontDestroyOnLoad(this.gameObject);

		// Check API key (Android)
		currApiKey = ApiKey;
		currApiSecret = ApiSecret;

		// The Android key and secret override the shared ones only when they are non-empty; the
		// iOS fields are never read here.
		if (this.AndroidApiKey != null && this.AndroidApiKey.Length > 0) {
			currApiKey = this.AndroidApiKey;
		}
		if (this.AndroidApiSecret != null && this.AndroidApiSecret.Length > 0) {
			currApiSecret = this.AndroidApiSecret;
		}

		// _instance is already set, but once this object is destroyed, Unity's null comparison
		// treats it as null, so the public Redeem calls below do nothing.
		if (currApiKey.Length == 0) {
			currApiKey = null;
			Destroy (this.gameObject);
            return;
		}
        else if(currApiSecret.Length == 0) {
            currApiSecret = null;
            Destroy(this.gameObject);
            return;
        }

        // The object name is passed so native callbacks can target the public string-argument
        // handlers below.
        client.init(this.gameObject.name, currApiKey, currApiSecret, CustomURL);
	}

	public void RedeemForAdjust(object responseData) { 
        JSONClass responseJson;
        if(responseData is string) {
            responseJson = new JSONClass(responseData);
        }
        else {
            /* Convert from manually created Serializable class to JSON */
            responseJson = new JSONClass();
            // Only public properties are copied, and null values are skipped. Each value is stored
            // as its ToString text, so a property Count = 3 becomes "Count": "3".
            var fields = responseData.GetType().GetProperties();
            foreach(var field in fields) {
                object value = field.GetValue(responseData, null);
                if(value != null) {
                    responseJson.Add(field.Name, value.ToString());
                }
            }
        }
        // The conversion runs even without an instance; in that case its result is discarded.
        if(_instance != null) {
			client.redeemForAdjust(getRedeemMethod(), responseJson.ToString ());
		}
	}

    public void RedeemForKochava(string attributionData) {
        if (_instance != null) {
			client.redeemForKochava(getRedeemMethod(), attributionData);
		}
    }

    public void RedeemForAppsFlyer(string pushApiJson) {
        if (_instance != null) {
            client.redeemForAppsFlyer(getRedeemMethod(), pushApiJson);
        }
    }

    public void RedeemForInstallReferrer() {
		if (_instance != null) {
			client.redeemForInstallReferrer(getRedeemMethod());
		}
    }

    public int TestAndSetInstallState() {
        if (_instance != null) {
            return client.testAndSetInstallState();
        }
        // -1 means there is no live instance, not a client result.
        return -1;
    }

	protected void commit(string commitUrl, List<string> enabledVoucherCodes) {
		if (_instance != null) {
			// A null list makes Select throw. Called from onEnableContent, that exception is
			// reported through redeemFailed.
			List<object> list = enabledVoucherCodes.Select(s => (object)s).ToList();
			JSONArray enabledVoucherCodesJson = new JSONArray(list);
			client.commit (commitUrl, enabledVoucherCodesJson.ToString());
		}
	}

    public void RedeemForDeepLink(string url) {
		if (_instance != null) {
			client.redeemForDeepLink(getRedeemMethod(), url);
		}
    }

    public void setUserId(string userId) {
        if (_instance != null) {
			client.setUserId(userId);
		}
    }

    protected RedeemMethod getRedeemMethod() {
        return redeemMethod;
    }

	/// <summary>
	/// The payload must contain "app" and "device" objects. Missing either one, or an exception
	/// from the listener, is reported through redeemFailed. With no listener, nothing is enabled.
	/// </summary>
	public void onEnableContent(string data) {
		JSONNode appJson = null;
		JSONNode deviceJson = null;
		string commitUrl = null;
		try {
            var dataJson = JSON.Parse (data);
            appJson = dataJson["app"].AsObject;
            if (appJson == null) {
				throw new Exception ("app data");
			}
			deviceJson = dataJson["device"].AsObject;
			if (deviceJson == null) {
				throw new Exception ("device data");
			}
			commitUrl = appJson["commitUrl"].Value;
			if (contentListener != null) {
				List<string> redeemedVoucherCodes = contentListener.enableContent(appJson, deviceJson);
				// With a commitUrl, completion waits for the native commit to answer through
				// onRedeemComplete or onRedeemFailed. Otherwise it is reported at once.
				if (commitUrl != null && commitUrl.Length > 0) {
					instance.commit(commitUrl, redeemedVoucherCodes);
				} else {
					contentListener.redeemComplete(redeemedVoucherCodes);
				}
			}
		} catch (Exception e) {
			if (contentListener != null) {
				contentListener.redeemFailed("Unexpected invalid content: " + e.Message);
			}
		}
	}

	public void onRedeemComplete(string redeemedVoucherCodesJson) {
		if (contentListener == null) {
			return;
		}
		try {
			List<string> redeemedVoucherCodes = null;
			// An empty payload means no redeeming was required: the listener gets a null list.
			if (redeemedVoucherCodesJson != string.Empty) {
				var redeemedVoucherCodesJsonParsed = JSON.Parse(redeemedVoucherCodesJson).AsArray;
				redeemedVoucherCodes = new List<string>();
				foreach (var voucherCodeNode in redeemedVoucherCodesJsonParsed) {
                    redeemedVoucherCodes.Add (voucherCodeNode.Value);
				}
			}
			contentListener.redeemComplete(redeemedVoucherCodes);
		} catch (Exception e) {
			contentListener.redeemFailed("Unexpected invalid content: " + e.Message);
		}
	}

	public void onRedeemFailed(string error) {
		if (contentListener != null) {
			contentListener.redeemFailed(error);
		}
	}

	/// <summary>
	/// An absent or empty "url" is ignored. A parse failure here is not caught.
	/// </summary>
	public void kUnityOnOpenURL(string tokensJson) {
		JSONClass tokensJsonParsed = JSON.Parse(tokensJson).AsObject;
		String url = tokensJsonParsed["url"].Value;
		if (url != null && url.Length > 0) {
			RedeemForDeepLink(url);
		}
	}
}
}
