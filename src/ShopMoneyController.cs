/*
 * Runs the in-game currency shop. On enable it initializes the purchase manager, logs the screen
 * and raises the show event. Start builds the product-to-amount table and pushes each product's
 * localized price into the view. A button click picks a product by its position in that table and
 * refuses when the saved balance is above 900000. Otherwise it starts a purchase whose success
 * callback logs the sale, adds the product's amount to the saved money, saves, and raises the
 * success event. Start must run before any click or callback, since both read _productsMoney.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityMyIAP;
using UnityEngine.Purchasing;

public class ShopMoneyController : MonoBehaviour {

    /// <summary>
    /// Maps each consumable product to the currency amount it grants. It is filled once in
    /// InitProductsMoney, and its enumeration order defines the button indices.
    /// </summary>
    Dictionary<IAPShoppingCart.ConsumableProduct, int> _productsMoney;
    public ShopMoneyView _view;

    /// <summary>
    /// The three events start as empty delegates, so they can be invoked without null checks.
    /// </summary>
    public Action _OnShowEvent = delegate { };

    public Action _OnPurchaseMoneySuccess = delegate { };

    public Action _onHideEvent = delegate { };

    void OnEnable () {
        IAPManager.Init ();
        GoogleAnalyticsV4.instance.LogScreen ("MoneyShop");

        _OnShowEvent ();
    }

    void Start () {
        InitProductsMoney ();
        InitLocalizationPrice ();
    }

    public void InitLocalizationPrice () {
        foreach (IAPShoppingCart.ConsumableProduct iAPConsumableProductID in _productsMoney.Keys) {
            // The enum value is used as an index into both the store's product array and the
            // view's text array, so the enum order must match both.
            int productEnum = (int) iAPConsumableProductID;
            _view.SetLocalizationPrice (productEnum, IAPShoppingCart.GetProductCollection ().all[productEnum].metadata.localizedPriceString);
        }
    }

    public void OnButtonPurchaseMoney_Click (int index) {
        // This relies on the dictionary enumerating in insertion order: with the table as built,
        // index 2 gives Money180.
        var iAPConsumableProduct = _productsMoney.ElementAt (index).Key;
        int curMoney = SaveManager.GetMoney ();
        // Only the current balance is checked, not the balance plus the pack. At 899999 a 3900
        // pack still goes through, reaching 903899.
        if (curMoney > 900000) {
            FindObjectOfType<PanelGameLimit>().Show();
            return;
        }

        IAPManager.PurchaseConsumableProduct (iAPConsumableProduct, OnPurchaseMoneySuccess, null);
    }

    void OnPurchaseMoneySuccess (string keyRaw) {
        var productCollection = IAPShoppingCart.GetProductCollection ();
        // The raw store key is mapped back to the enum, which then indexes both the product
        // collection and _productsMoney.
        IAPShoppingCart.ConsumableProduct iAPConsumableProductID = IAPShoppingCart.FindConsumableProductEnumID (keyRaw);
        var product = productCollection.all[(int) iAPConsumableProductID];

        AppsFlyerManager.LogCostEvent (iAPConsumableProductID.ToString (), product.metadata.isoCurrencyCode,
            product.metadata.localizedPriceString, "1");
        TenjinManager.OnProcessPurchase (product);
        // The indexer throws KeyNotFoundException for a product that is missing from the table.
        AddPlayerMoney(_productsMoney[iAPConsumableProductID]);
    }

    /// <summary>
    /// Reads, adds and writes the saved balance, then persists it before raising the event, so
    /// listeners see the saved value.
    /// </summary>
    void AddPlayerMoney (int money) {
        int curMoney = SaveManager.GetMoney ();
        curMoney += money;
        SaveManager.SetMoney (curMoney);
        SaveManager.SaveData ();

        _OnPurchaseMoneySuccess ();
    }

    void InitProductsMoney () {

        _productsMoney = new Dictionary<IAPShoppingCart.ConsumableProduct, int> ();
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money30, 30);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money90, 90);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money180, 180);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money330, 330);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money690, 690);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money1080, 1080);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money1860, 1860);
        _productsMoney.Add (IAPShoppingCart.ConsumableProduct.Money3900, 3900);

    }

    /// <summary>
    /// Deactivating means OnEnable runs again on the next show, re-initializing purchases and
    /// logging the screen again.
    /// </summary>
    public void CloseSelfAtMain () {
        _onHideEvent ();

        this.gameObject.SetActive (false);
    }
}
