/*
 * On each purchase, gets the Tenjin instance for the key, connects, then sends one transaction:
 * product id, ISO currency, quantity 1, localized price as double, transaction id and receipt.
 */
using UnityEngine.Purchasing;

/// <summary>
/// Reports completed purchases to Tenjin attribution.
/// </summary>
public static class TenjinManager
{
    private const string API_KEY = "TENJIN_API_KEY";

    public static void OnProcessPurchase(Product product)
    {
        BaseTenjin instance = Tenjin.getInstance(API_KEY);
        instance.Connect();
        instance.Transaction(product.definition.id, product.metadata.isoCurrencyCode, 1, (double)product.metadata.localizedPrice,
            product.transactionID, product.receipt, null);
    }
}
