/*
 * Runs the item shop from a fixed list of eight entries, built on first access. On a buy click it
 * checks per-type limits and the saved money balance, deducts the price and runs the entry's
 * success callback. Count items add their quantity to a saved counter and save, while exp entries
 * grant exp through MainController. The scroll controller's current index selects the entry, and
 * ShopItemView is refreshed after every attempt.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemController : MonoBehaviour, FrameRule
{
    public HorizontalScrollController _scrollController;

    private List<ItemData> _shopItemViewData;

    /// <summary>
    /// The list is built lazily on first read, so the view can read it from its own Start whichever
    /// Start runs first.
    /// </summary>
    public List<ItemData> ShopItemViewData
    {
        get
        {
            if (_shopItemViewData == null)
            {
                InitShopItemData();
            }

            return _shopItemViewData;
        }
    }

    public ItemData GetCurrentShopItem()
    {
        return ShopItemViewData[_scrollController.GetCurrentIndex()];
    }

    private void OnEnable()
    {
        MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.ShopItem);
        // The main view's shop button is hidden while this frame is active and shown again in
        // OnDisable.
        MainManager._manager._mainView._buttonToItemShop.gameObject.SetActive(false);
        MainManager._manager._shopItemView._background.SetActive(true);
    }
    private void OnDisable()
    {
        MainManager._manager._mainView._buttonToItemShop.gameObject.SetActive(true);
    }

    private void Start()
    {
        MainManager._manager._mainController._preFrameOrder = this;
    }

    private void Update()
    {

    }


    public void OnButtonPuchaseShopItem_Click()
    {
        int index = _scrollController.GetCurrentIndex();
        int currentMoney = SaveManager.GetMoney();
        // This reads the backing field rather than ShopItemViewData, so the list must already have
        // been built by an earlier read.
        int cost = _shopItemViewData[index].ItemCost;

        // IsCanBuy runs first and may show the limit panel even when money is also short; both
        // checks must pass for the purchase.
        if (IsCanBuy(index) && currentMoney >= cost)
        {
            Debug.Log("-> Purchase " + _shopItemViewData[index].ItemName + " Success !");
            // Money is deducted before the callback grants the item.
            MainManager._manager._mainController.MinusPlayerMoney(cost);
            _shopItemViewData[index].EventBuySuccess();
        }
        else
        {
            Debug.Log("-> Purchase Fail !");
        }

        // The view is refreshed after both success and failure, so the buy button reflects the new
        // balance.
        MainManager._manager._shopItemView.RefreshCurrentItemTitleAndInfo();
    }

    private void InitShopItemData()
    {
        _shopItemViewData = new List<ItemData>();

        UnityMyMultiLanguage.MLTexts _texts = UnityMyMultiLanguage.MLManager.Texts;
        // The count passed to each callback matches the ItemCount shown; for example, 50 money
        // buys 9 speed-up items.
        _shopItemViewData.Add(new ItemData(ItemData.Type.SpeedUp, _texts.SHOP_ITEM_SPEED_UP, _texts.SHOP_ITEM_INFO_SPEED_UP, 50, 9, () =>
        {
            OnBuyItemSpeedUpSuccess(9);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.MoneyMax, _texts.SHOP_ITEM_MONEY_LEVEL_MAX, _texts.SHOP_ITEM_INFO_MONEY_LEVEL_MAX, 150, 7, () =>
        {
            OnBuyItemMoneyMaxSuccess(7);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.ExpUp, _texts.SHOP_ITEM_EXP_UP, _texts.SHOP_ITEM_INFO_EXP_UP, 150, 5, () =>
        {
            OnBuyExpUpSuccess(5);
        }));
        // The five Exp entries differ only in price and in the exp amount passed to
        // OnBuyExpSuccess, and each has a count of 1.
        _shopItemViewData.Add(new ItemData(ItemData.Type.Exp, _texts.SHOP_ITEM_EXP_50000, _texts.SHOP_ITEM_INFO_EXP_50000, 75, 1, () =>
        {
            OnBuyExpSuccess(50000);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.Exp, _texts.SHOP_ITEM_EXP_120000, _texts.SHOP_ITEM_INFO_EXP_120000, 150, 1, () =>
        {
            OnBuyExpSuccess(120000);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.Exp, _texts.SHOP_ITEM_EXP_400000, _texts.SHOP_ITEM_INFO_EXP_400000, 450, 1, () =>
        {
            OnBuyExpSuccess(400000);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.Exp, _texts.SHOP_ITEM_EXP_1000000, _texts.SHOP_ITEM_INFO_EXP_1000000, 900, 1, () =>
        {
            OnBuyExpSuccess(1000000);
        }));
        _shopItemViewData.Add(new ItemData(ItemData.Type.Exp, _texts.SHOP_ITEM_EXP_2000000, _texts.SHOP_ITEM_INFO_EXP_2000000, 1500, 1, () =>
        {
            OnBuyExpSuccess(2000000);
        }));
    }

    void OnBuyItemSpeedUpSuccess(int getCount)
    {
        int count = SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP);
        // The purchase adds to the stored count, so 3 owned plus 9 bought stores 12, and the
        // result is then saved.
        count += getCount;
        SaveManager.SetItemCount(GameDefinition.ItemKey.SPEED_UP, count);

        SaveManager.SaveData();
    }
    void OnBuyItemMoneyMaxSuccess(int getCount)
    {
        int count = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX);
        count += getCount;
        SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX, count);

        SaveManager.SaveData();
    }

    void OnBuyExpUpSuccess(int getCount)
    {
        int count = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP);
        count += getCount;
        SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP, count);

        SaveManager.SaveData();
    }

    void OnBuyExpSuccess(int exp)
    {
        MainManager._manager._mainController.AddPlayerExp(exp);
    }

    private bool IsCanBuy(int index)
    {
        bool isCan = true;
        if (_shopItemViewData[index].ItemType == ItemData.Type.Exp)
        {
            // Exp entries are refused once saved exp reaches 90000000.
            isCan = SaveManager.GetExp() >= 90000000 ? false : true;
        }
        else if (_shopItemViewData[index].ItemType == ItemData.Type.SpeedUp)
        {
            // Counted items are refused only once their count exceeds 9000, so a count of exactly
            // 9000 can still buy and reach 9009 with a speed-up purchase.
            isCan = SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP) > 9000 ? false : true;
        }
        else if (_shopItemViewData[index].ItemType == ItemData.Type.MoneyMax)
        {
            isCan = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX) > 9000 ? false : true;
        }
        else if (_shopItemViewData[index].ItemType == ItemData.Type.ExpUp)
        {
            isCan = SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP) > 9000 ? false : true;
        }

        if (!isCan)
        {
            // A refused purchase shows the PanelGameLimit found in the scene.
            GameObject.FindObjectOfType<PanelGameLimit>().Show();
        }

        return isCan;
    }

    public void RecodePageCommand()
    {

    }
}
