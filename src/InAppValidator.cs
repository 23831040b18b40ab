/// @module MobileMonetization
/// <summary>
/// Class that performs the validation with the server
/// </summary>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Checks in-app purchases locally with the Unity IAP CrossPlatformValidator and on a validation
/// server through a JSON POST to a development or release URI.
/// </summary>
public class InAppValidator : MonoBehaviour
{
    /// <summary>
    /// Server codes 401 to 407 from a 400 response map onto InvalidPurchase through
    /// DuplicatedSubscription. None is returned when no request could be built for the platform.
    /// </summary>
    public enum ValidationResponses
    {
        None = 0,
        Success,
        InvalidPurchase,
        DuplicatedValidPurchase,
        DuplicatedInvalidPurchase,
        InvalidBundleId,
        InvalidPackageName,
        PurchaseNotExist,
        DuplicatedSubscription,
        UnknownValidationError,
        Timeout,
        NetworkError,
        SerializationError,
        HttpError
    }

    /// <summary>
    /// Seconds, measured with unscaled time so a changed timeScale does not stretch or shrink the
    /// wait.
    /// </summary>
    const float VALIDATION_TIMEOUT = 10f;

    [SerializeField] string m_developmentUri;
    [SerializeField] string m_releaseUri;

    [SerializeField] bool m_debugLogs;


    /// <summary>
    /// whit the purchase product provided by unity iap callback, extract the receipt contents.
    /// </summary>
    /// <returns>The receipt.</returns>
    /// <param name="purchaseProduct">Product to extract the receipt.</param>
    /// <param name="receiptJson">Output containing the receipt contents</param>
    /// <param name="androidSignature">The android signature, only valid if the platform is android, if not, the value is null</param>
    public bool GetReceipt(Product purchaseProduct, out string receiptJson, out string androidSignature)
    {
        // Both outputs are null before any early return, so a false result always comes with null
        // outputs.
        receiptJson = null;
        androidSignature = null;
        string base64Receipt = string.Empty;

        if (!purchaseProduct.hasReceipt)
            return false;

        Dictionary<string, object> wrapper = (Dictionary<string, object>)HSMiniJSON.Json.Deserialize(purchaseProduct.receipt);

        if (wrapper == null || wrapper != null && wrapper.Count == 0)
        {
            return false;
        }

        // The dictionary indexer throws KeyNotFoundException if the wrapper has no "Payload" key.
        string payload = (string)wrapper["Payload"];

        // On Android the payload is itself JSON holding the purchase data and its signature. On
        // platforms other than Android and iOS this still returns true, with both outputs null.
        if (Application.platform == RuntimePlatform.Android)
        {
            Dictionary<string, object> data = (Dictionary<string, object>)HSMiniJSON.Json.Deserialize(payload);
            androidSignature = (string)data["signature"];
            receiptJson = (string)data["json"];
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            receiptJson = payload;
        }

        return true;
    }

    /// <summary>
    /// Performs the local validation in the client side, check the tangle obfuscation class and execute the editor/Locator/GoogleTangle script to generate it
    /// </summary>
    /// <returns><c>true</c>, if validation was locally, <c>false</c> otherwise.</returns>
    /// <param name="product">Any IAP (types: consumable, non consumable and Subscription)</param>
    /// <param name="isSubscription">indicates if the IAP is a subscription, for subscriptions should not appear any duplicated message</param>
    /// <param name="purchaseReceipt">Receipt of the purchase if the local validation succeded, in other case, the IPurchaseReceipt will be null</param>
    public bool LocalValidation(Product product, bool isSubscription, out IPurchaseReceipt purchaseReceipt)
    {
        // In the editor no receipt is checked. The call returns true with a null receipt.
        if (Application.isEditor)
        {
            purchaseReceipt = null;
            return true;
        }

        // Receipts are checked against the store key data and this app's identifier.
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        purchaseReceipt = null;
        bool isValidPurchase = true;

        try
        {
            // Validate throws IAPSecurityException for a receipt it rejects. A subscription takes
            // the last returned receipt, and any other product takes the first.
            IPurchaseReceipt[] result = validator.Validate(product.receipt);

            int index = 0;
            if (isSubscription)
            {
                index = result.Length - 1;
            }
            purchaseReceipt = result[index];
        }
        catch (IAPSecurityException ex)
        {
            if (Application.isEditor)
                isValidPurchase = true;
            else
                isValidPurchase = false;
        }

        // True unless Validate threw IAPSecurityException.
        return isValidPurchase;
    }

