// Stand-in for Unity IAP (UnityEngine.Purchasing): products are configured and the listener is
// initialised at once; the store answers unpaid, so every purchase fails (PaymentDeclined, or
// ProductUnavailable for an id never configured), and restoring finds nothing to restore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public static class AmazonApps { public const string Name = "AmazonApps"; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }

        public string id { get; }
        public ProductType type { get; }
    }

    public class Product
    {
        public Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; }
        public string receipt { get; set; }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored here, and the builder is always a new empty one; in Unity IAP
        /// the modules choose the store that is used.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The per-store ids are ignored, and only the product id and type are kept; Unity IAP uses
        /// them to map each product to its id on each store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    /// <summary>The store behind the purchases: it answers each purchase unpaid and restores nothing.</summary>
    public class Store : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal IStoreListener listener;
        internal List<ProductDefinition> products;

        public void InitiatePurchase(string productId)
        {
            ProductDefinition definition = products.FirstOrDefault(p => p.id == productId);
            Product product = new Product(definition ?? new ProductDefinition(productId, ProductType.Consumable));
            Purchase(listener, product, definition != null);
        }

        /// <summary>Answers a purchase: no payment is taken here.</summary>
        protected virtual void Purchase(IStoreListener buyer, Product product, bool isConfigured)
        {
            buyer.OnPurchaseFailed(product, isConfigured ? PurchaseFailureReason.PaymentDeclined : PurchaseFailureReason.ProductUnavailable);
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback) { callback(true); }
    }

    public static class UnityPurchasing
    {
        /// <summary>The store the next Initialize connects to.</summary>
        public static Store store = new Store();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            store.listener = listener;
            store.products = builder.products;
            // The listener is initialised synchronously, inside this call, and OnInitializeFailed
            // is never called; Unity IAP answers later, once the store has replied, and may report
            // a failure.
            listener.OnInitialized(store, store);
        }
    }
}
