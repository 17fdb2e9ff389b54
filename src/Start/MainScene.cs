// Stand-in for the Unity scene "Main" (build index 2): the hub, its six frames, the masks, the login bonus, the tutorial and the limit panel.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    static partial void BuildTeam(TeamView view, TeamController controller, MainManager manager);
    static partial void BuildPowerUp(PowerUpView view, PowerUpController controller, MainManager manager);
    static partial void BuildGacha(GachaView view, GachaController controller, MainManager manager);
    static partial void BuildMap(MapView view, MapController controller, MainManager manager);

    public static void Build()
    {
        var root = Make("MainManager", null, typeof(RectTransform), typeof(Canvas), typeof(MainManager), typeof(MainView), typeof(MainController));
        var manager = root.GetComponent<MainManager>();
        var mainView = manager._mainView = root.GetComponent<MainView>();
        var main = manager._mainController = root.GetComponent<MainController>();

        // The hub: the title, money and exp, the frame buttons (hidden while a frame is open) and the top bar.
        mainView._textMainTitle = Make<Text>("_textMainTitle", root);
        mainView._textPlayerMoney = Make<Text>("_textPlayerMoney", root);
        mainView._textPlayerExp = Make<Text>("_textPlayerExp", root);
        mainView._objButtonsToFrame = Make("_objButtonsToFrame", root);
        var toMap = HubButton("_buttonToMap", mainView._objButtonsToFrame, 0f, -1f, main.OnButtonMap_Click);
        var toTeam = HubButton("_buttonToTeam", mainView._objButtonsToFrame, -5f, -3f, main.OnButtonTeam_Click);
        var toCustom = HubButton("_buttonToCustom", mainView._objButtonsToFrame, -2f, -3f, main.OnButtonToPowerUp_Click);
        var toGacha = HubButton("_buttonToGacha", mainView._objButtonsToFrame, 2f, -3f, main.OnButtonToGacha_Click);
        mainView._objNewSign = Make("_objNewSign", toCustom);
        mainView._objGachaTicketCount = Make("_objGachaTicketCount", toGacha);
        mainView._textGachaTicketCount = Make<Text>("_textGachaTicketCount", mainView._objGachaTicketCount);
        mainView._buttonReturn = HubButton("_buttonReturn", root, -8f, 4.3f, () => main.OnButtonChangeFrameBack_Click());
        mainView._buttonToMoneyShop = HubButton("_buttonToMoneyShop", root, -3f, 4.3f, main.OnButtonToShopMoney_Click);
        mainView._buttonToExpShop = HubButton("_buttonToExpShop", root, 1f, 4.3f, main.OnButtonToBuyExp_Click);
        mainView._buttonToItemShop = HubButton("_buttonToItemShop", root, 6f, 4.3f, main.OnButtonToShopItem_Click);

        // The frames, each hidden until opened; the team, power-up, gacha and map contents come from their builders.
        var team = Frame<TeamView, TeamController>("TeamFrame", root);
        manager._teamView = team.GetComponent<TeamView>();
        manager._teamController = team.GetComponent<TeamController>();
        BuildTeam(manager._teamView, manager._teamController, manager);
        var map = Frame<MapView, MapController>("MapFrame", root);
        manager._mapView = map.GetComponent<MapView>();
        manager._mapController = map.GetComponent<MapController>();
        BuildMap(manager._mapView, manager._mapController, manager);
        var powerUp = Frame<PowerUpView, PowerUpController>("PowerUpFrame", root);
        manager._powerUpView = powerUp.GetComponent<PowerUpView>();
        manager._powerUpController = powerUp.GetComponent<PowerUpController>();
        BuildPowerUp(manager._powerUpView, manager._powerUpController, manager);
        var gacha = Frame<GachaView, GachaController>("GachaFrame", root);
        manager._gachaView = gacha.GetComponent<GachaView>();
        manager._gachaController = gacha.GetComponent<GachaController>();
        BuildGacha(manager._gachaView, manager._gachaController, manager);
        mainView._shopItemHSVController = BuildShopItem(manager, Frame<ShopItemView, ShopItemController>("ShopItemFrame", root));
        BuildShopMoney(manager, Frame<ShopMoneyController, ShopMoneyView>("ShopMoneyFrame", root));
        foreach (var frame in new[] { team, map, powerUp, gacha })
        {
            frame.SetActive(false);
        }

        // The login bonus offer, shown by MainController.CheckLoginBonus.
        main._loginBonusFrame = Cover(Make("_loginBonusFrame", root));
        mainView._textLoginBonus = Make<Text>("_textLoginBonus", main._loginBonusFrame);
        main._buttonLoginBonusYes = Make<Button>("_buttonLoginBonusYes", main._loginBonusFrame);
        main._buttonLoginBonusNo = Make<Button>("_buttonLoginBonusNo", main._loginBonusFrame);
        main._loginBonusFrame.SetActive(false);

        // The frame mask: black, fading to light, and fading to dark before its callback.
        var frameMask = mainView._frameMaskController = Make<ChangeFrameMaskController>("_frameMaskController", root);
        var frameAnimator = frameMask.m_Animator = frameMask.gameObject.AddComponent<Animator>();
        frameAnimator.AddState("Black");
        frameAnimator.AddState("DarkToLight", 0.5f);
        frameAnimator.AddState("LightToDark", 0.5f).Event(0.5f, "ChangeFrameCallBack");
        frameMask.gameObject.SetActive(false);

        // The black mask: ShowOrHide 1 shows and ends in InvokeCallback; the hub hides it only through ShowAndHide (0 and the trigger), whose
        // clip shows, hides and calls nothing (a callback there would run the map's stale "show the map" again and leave the mask black).
        var blackMask = mainView._blackMaskController = Make<BlackMaskController>("_blackMaskController", root);
        var blackAnimator = blackMask._animator = blackMask.gameObject.AddComponent<Animator>();
        blackAnimator.AddState("Idle");
        blackAnimator.AddState("ShowAndHide").EnterOn("ShowAndHide").Next("Idle");
        blackAnimator.AddState("Show", 0.5f).EnterOn("ShowOrHide", 1).Event(0.5f, "InvokeCallback");
        blackAnimator.AddState("Hide", 0.5f).EnterOn("ShowOrHide", -1).Behaviour(new BlackMaskHideOver()).Next("Idle");

        // The black frame that fades out to the title.
        mainView._objBlackFrame = Make("_objBlackFrame", root);
        var relay = mainView._objBlackFrame.AddComponent<AnimationEvent>();
        relay._eventOnEnd = new UnityEvent();
        relay._eventOnEnd.AddListener(main.OnChangeScene_Invoke);
        EndsIn(mainView._objBlackFrame, "OnEnd_Invoke", 0.5f);
        mainView._objBlackFrame.SetActive(false);

        var limit = Make("PanelGameLimit", null, typeof(RectTransform), typeof(Canvas), typeof(PanelGameLimit)).GetComponent<PanelGameLimit>();
        limit._panel = Cover(Make("_panel", limit));
        Click(Make<Button>("ButtonCloseLimit", limit._panel), () => limit._panel.SetActive(false));
        limit._panel.SetActive(false);

        BuildTutorial(manager, toMap, toTeam, toCustom, toGacha);
        Basics();
    }

    static Button HubButton(string name, Object parent, float x, float y, UnityAction action)
    {
        var button = Click(Make<Button>(name, parent), action);
        button.transform.localPosition = new Vector3(x, y, 0f);
        return button;
    }

    static GameObject Frame<T1, T2>(string name, GameObject parent) where T1 : Component where T2 : Component
    {
        return Stretch(Make(name, parent, typeof(RectTransform), typeof(T1), typeof(T2)));
    }

    // The item shop: eight pages (each holding its cost and count labels) in a carousel with arrows; the title follows the page.
    static HorizontalScrollController BuildShopItem(MainManager manager, GameObject frame)
    {
        var view = manager._shopItemView = frame.GetComponent<ShopItemView>();
        var controller = manager._shopItemController = frame.GetComponent<ShopItemController>();
        var scroll = Make("ShopItemScroll", frame, typeof(RectTransform), typeof(ScrollRect), typeof(HorizontalScrollControllerType1), typeof(HorizontalScrollViewType2));
        var pages = scroll.GetComponent<HorizontalScrollViewType2>();
        var scrollController = controller._scrollController = pages._scrollController = scroll.GetComponent<HorizontalScrollControllerType1>();
        scrollController._scrollRect = scroll.GetComponent<ScrollRect>();
        scrollController._scrollView = pages;
        pages._transformMenuNode = Make("_transformMenuNode", scroll, typeof(RectTransform), typeof(HorizontalLayoutGroup)).transform;
        scrollController._scrollRect.content = (RectTransform)pages._transformMenuNode;
        pages._transformRadioButtonNode = Make("_transformRadioButtonNode", scroll).transform;
        pages._radioButtonPrefab = Make("_radioButtonPrefab", scroll, typeof(Button));
        pages._bUseRadio = false;
        pages._pages = new GridLayoutGroup[8];
        view._textItemsParent = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            pages._pages[i] = Make<GridLayoutGroup>("Page" + i, pages._transformMenuNode);
            view._textItemsParent[i] = pages._pages[i].gameObject;
            Make<Text>("ItemCost" + i, pages._pages[i]);
            Make<Text>("ItemCount" + i, pages._pages[i]);
        }
        pages._objNextPageArrow = Click(Make<Button>("_objNextPageArrow", scroll), pages.NextPageButton).gameObject;
        pages._objPreviousPageArrow = Click(Make<Button>("_objPreviousPageArrow", scroll), pages.PrePageButton).gameObject;
        pages._objNextPageArrow.tag = pages._objPreviousPageArrow.tag = "ScrollViewArrowButton";
        scrollController._scrollRect.onValueChanged.AddListener(v => view.RefreshCurrentItemTitleAndInfo());
        Fill(view);
        Click(view._buttonBuy, controller.OnButtonPuchaseShopItem_Click);
        frame.SetActive(false);
        return scrollController;
    }

    // The coin shop: eight packs, each button showing its localized price, and a close button.
    static void BuildShopMoney(MainManager manager, GameObject frame)
    {
        var controller = manager._shopMoneyController = frame.GetComponent<ShopMoneyController>();
        var view = controller._view = frame.GetComponent<ShopMoneyView>();
        view._textBuyMoney = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            int index = i;
            var button = Click(Make<Button>("ButtonPurchaseMoney" + i, frame), () => controller.OnButtonPurchaseMoney_Click(index));
            view._textBuyMoney[i] = Make<Text>("_textBuyMoney" + i, button);
        }
        Click(Make<Button>("CloseSelfAtMain", frame), controller.CloseSelfAtMain);
        Cover(frame).SetActive(false);
    }

    // TutorialMain on its own canvas: the mask, the message panel with OK, and the eleven highlights placed over the buttons the steps use.
    static void BuildTutorial(MainManager manager, Button toMap, Button toTeam, Button toCustom, Button toGacha)
    {
        var canvas = Make("TutorialCanvas", null, typeof(RectTransform), typeof(Canvas), typeof(TutorialMain));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
        var tutorial = canvas.GetComponent<TutorialMain>();
        var mainView = manager._mainView;
        tutorial._mask = Make("_mask", canvas, typeof(Image), typeof(UiTutorialMask)).GetComponent<UiTutorialMask>();
        tutorial._mask._canvas = canvas.GetComponent<Canvas>();
        // The mask only draws: section 0 needs the real map button through it. The loading mask and the step panel take the pointer;
        // each step's target is drawn above the panel (the highlights, and in section 3 the battle button and items moved onto this canvas).
        tutorial._mask.GetComponent<Image>().raycastTarget = false;
        tutorial._loadingMask = Cover(Make("_loadingMask", canvas, typeof(Image)));
        tutorial._panelTutorial = Cover(Make("_panelTutorial", canvas));
        tutorial._panelTutoralMessageBox = Make("_panelTutoralMessageBox", tutorial._panelTutorial);
        tutorial._textMessage = Make<Text>("_textMessage", tutorial._panelTutoralMessageBox);
        tutorial._buttonOk = Click(Make<Button>("_buttonOk", tutorial._panelTutorial), tutorial.OnButtonOK_Click);
        tutorial._panelTutorial.SetActive(false);
        tutorial._teamTutorialImage = Make("_teamTutorialImage", canvas, typeof(Image));
        tutorial._textDragCharacter = Make<Text>("_textDragCharacter", tutorial._teamTutorialImage);
        tutorial._teamTutorialImage.SetActive(false);
        tutorial._buttonToMap = toMap;
        tutorial._buttonToTeam = toTeam;
        tutorial._buttonToCustom = toCustom;
        tutorial._buttonToGacha = toGacha;
        tutorial._buttonToExp = mainView._buttonToExpShop;
        tutorial._buttonToItemShop = mainView._buttonToItemShop;
        tutorial._buttonToMoneyShop = mainView._buttonToMoneyShop;
        tutorial._buttonBack = mainView._buttonReturn;
        tutorial._buttonItemUpgrade = manager._powerUpView._buttonUpgrage;
        tutorial._buttonDrawGacha1 = manager._gachaView._btnGachaByTicket;
        tutorial._buttonBattleStart = manager._mapView._buttonBattleStart;
        var teamScroll = manager._teamView.horizontalScrollController;
        var powerUpPage = manager._powerUpController._page1;
        // What each highlight covers: 0 the message box, then the buttons in the order the steps use them.
        Component[] targets =
        {
            tutorial._panelTutoralMessageBox.transform, toCustom, powerUpPage, tutorial._buttonItemUpgrade, tutorial._buttonBack, toMap,
            tutorial._buttonBattleStart, toTeam, teamScroll, toGacha, tutorial._buttonDrawGacha1,
        };
        tutorial._buttonsSpecialAction = new GameObject[targets.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            var highlight = tutorial._buttonsSpecialAction[i] = Make("_buttonsSpecialAction" + i, canvas, typeof(Image), typeof(Button));
            if (targets[i] != null)
            {
                highlight.transform.position = targets[i].transform.position;
            }
            highlight.SetActive(false);
        }
    }
}
