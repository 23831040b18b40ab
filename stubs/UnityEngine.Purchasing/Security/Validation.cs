// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security): the validator holds
// no key and refuses every receipt, as a store receipt without a valid signature is refused.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
        DateTime purchaseDate { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string transactionID { get; private set; }
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
    }

    public class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        public string transactionID { get; private set; }
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public DateTime subscriptionExpirationDate { get; private set; }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>
        /// This stub refuses every receipt with IAPSecurityException, unlike Unity IAP, which
        /// returns the parsed receipts when a receipt's signature checks out.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store key: the receipt cannot be validated");
        }
    }
}
