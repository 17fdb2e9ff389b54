/*
 * Shows each shop slot's price and quantity at Start and, on each refresh, the selected entry's
 * title, info and whether the buy button can be pressed. All data comes from ShopItemController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemView : MonoBehaviour
{
    // 아이템 상점 뷰
    // 컴포넌트 : 아이템 이름, 정보, 수량, 버튼

    public Text _textItemTitle;
    public Text _textItemInfo;

    public GameObject[] _textItemsParent;

    public GameObject _background;

    public Button _buttonBuy;

    private void Start()
    {
        InitShopItemView();
    }

    public void InitShopItemView()
    {
        List<ItemData> shopitemViewData = MainManager._manager._shopItemController.ShopItemViewData;
        for (int i = 0; i < shopitemViewData.Count; i++)
        {
            // Slot i uses child 0 for the price and child 1 for "X" plus the quantity, so
            // _textItemsParent needs at least as many entries as the item list.
            _textItemsParent[i].transform.GetChild(0).GetComponent<Text>().text = shopitemViewData[i].ItemCost.ToString();
            _textItemsParent[i].transform.GetChild(1).GetComponent<Text>().text = "X" + shopitemViewData[i].ItemCount.ToString();
        }

        RefreshCurrentItemTitleAndInfo();
    }

    public void RefreshCurrentItemTitleAndInfo()
    {
        ItemData currentItem = MainManager._manager._shopItemController.GetCurrentShopItem();

        //타이틀
        _textItemTitle.text = currentItem.ItemName;

        //설명
        _textItemInfo.text = currentItem.ItemInfo;

        // The button is enabled only when saved money covers the price; the per-type limits are
        // checked only at purchase time.
        _buttonBuy.interactable = false;

        if (SaveManager.GetMoney() >= currentItem.ItemCost)
        {
            _buttonBuy.interactable = true;
        }
    }
}
