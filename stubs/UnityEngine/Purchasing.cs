// Stand-in for Unity IAP, the old 1.x API (UnityEngine.Purchasing, UnityEngine.Purchasing.Security), the billing
// behind the shop. It answers unpaid: UnityPurchasing.Initialize builds the products from the builder and calls
// OnInitialized at once, so the shop opens; every purchase the game initiates fails with PaymentDeclined and never
// reaches ProcessPurchase; nothing is replayed at initialisation. Only a test's own call to
// UnityPurchasing.TestCompletePurchase(productId) makes a payment succeed: off by default, nothing in the game, the
// Player, a setting, a file or an environment variable calls it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    // The store-specific extensions: the game only declares fields of these types.
    public interface IExtensionProvider
    {
    }

    public interface IAppleExtensions
    {
    }

    public interface IMoolahExtension
    {
    }

    public interface ISamsungAppsExtensions
    {
    }

    public interface IMicrosoftExtensions
    {
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public enum ProductType
    {
        Consumable
    }

    public enum AndroidStore
    {
        GooglePlay
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    // Never raised here: initialisation always succeeds.
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<Product> products)
        {
            all.AddRange(products);
        }

        // The product of that id, or null when the builder did not add it.
        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    // A product's id in each store, written as a collection initializer: new IDs { { id, GooglePlay.Name } }.
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
                byStore[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return byStore.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public AndroidStore androidStore
        {
            get { return AndroidStore.GooglePlay; }
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();
        readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public T Configure<T>()
        {
            return (T)(object)googlePlay;
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(new ProductDefinition(id, type));
            return this;
        }

        class GooglePlayConfiguration : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key)
            {
            }
        }
    }

    public static class UnityPurchasing
    {
        // The store of the last Initialize: the one a test's payment goes to.
        static StoreController current;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = builder.Products.ConvertAll(d => new Product(d));
            current = new StoreController(listener, new ProductCollection(products));
            listener.OnInitialized(current, new ExtensionProvider());
        }

        // For tests only: the store takes payment for that product and hands it to the listener of the last
        // Initialize, as ProcessPurchase; returns what the listener answered.
        public static PurchaseProcessingResult TestCompletePurchase(string productId)
        {
            if (current == null)
                throw new InvalidOperationException("UnityPurchasing.Initialize has not been called");
            Product product = current.products.WithID(productId);
            if (product == null)
                throw new ArgumentException("No product " + productId + " was added to the builder", "productId");
            return current.Listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        class StoreController : IStoreController
        {
            internal readonly IStoreListener Listener;

            public ProductCollection products { get; private set; }

            internal StoreController(IStoreListener listener, ProductCollection products)
            {
                Listener = listener;
                this.products = products;
            }

            // Unpaid: the payment is always declined.
            public void InitiatePurchase(Product product)
            {
                Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        class ExtensionProvider : IExtensionProvider
        {
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Receipt validation: src only imports the namespace.
    public interface IPurchaseReceipt
    {
        string productID { get; }
    }
}
