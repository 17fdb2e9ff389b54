/*
 * Starts Unity IAP once with every consumable id from IAPShoppingCart and sends each purchase
 * result to callbacks kept per product id. Init passes the empty shared _products dictionary to
 * IAPShoppingCart.Init before the store starts. Every id that PurchaseConsumableProduct buys must
 * then have an entry in that dictionary. PurchaseConsumableProduct needs OnInitialized to have run
 * first, because it calls the _storeController that OnInitialized sets. ProcessPurchase and
 * OnPurchaseFailed look the callbacks up again by the purchased product's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityMyIAP
{
    /// <summary>
    /// Wraps Unity IAP: Init starts the store once with the consumable products of IAPShoppingCart
    /// and hands its controller to the cart; a purchase answers through the product's callbacks
    /// with the product id.
    /// </summary>
    public static class IAPManager
    {
        private static Dictionary<string, MyIAPProduct> _products;
        private static IStoreController _storeController;

        /// <summary>
        /// Later calls do nothing. The cart has the controller only once the store answers.
        /// </summary>
        public static void Init()
        {
            // The dictionary also serves as the once-only flag. It is set before the store
            // answers, so a second call made during initialization also returns, even if that
            // initialization later fails.
            if (_products != null)
                return;

            _products = new Dictionary<string, MyIAPProduct>();
            IAPShoppingCart.Init(_products);

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (string productId in IAPShoppingCart.ConsumableProductId)
            {
                builder.AddProduct(productId, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(new StoreListener(), builder);
        }

        public static void PurchaseConsumableProduct(IAPShoppingCart.ConsumableProduct product, Action<string> onSuccess, Action<string> onFail)
        {
            // The enum value indexes ConsumableProductId, so the enum's order must match the order
            // of that list.
            string productId = IAPShoppingCart.ConsumableProductId[(int)product];
            // Callbacks are stored per product. If the same product is bought again before the
            // first purchase answers, the new callbacks replace the first caller's.
            _products[productId].OnPurchaseSuccessCallback = onSuccess;
            _products[productId].OnPurchaseFailCallback = onFail;
            _storeController.InitiatePurchase(productId);
        }

        private class StoreListener : IStoreListener
        {
            public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
            {
                _storeController = controller;
                IAPShoppingCart.SetIStoreController(controller);
            }

            public void OnInitializeFailed(InitializationFailureReason error)
            {
                Debug.Log("-> IAP initialize failed: " + error);
            }

            public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
            {
                string productId = e.purchasedProduct.definition.id;
                if (_products[productId].OnPurchaseSuccessCallback != null)
                    _products[productId].OnPurchaseSuccessCallback(productId);
                // Complete tells Unity IAP the purchase is fully handled, so it is not delivered
                // to ProcessPurchase again.
                return PurchaseProcessingResult.Complete;
            }

            public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
            {
                string productId = product.definition.id;
                Debug.Log("-> IAP purchase failed: " + productId + " " + failureReason);
                if (_products[productId].OnPurchaseFailCallback != null)
                    _products[productId].OnPurchaseFailCallback(productId);
            }
        }
    }
}
