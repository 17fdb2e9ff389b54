// Stand-in for the Tenjin attribution SDK (Tenjin.getInstance and BaseTenjin): each call is only logged.
using UnityEngine;

public static class Tenjin
{
    static readonly BaseTenjin s_Instance = new BaseTenjin();

    public static BaseTenjin getInstance(string apiKey)
    {
        Debug.Log("[Tenjin stand-in] getInstance " + apiKey);
        return s_Instance;
    }
}

public class BaseTenjin
{
    public void Connect()
    {
        Debug.Log("[Tenjin stand-in] Connect");
    }

    /// <summary>
    /// receipt and signature are ignored; no purchase is sent or validated.
    /// </summary>
    public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
    {
        Debug.Log("[Tenjin stand-in] Transaction " + productId + " " + quantity + " x " + unitPrice + " " + currencyCode + " " + transactionId);
    }
}