    /// <summary>
    /// Performs the server side validation for the IOS platform
    /// </summary>
    /// <param name="receipt">Receipt.</param>
    /// <param name="receiptJson">Receipt in raw json.</param>
    /// <param name="userId">User identifier</param>
    /// <param name="isDebugBuild">is the development version?</param>
    /// <param name="callback">
    /// callback with two params
    ///     Response: Type of the response [Timeout, NetworkError, InvalidPurchase, Success, SeialationError]
    ///     Error: error description if any
    /// </param>
    public void ServerValidationiOS(IPurchaseReceipt receipt, string receiptJson, string userId, bool isDebugBuild, Action<ValidationResponses, string> callback)
    {
        string jsonToSend = null;

        // In the editor the callback runs at once with Success and no request is sent, so a null
        // receipt from LocalValidation never reaches receipt.transactionID.
        if (Application.isEditor)
        {
            callback(ValidationResponses.Success, "Editor Test Purchase");
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AppleValidationData data = new AppleValidationData()
            {
                user_id = userId,
                transaction_id = receipt.transactionID,
                receipt = receiptJson
            };

            jsonToSend = JsonUtility.ToJson(data);
        }

        // Off iOS no JSON is built, and the callback runs synchronously with None instead of after
        // a request.
        if (jsonToSend != null)
            StartCoroutine(SendValidationRequest(jsonToSend, isDebugBuild, callback));
        else
            callback(ValidationResponses.None, "validationJson is null, invalid platform only iOS and Android are supported");
    }

    /// <summary>
    /// Performs the server side validation for the Android platform
    /// </summary>
    /// <param name="receiptJson">Receipt in raw json.</param>
    /// <param name="transactionID">Transaction identifier.</param>
    /// <param name="userId">User identifier</param>
    /// <param name="androidSignature">Android signature.</param>
    /// <param name="isDebugBuild">is the development version?</param>
    /// <param name="callback">
    /// callback with two params
    ///     Response: Type of the response [Timeout, NetworkError, InvalidPurchase, Success, SeialationError]
    ///     Error: error description if any
    /// </param>
    public void ServerValidationAndroid(string receiptJson, string transactionID, string userId, string androidSignature, bool isDebugBuild, Action<ValidationResponses, string> callback)
    {
        string jsonToSend = null;


        if (Application.isEditor)
        {
            callback(ValidationResponses.Success, "Editor Test Purchase");
            return;
        }

        // No platform check here, so any non-editor platform sends the Android payload.
        GoogleAndroidData data = new GoogleAndroidData()
        {
            user_id = userId,
            transaction_id = transactionID,
        };

        // The nested receipt object already exists through its field initializer. The serialized
        // shape is {"user_id":..,"transaction_id":..,"receipt":{"data":..,"signature":..}}.
        data.receipt.signature = androidSignature;
        data.receipt.data = receiptJson;

        jsonToSend = JsonUtility.ToJson(data);

        StartCoroutine(SendValidationRequest(jsonToSend, isDebugBuild, callback));
    }

