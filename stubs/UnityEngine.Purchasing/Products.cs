// Stand-in for Unity IAP's (UnityEngine.Purchasing) products: their definition, store metadata and
// the receipt that the store attaches once a purchase is answered.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Stays empty, since no store fills it; Unity IAP takes it from the store's product
        /// listing.
        /// </summary>
        public string localizedPriceString { get; internal set; } = string.Empty;
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; } = new ProductMetadata();
        /// <summary>
        /// True for every product here; in Unity IAP the store decides it.
        /// </summary>
        public bool availableToPurchase { get; internal set; } = true;
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products = new List<Product>();

        public Product[] all { get { return products.ToArray(); } }

        internal void Add(Product product) { products.Add(product); }

        public Product WithID(string id) { return products.Find(p => p.definition.id == id); }
    }
}
