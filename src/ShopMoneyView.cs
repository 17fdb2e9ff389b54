/*
 * Shows localized prices, removing every ".00", so "$2.00" becomes "$2".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopMoneyView : MonoBehaviour {
    public Text[] _textBuyMoney;

    public void SetLocalizationPrice (int index, string price) {
        _textBuyMoney[index].text = price.Replace(".00",String.Empty);
    }
}
