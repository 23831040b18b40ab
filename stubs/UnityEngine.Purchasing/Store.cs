// Stand-in for Unity IAP (UnityEngine.Purchasing): the configuration builder, the store's start-up and
// its controller. No store is reached: initialisation reports the products from the builder on a
// later frame; a purchase is answered on a later frame as unpaid (OnPurchaseFailed, PaymentDeclined)
// unless a test has marked that product paid (MarkPaid), in which case the listener's
// ProcessPurchase gets the product with a receipt that carries no valid signature. Restoring
// replays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static int transactions;

        /// <summary>The product ids whose purchase the store stand-in has been asked to confirm.</summary>
        public static readonly List<string> confirmed = new List<string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            foreach (ProductDefinition definition in builder.products) store.products.Add(new Product(definition));
            EngineLoop.Post(() => listener.OnInitialized(store, store));
        }

        /// <summary>For a test: the store answers the next purchases of this product as paid.</summary>
        public static void MarkPaid(string productId) { paid.Add(productId); }

        internal static void Reset()
        {
            paid.Clear();
            confirmed.Clear();
            transactions = 0;
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; } = new ProductCollection();

            public Store(IStoreListener listener) { this.listener = listener; }

            public void InitiatePurchase(Product product)
            {
                EngineLoop.Post(() =>
                {
                    if (!paid.Contains(product.definition.id))
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.transactionID = "T" + (++transactions);
                    string payload = Json(new Dictionary<string, object> { { "json", Json(new Dictionary<string, object> { { "productId", product.definition.id }, { "orderId", product.transactionID } }) }, { "signature", string.Empty } });
                    product.receipt = Json(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", product.transactionID }, { "Payload", payload } });
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            public void ConfirmPendingPurchase(Product product) { confirmed.Add(product.definition.id); }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            public void RestoreTransactions(Action<bool> callback) { EngineLoop.Post(() => callback(true)); }

            static string Json(object value) { return Newtonsoft.Json.JsonConvert.SerializeObject(value); }
        }
    }
}
