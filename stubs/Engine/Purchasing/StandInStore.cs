// Stand-in for the app store behind Unity IAP. Every purchase is declined (unpaid) unless a test has called StandInStore.ApproveNextPurchase() first.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        static bool s_ApproveNext;
        static int s_Transactions;

        static StandInStore()
        {
            Host.OnReset += () => s_ApproveNext = false;
        }

        // Test hook only (nothing in the game, the start or the README calls it): the next purchase is paid.
        public static void ApproveNextPurchase()
        {
            s_ApproveNext = true;
        }

        internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.m_Products)
            {
                int price = 120 * (products.Count + 1);
                products.Add(new Product(d, new ProductMetadata("¥" + price, price, "JPY")));
            }
            Controller controller = new Controller(listener, new ProductCollection(products.ToArray()));
            Debug.Log("[IAP stand-in] Initialize with " + products.Count + " products");
            // At once, so the shop's Start already finds the products.
            listener.OnInitialized(controller, controller);
        }

        class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener m_Listener;

            public ProductCollection products { get; }

            public Controller(IStoreListener listener, ProductCollection products)
            {
                m_Listener = listener;
                this.products = products;
            }

            public void InitiatePurchase(Product product)
            {
                bool paid = s_ApproveNext;
                s_ApproveNext = false;
                Debug.Log("[IAP stand-in] InitiatePurchase " + product?.definition.id + (paid ? ": approved" : ": declined"));
                SdkFrame.Later(() =>
                {
                    if (paid)
                    {
                        product.transactionID = "standin-" + (++s_Transactions);
                        m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
                    }
                    else
                    {
                        m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    }
                });
            }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId));
            }
        }
    }
}
