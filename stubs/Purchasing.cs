// Stand-in for Unity's in-app billing service (UnityEngine.Purchasing): no store is reached.
// Initialize reports the store ready with the products the builder added; every purchase is
// answered unpaid half a second later. Only a test, through the internal PayNextPurchase, can
// make one purchase pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        PaymentDeclined,
        ProductUnavailable,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductMetadata
    {
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public string id { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.Find(p => p.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        /// <summary>
        /// The stand-in has no catalogue: the title is the id, the description the type and
        /// the price unknown.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { id = id, metadata = new ProductMetadata { localizedTitle = id, localizedDescription = type.ToString(), localizedPriceString = "-" } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static int paidPurchases;

        /// <summary>
        /// For tests only: the next purchase is paid.
        /// </summary>
        internal static void PayNextPurchase() => paidPurchases++;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called at once, inside Initialize, with null for the extensions.
            // Unity's service calls back later, once the store answers, and passes an extension
            // provider.
            listener.OnInitialized(new Controller { listener = listener, products = builder.products }, null);
        }

        private class Controller : IStoreController
        {
            internal IStoreListener listener;

            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                bool paid = product != null && paidPurchases > 0;
                if (paid)
                {
                    paidPurchases--;
                }
                Engine.later.Add((() =>
                {
                    if (paid)
                    {
                        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    }
                    else
                    {
                        listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
                    }
                }, Engine.realtime + 0.5));
            }
        }
    }
}
