/*
 * Builds and drives a two-page power-up screen: a normal page of normal characters and skill
 * upgrades, and an extra page of extra characters. At Start it fills both item lists and creates a
 * scroll page object for each item that is not special. It then picks the active page, restoring a
 * page and index kept in static fields if one was recorded, and asks the view to draw. The scroll
 * controller's current index is used directly as an index into the active item list, so each
 * list's order must match the order of its page objects. Upgrade clicks check and spend saved exp,
 * level the item, refresh the view and save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpController : MonoBehaviour, FrameRule
{
    public GridLayoutGroup _pageToExtraPrefab;
    public GridLayoutGroup _pageBackPrefab;
    public GridLayoutGroup _pagePrefab;

    public HorizontalScrollViewType2 _page1;
    public HorizontalScrollViewType2 _page2;

    public PowerUpView _view;
    public Text _textEXP_Shortage;

    private List<IPowerUpItem> _powerUpItemViewData;
    private List<IPowerUpItem> _powerUpItemExtraViewData;

    private List<IPowerUpItem> _currentPowerUpItemDataList;

    private Page _currentPage;

    /// <summary>
    /// This is static so the saved index outlives this component when the screen is rebuilt. A
    /// value of -1 means there is nothing to restore, and InitPowerUpItemData resets it after use.
    /// </summary>
    private static int _currentIndexTemp = -1;
    /// <summary>
    /// Page to reopen on the next Start; none falls back to the normal page.
    /// </summary>
    private static Page _currentPageTemp;

    private enum Page
    {
        none,
        page1,
        page2
    }

    public HorizontalScrollViewType2 CurrentPage { get; private set; }

    private void Start()
    {
        InitPowerUpItemData();
        // This must follow InitPowerUpItemData, because the view reads CurrentPage and the active
        // item list to draw.
        MainManager._manager._powerUpView.InitPowerUpItemView();

        MainManager._manager._mainController._preFrameOrder = this;
        MainManager._manager._mainView._frameMaskController.DarkToLight();

        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        _textEXP_Shortage.text = texts.MAIN_SHOP_EXP;
    }

    public List<IPowerUpItem> CurrentPowerUpItemViewDataList { get { return _currentPowerUpItemDataList; } }

    public int GetCurrentIndex()
    {
        return CurrentPage._scrollController.GetCurrentIndex();
    }

    public IPowerUpItem GetCurrentPowerUpItem()
    {
        // The list indexer throws if the scroll index falls outside the active list, so page
        // objects and list entries must stay in step.
        return CurrentPowerUpItemViewDataList[CurrentPage._scrollController.GetCurrentIndex()];
    }

    private void OnEnable()
    {
        MainManager._manager._mainView.RefreshMainTitle(MainView.FrameType.PowerUp);
        GoogleAnalyticsV4.instance.LogScreen("Custom");
        SaveManager.FinishCheckNewCharacter();
    }

    public void OnButtonChangeToExtra_Click()
    {
        // Switching sets the page field, the enum and the active list together. RefreshAll then
        // finds item views only on this page, since the other page was just deactivated.
        CurrentPage = _page2;
        _currentPage = Page.page2;
        _currentPowerUpItemDataList = _powerUpItemExtraViewData;
        _page1.gameObject.SetActive(false);
        _page2.gameObject.SetActive(true);
        _view.RefreshAll();
        // Index 1 skips the leading back-button page at index 0.
        _page2._scrollController.ChangePageByIndex(1);
    }

    public void OnButtonChangeToNormal_Click()
    {
        CurrentPage = _page1;
        _currentPage = Page.page1;
        _currentPowerUpItemDataList = _powerUpItemViewData;
        _page2.gameObject.SetActive(false);
        _page1.gameObject.SetActive(true);
        _view.RefreshAll();
        // Index 1 is the first entry after the leading to-extra button page.
        _page1._scrollController.ChangePageByIndex(1);
    }

    public void OnButtonUpgradeItem_Click()
    {
        int index = CurrentPage._scrollController.GetCurrentIndex();
        int currentExp = SaveManager.GetExp();
        // The cost is read from the item under the scroll index. With too little exp, only the
        // hint frame is shown and nothing is spent.
        int cost = _currentPowerUpItemDataList[index].GetItemLevelUpCost();

        if (currentExp >= cost)
        {
            OnUpgradeSuccess();
        }
        else
        {
            _view._buyHineFrame.SetActive(true);
        }
    }

    private void OnUpgradeSuccess()
    {
        int index = CurrentPage._scrollController.GetCurrentIndex();

        // The cost is charged before AddLevel, so the amount taken is the same one the click
        // handler compared against exp; for example, exp 500 with cost 300 leaves 200.
        MainManager._manager._mainController.MinusPlayerExp(_currentPowerUpItemDataList[index].GetItemLevelUpCost());
        _currentPowerUpItemDataList[index].AddLevel();
        // The level-up animation plays first, then the slot and detail area are redrawn from the
        // new level. Saving comes last so the stored data includes both the spent exp and the
        // added level.
        MainManager._manager._powerUpView.ShinyItem();
        MainManager._manager._powerUpView.RefreshCurrentItemState();
        SaveManager.SaveData();
        SaveManager.FinishCheckNewCharacter();
    }

    private void InitPowerUpItemData()
    {
        // Both lists and both scroll pages are built before the current page is chosen, because
        // InitCurrentPageByEnum assigns one of those lists.
        InitPage1();
        InitPage2();
        InitCurrentPageByEnum(_currentPageTemp);

        // A saved index is applied only after the scroll controllers were initialized by InitPage1
        // and InitPage2.
        if (_currentIndexTemp != -1)
        {
            CurrentPage._scrollController.ChangePageByIndex(_currentIndexTemp);
        }

        // Clearing the statics makes the restore happen once; a later Start without a new
        // recording opens the normal page.
        _currentPageTemp = Page.none;
        _currentIndexTemp = -1;
    }

    private void InitCurrentPageByEnum(Page page)
    {
        // Both pages are hidden first so that exactly one is active after the switch.
        _page1.gameObject.SetActive(false);
        _page2.gameObject.SetActive(false);

        switch (page)
        {
            // Page.none, meaning no saved state, is treated the same as page1.
            case Page.none:
            case Page.page1:
                CurrentPage = _page1;
                _currentPage = Page.page1;
                _currentPowerUpItemDataList = _powerUpItemViewData;
                break;
            case Page.page2:
                CurrentPage = _page2;
                _currentPage = Page.page2;
                _currentPowerUpItemDataList = _powerUpItemExtraViewData;
                break;
        }

        CurrentPage.gameObject.SetActive(true);
    }


    private void InitPage1()
    {
        _powerUpItemViewData = new List<IPowerUpItem>();

        UnityMyMultiLanguage.MLTexts texts = UnityMyMultiLanguage.MLManager.Texts;
        // One instance serves as both the leading and the trailing entry on the normal page.
        ItemSpecialButton itemExtraButton = new ItemSpecialButton(-1, "To Extra", "To Extra");

        //Normal 캐릭터
        List<int> normalCharacter = SaveManager.GetNormalCharacterData();
        // Normal characters come first, in the order SaveManager returns them, and eleven skill
        // upgrades follow.
        foreach (int characterID in normalCharacter)
        {
            _powerUpItemViewData.Add(new ItemCharacter(characterID));
        }

        _powerUpItemViewData.Add(new ItemSpecialAttack((int)GameDefinition.SkillLevelKey.SPECIAL_ATTACK_POWER, texts.POWER_UP_ITEM_EX_SKILL_STR, texts.POWER_UP_ITEM_INFO_EX_SKILL_STR));
        _powerUpItemViewData.Add(new ItemSpecialRange((int)GameDefinition.SkillLevelKey.SPECIAL_ATTACK_RANGE, texts.POWER_UP_ITEM_EX_SKILL_DISTANCE, texts.POWER_UP_ITEM_INFO_EX_SKILL_DISTANCE));
        _powerUpItemViewData.Add(new ItemSpecialCharge((int)GameDefinition.SkillLevelKey.SPECIAL_ATTACK_CHARGE, texts.POWER_UP_ITEM_EX_SKILL_CD, texts.POWER_UP_ITEM_INFO_EX_SKILL_CD));
        _powerUpItemViewData.Add(new ItemBattleCastle((int)GameDefinition.SkillLevelKey.PLAYER_CASTLE_HP, texts.POWER_UP_ITEM_PLAYER_CASTLE_HP, texts.POWER_UP_ITEM_INFO_PLAYER_CASTLE_HP));
        _powerUpItemViewData.Add(new ItemCharacterCreateReduce((int)GameDefinition.SkillLevelKey.MONEY_CHARGE_SPEED, texts.POWER_UP_ITEM_ADD_MONEY_SPEED_UP, texts.POWER_UP_ITEM_INFO_ADD_MONEY_SPEED_UP));
        _powerUpItemViewData.Add(new ItemBattleMoney((int)GameDefinition.SkillLevelKey.MONEY_MAX_SIZE, texts.POWER_UP_ITEM_PLAYER_PURSE, texts.POWER_UP_ITEM_INFO_PLAYER_PURSE));
        _powerUpItemViewData.Add(new ItemEnemyMoneyRate((int)GameDefinition.SkillLevelKey.DEFEAT_ENEMY_MONEY_RATE, texts.POWER_UP_ITEM_DEFEAT_ENEMY_MONEY, texts.POWER_UP_ITEM_INFO_DEFEAT_ENEMY_MONEY));
        _powerUpItemViewData.Add(new ItemCharacterCreateReduce((int)GameDefinition.SkillLevelKey.CHARACTER_CD_REDUCE, texts.POWER_UP_ITEM_CHARACTER_CD, texts.POWER_UP_ITEM_INFO_CHARACTER_CD));
        _powerUpItemViewData.Add(new ItemBattleExpRate((int)GameDefinition.SkillLevelKey.BATTLE_EXP_RATE, texts.POWER_UP_ITEM_BATTLE_FINISH_EXP, texts.POWER_UP_ITEM_INFO_BATTLE_FINISH_EXP));
        _powerUpItemViewData.Add(new ItemPlayerStamina((int)GameDefinition.SkillLevelKey.PLAYER_MAX_STAMINA, texts.POWER_UP_ITEM_PLAYER_STAMINA, texts.POWER_UP_ITEM_INFO_PLAYER_STAMINA));
        _powerUpItemViewData.Add(new ItemGod((int)GameDefinition.SkillLevelKey.GOD_POWER, texts.POWER_UP_ITEM_GOD, texts.POWER_UP_ITEM_INFO_GOD));

        //Page Object 만들기
        List<GridLayoutGroup> pages = new List<GridLayoutGroup>();
        // A page object is made only for entries whose GetIsSpecialItem is false. The button
        // entries are added after this loop, so they never get a plain page here.
        for (int i = 0; i < _powerUpItemViewData.Count; i++)
        {
            if (!_powerUpItemViewData[i].GetIsSpecialItem())
            {
                pages.Add(CreateCustomButton(_pagePrefab, _page1));
            }
        }

        // The button entry and its page are placed at the same positions in both lists, index 0
        // and the end, which keeps indexes aligned. For example, with 3 normal characters the list
        // holds 14 entries, then 16, with button entries at 0 and 15.
        if (SaveManager.GetExtraCharacterData().Count > 0) // 추가할 캐릭터가 없다면 추가 안함
        {
            _powerUpItemViewData.Insert(0, itemExtraButton);
            _powerUpItemViewData.Add(itemExtraButton);
            GridLayoutGroup front = CreateCustomButton(_pageToExtraPrefab, _page1, OnButtonChangeToExtra_Click);
            pages.Insert(0, front);
            // SetSiblingIndex(0) moves the new page to the front of the menu node, so its layout
            // position matches its place in the pages list.
            front.transform.SetSiblingIndex(0);
            pages.Add(CreateCustomButton(_pageToExtraPrefab, _page1, OnButtonChangeToExtra_Click));
            // The scroll then starts on index 1, the first real item, instead of on the to-extra
            // page.
            _page1._scrollController._startPageIndex = 1;
        }

        _page1._pages = pages.ToArray();
        // Init runs after _pages is assigned, since the controller works from that array.
        _page1._scrollController.Init();
    }

    private void InitPage2()
    {
        _powerUpItemExtraViewData = new List<IPowerUpItem>();

        //Menu 추가
        ItemSpecialButton itemBackButton = new ItemSpecialButton(-1, "Back", "Back");
        // The back entry brackets the extra characters at both ends, mirroring the two back pages
        // created below.
        _powerUpItemExtraViewData.Add(itemBackButton);

        //캐릭터
        foreach (int characterID in SaveManager.GetExtraCharacterData())
        {
            _powerUpItemExtraViewData.Add(new ItemCharacter(characterID));
        }

        //Menu 추가
        _powerUpItemExtraViewData.Add(itemBackButton);

        //Page Object 만들기
        List<GridLayoutGroup> pages = new List<GridLayoutGroup>();
        // Back pages are created outside the loop, at index 0 and at the end, because the scroll
        // index reads straight into the list built above.
        pages.Add(CreateCustomButton(_pageBackPrefab, _page2, OnButtonChangeToNormal_Click));
        for (int i = 0; i < _powerUpItemExtraViewData.Count; i++)
        {
            if (!_powerUpItemExtraViewData[i].GetIsSpecialItem())
            {
                pages.Add(CreateCustomButton(_pagePrefab, _page2));
            }
        }

        pages.Add(CreateCustomButton(_pageBackPrefab, _page2, OnButtonChangeToNormal_Click));

        _page2._pages = pages.ToArray();
        _page2._scrollController.Init();
    }


    private GridLayoutGroup CreateCustomButton(GridLayoutGroup prefab, HorizontalScrollViewType2 pageParent, UnityEngine.Events.UnityAction action = null)
    {
        GridLayoutGroup page = Instantiate(prefab);

        // Passing false to SetParent keeps the prefab's local placement rather than its world
        // placement, and scale is then forced to 1.
        page.transform.SetParent(pageParent._transformMenuNode, false);
        page.transform.localScale = new Vector3(1, 1, 1);
        if (action != null)
        {
            // Only the first child's Button gets the listener, so button prefabs need their Button
            // on child 0.
            page.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(action);
        }

        return page;
    }

    public void RecodePageCommand()
    {
        // The closure is queued rather than run now. When it runs, it stores the current page and
        // scroll index in the statics and reopens this screen, whose Start restores them.
        MainController.MainFirstOrders.Add(() =>
        {
            _currentPageTemp = _currentPage;
            _currentIndexTemp = GetCurrentIndex();
            MainManager._manager._mainController.OnButtonToPowerUp_Click();
        });
    }
}