    /// <summary>
    /// Coroutine that posts the JSON and invokes the callback exactly once, on every path.
    /// </summary>
    IEnumerator SendValidationRequest(string validationJson, bool isDebugBuild, Action<ValidationResponses, string> callback)
    {
        //validation endpoints
        string validationUri = (isDebugBuild) ? m_developmentUri : m_releaseUri;

        UnityWebRequest validationRequest = new UnityWebRequest();
        validationRequest.url = validationUri;
        validationRequest.downloadHandler = new DownloadHandlerBuffer();
        validationRequest.method = "POST";
        validationRequest.SetRequestHeader("Content-Type", "application/json");
        byte[] bytes = Encoding.UTF8.GetBytes(validationJson);
        validationRequest.uploadHandler = new UploadHandlerRaw(bytes);
        // The send is not yielded on directly. Polling each frame lets the coroutine give up after
        // VALIDATION_TIMEOUT.
        validationRequest.SendWebRequest();

        float timeStamp = Time.unscaledTime;
        float timeDiff = 0f;

        // The do-while always waits at least one frame before checking completion.
        do
        {
            yield return null;
            timeDiff = Time.unscaledTime - timeStamp;
        } while (!validationRequest.isDone && timeDiff < VALIDATION_TIMEOUT);

        // Strictly greater, while the loop exits at 10 or more. A request that finishes in a frame
        // measured at 10.02 s is still reported as Timeout.
        bool timeOut = timeDiff > VALIDATION_TIMEOUT;

        ValidationResponses response = ValidationResponses.None;

        // isHttpError is set for response codes of 400 and above. A successful response body is
        // not read.
        if (!validationRequest.isNetworkError && !validationRequest.isHttpError && !timeOut)
        {
            response = ValidationResponses.Success;
            callback(response, "Success");
        }
        else
        {
            string errorMsg = null;
            if (timeOut)
            {
                response = ValidationResponses.Timeout;
                errorMsg = "Timeout";
            }
            else
            {
                if (validationRequest.isNetworkError)
                {
                    response = ValidationResponses.NetworkError;
                    errorMsg = string.Format("Network Error: {0}", validationRequest.error);
                }
                else if (validationRequest.isHttpError)
                {
                    // Only status 400 carries a structured body
                    // {"success":..,"error":{"code":..,"desc":..,"name":..}}. Its inner code, not
                    // the HTTP status, selects the response.
                    if (validationRequest.responseCode == 400)
                    {
                        //Bad request, should specify extra errors
                        string errorJson = validationRequest.downloadHandler.text;

                        ErrorResponse validationError = null;

                        try
                        {
                            // JsonUtility throws on malformed JSON. The catch leaves
                            // validationError null, which reports SerializationError.
                            validationError = JsonUtility.FromJson<ErrorResponse>(errorJson);
                        }
                        catch (Exception ex)
                        {
                            //no code needed
                        }

                        if (validationError != null)
                        {
                            // The server's description becomes the message passed to the callback.
                            errorMsg = validationError.error.desc;

                            switch (validationError.error.code)
                            {
                                case 401:
                                    response = ValidationResponses.InvalidPurchase;
                                    break;
                                case 402:
                                    response = ValidationResponses.DuplicatedValidPurchase;
                                    break;
                                case 403:
                                    response = ValidationResponses.DuplicatedInvalidPurchase;
                                    break;
                                case 404:
                                    response = ValidationResponses.InvalidBundleId;
                                    break;
                                case 405:
                                    response = ValidationResponses.InvalidPackageName;
                                    break;
                                case 406:
                                    response = ValidationResponses.PurchaseNotExist;
                                    break;
                                case 407:
                                    response = ValidationResponses.DuplicatedSubscription;
                                    break;
                                default:
                                    response = ValidationResponses.UnknownValidationError;
                                    break;
                            }
                        }
                        else
                        {
                            response = ValidationResponses.SerializationError;
                            errorMsg = "Error 400 received but we failed serializing the response";
                        }
                    }
                    else
                    {
                        //other errors
                        response = ValidationResponses.HttpError;
                        // Any other HTTP status reports UnityWebRequest's own error text.
                        errorMsg = validationRequest.error;
                    }

                }
            }

            callback(response, errorMsg);
        }
    }

    #region Server request classes
    /// <summary>
    /// Field names are snake_case because JsonUtility writes field names verbatim as the JSON keys
    /// the server reads.
    /// </summary>
    [Serializable]
    class AppleValidationData
    {
        public string user_id;
        public string transaction_id;
        public string receipt;
    }

    [Serializable]
    class GoogleAndroidData
    {
        [Serializable]
        public class Receipt
        {
            public string data;
            public string signature;
        }
        public string user_id;
        public string transaction_id;
        public Receipt receipt = new Receipt();
    }

    #endregion

    #region Server response classes
    [Serializable]
    class SuccessResponse
    {
    }

    /// <summary>
    /// Mirrors the body of a 400 response. The error object is preallocated so the field is never
    /// null after construction.
    /// </summary>
    [Serializable]
    class ErrorResponse
    {
        [Serializable]
        public class Error
        {
            public int code;
            public string desc;
            public string name;
        }
        public bool success;
        public Error error = new Error();
    }
    #endregion
}
