/*
 * Keeps one static shopping cart for in-app purchases, mapping product id strings to enum values
 * by their position in matching arrays. Init must come first: it creates the cart, keeps the
 * caller's dictionary and adds one entry per consumable id. SetIStoreController must then be
 * called before GetProductCollection, because the collection is read from the stored store
 * controller. All public members are static and go through _Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityMyIAP
{
    /// <summary>
    /// 單個產品資訊物件
    /// </summary>
    public class MyIAPProduct
    {
        public Action<string> SubscribeSuccessCallback;
        public Action SubscribeFailCallback;
        public Action<string> OnPurchaseSuccessCallback;
        public Action<string> OnPurchaseFailCallback;
        public MyIAPProduct(Action<string> subScribeSuccessCallback = null, Action subscribeFailCallback = null)
        {
            SubscribeSuccessCallback = subScribeSuccessCallback;
            SubscribeFailCallback = subscribeFailCallback;
        }
    }

    /// <summary>
    /// 購物車
    /// </summary>
    public class IAPShoppingCart
    {
        /// <summary>
        /// Index i here must match ConsumableProduct value i; the lookup methods rely on this
        /// positional match.
        /// </summary>
        public static readonly string[] ConsumableProductId = {"money30",
                                                               "money90",
                                                               "money180",
                                                               "money330",
                                                               "money690",
                                                               "money1080",
                                                               "money1860",
                                                               "money3900"};
        public static readonly string[] NonConsumableProductId = new string[] {  };
        public static readonly string[] SubscriptionProductId = new string[] {  };

        /// <summary>
        /// 消耗品
        /// </summary>
        public enum ConsumableProduct
        {
            Money30,
            Money90,
            Money180,
            Money330,
            Money690,
            Money1080,
            Money1860,
            Money3900,
        }

        /// <summary>
        /// This is the caller's own dictionary, so the entries added by AddItems are visible to the
        /// caller.
        /// </summary>
        Dictionary<string, MyIAPProduct> _products;

        static IAPShoppingCart _Instance = null;
       
        IStoreController _iStroreController;

        public IAPShoppingCart()
        {
        }

        /// <summary>
        /// Dictionary.Add throws if the caller's dictionary already holds one of these ids, so Init
        /// expects a dictionary without them.
        /// </summary>
        void AddItems()
        {
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money30], 
                          new MyIAPProduct(
                              null, 
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money90], 
                          new MyIAPProduct(
                              null, 
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money180], 
                          new MyIAPProduct(
                              null, 
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money330],
                          new MyIAPProduct(
                              null,
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money690],
                          new MyIAPProduct(
                              null,
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money1080],
                          new MyIAPProduct(
                              null,
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money1860],
                          new MyIAPProduct(
                              null,
                              null
                              ));
            _products.Add(ConsumableProductId[(int)ConsumableProduct.Money3900],
                          new MyIAPProduct(
                              null,
                              null
                              ));
        }

        public static void CheckSubscriptionValid()
        {
        }

        public static void Init(Dictionary<string, MyIAPProduct> products)
        {
            // Only the first call takes effect; later calls log a message and leave the stored
            // dictionary as it was.
            if (_Instance == null)
            {
                _Instance = new IAPShoppingCart();
                _Instance._products = products;
                _Instance.AddItems();
            }
            else
            {
                Debug.Log("-> IAP Shopping Cart has already inited !");
            }
        }
        public static void SetIStoreController(IStoreController controller)
        {
            // Throws before Init, because _Instance is still null.
            _Instance._iStroreController = controller;
        }

        public static ProductCollection GetProductCollection()
        {
            return _Instance._iStroreController.products;
        }

        /// <summary>
        /// Finds the array position of the id and returns the enum value at the same position; for
        /// example, "money690" is found at index 4 and gives Money690.
        /// </summary>
        public static ConsumableProduct FindConsumableProductEnumID(string id)
        {
            // An id that is not in the array leaves index at -1, and GetValue(-1) then throws.
            int index = -1;
            for (int i = 0; i < ConsumableProductId.Length; i++)
            {
                if (ConsumableProductId[i] == id)
                {
                    index = i;
                    break;
                }
            }
            // Enum.GetValues lists values in ascending order, which matches array order here
            // because the enum values run from 0 to 7.
            ConsumableProduct result = (ConsumableProduct)(
            Enum.GetValues(typeof(ConsumableProduct))).GetValue(index);
            return result;
        }

        /// <summary>
        /// Uses the same positional lookup against NonConsumableProductId and NonConsumableProduct,
        /// so their orders must match.
        /// </summary>
        public static NonConsumableProduct FindNonConsumableProductEnumID(string id)
        {
            int index = -1;
            for (int i = 0; i < NonConsumableProductId.Length; i++)
            {
                if (NonConsumableProductId[i] == id)
                {
                    index = i;
                    break;
                }
            }
            NonConsumableProduct result = (NonConsumableProduct)(
                Enum.GetValues(typeof(NonConsumableProduct))).GetValue(index);
            return result;
        }

        /// <summary>
        /// Uses the same positional lookup against SubscriptionProductId and SubscriptionProduct,
        /// so their orders must match.
        /// </summary>
        public static SubscriptionProduct FindSubscriptionProductEnumID(string id)
        {
            int index = -1;
            for (int i = 0; i < SubscriptionProductId.Length; i++)
            {
                if (SubscriptionProductId[i] == id)
                {
                    index = i;
                    break;
                }
            }
            SubscriptionProduct result = (SubscriptionProduct)(
                Enum.GetValues(typeof(SubscriptionProduct))).GetValue(index);
            return result;
        }

        public enum NonConsumableProduct
        {
        }

        public enum SubscriptionProduct
        {
        }
    }
}
