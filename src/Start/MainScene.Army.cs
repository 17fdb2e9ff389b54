// Stand-in for the Unity scene "Main" (part): what the team, power-up and gacha frames and their prefabs hold.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    /// <summary>
    /// Links view and controller, then builds the roster carousel, a hidden drag copy, the hint and
    /// instruction windows, ten team slots, the icon prefab and the drop areas.
    /// </summary>
    static partial void BuildTeam(TeamView view, TeamController controller, MainManager manager)
    {
        controller.m_TeamView = view;
        // Carousel types its controller as the base class, so it is cast back here, and the
        // controller reaches the view through _viewType.
        var roster = Carousel<HorizontialScrollController_InstanceButtonType, HorizontalScrollView_InstanceButtonType>("horizontalScrollController", view);
        view.horizontalScrollController = (HorizontialScrollController_InstanceButtonType)roster._scrollController;
        view.horizontalScrollController._viewType = roster;
        var page = Prefab("RosterPage", typeof(RectTransform), typeof(GridLayoutGroup));
        // Each roster page is a grid of 300 by 400 cells holding one RosterCharacter template.
        page.GetComponent<GridLayoutGroup>().cellSize = new Vector2(300, 400);
        DragCharacter(Make("RosterCharacter", page, typeof(Button), typeof(TeamDragCharacter)).GetComponent<TeamDragCharacter>());
        roster._menuPagePrefab = page;
        // The page, image and text arrays start empty; nothing here fills them.
        roster._pages = new GridLayoutGroup[0];
        roster._images = new Image[0];
        roster._texts = new Text[0];

        var holder = Make("TempCharacterHolder", view);
        view.m_TempCharacterObject = DragCharacter(Make<TeamDragCharacter>("m_TempCharacterObject", holder));
        // The holder is turned off after the copy is built, so the copy starts hidden without
        // being deactivated itself.
        holder.SetActive(false);

        view.HintWindow = Cover(Make("HintWindow", view, typeof(Image), typeof(Button))).GetComponent<Button>();
        view.HintText = Make<Text>("HintText", view.HintWindow);
        view.HintWindow.gameObject.SetActive(false);
        view.m_btnCharacterInstruction = Make<Button>("m_btnCharacterInstruction", view);
        view.m_btnCharacterInstructionText = Make<Text>("m_btnCharacterInstructionText", view.m_btnCharacterInstruction);
        view.m_btnCharacterInstructionText.text = "INFO";
        var info = view.m_IstructionWindow = Make("m_IstructionWindow", view);
        view.m_IstructionWindowTitle = Make<Text>("m_IstructionWindowTitle", info);
        view.m_IstructionWindowText = Make<Text>("m_IstructionWindowText", info);
        view.m_IstructionWindowIcon = Make<Image>("m_IstructionWindowIcon", info);
        view.m_btnCloseInstruction = Make<Button>("m_btnCloseInstruction", info);
        info.SetActive(false);

        view.m_CharacterListNode = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            view.m_CharacterListNode[i] = Make("m_CharacterListNode" + i, view).transform;
            // Ten slots in one row at y -300, 100 apart: i 0 sits at x -450 and i 9 at x 450.
            view.m_CharacterListNode[i].localPosition = new Vector3(-450 + 100 * i, -300, 0);
        }
        var icon = Prefab("m_CharacterIcon", typeof(RectTransform), typeof(Image), typeof(TeamDragItem)).GetComponent<TeamDragItem>();
        icon.m_SelfImage = icon.GetComponent<Image>();
        // Same tint and 1.2 maximum scale as the roster characters, but the icon gets no minimum
        // scale.
        icon.m_DragColor = new Color(1, 1, 1, 0.6f);
        icon.m_MaxDragScale = new Vector3(1.2f, 1.2f, 1);
        // The circle is hidden before Pressable runs; Pressable includes inactive children, so the
        // circle still loses raycasts.
        Fill(icon).m_CharacterCircle.SetActive(false);
        Pressable(icon, icon.m_SelfImage);
        view.m_CharacterIcon = icon;
        view.m_CharacterSettingArea = Make("m_CharacterSettingArea", view, typeof(Image), typeof(TeamDropBlock)).GetComponent<TeamDropBlock>();
        view.m_CharacterSettingArea.m_Image = view.m_CharacterSettingArea.GetComponent<Image>();
        view.m_CharacterThrowArea = Make("m_CharacterThrowArea", view, typeof(Image), typeof(TeamNoDropBlock)).GetComponent<TeamNoDropBlock>();
        view.m_CharacterThrowArea.m_Image = view.m_CharacterThrowArea.GetComponent<Image>();
        Fill(view);
        // Moved to last sibling after Fill so it draws above every sibling, including any that
        // Fill added; Unity UI draws later siblings on top.
        view.HintWindow.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Links view and controller both ways, then makes three page prefabs that differ only in their
    /// slot button's name, two carousels, the buy-hint frame, the evolution panel, the buttons and
    /// the sprite sets.
    /// </summary>
    static partial void BuildPowerUp(PowerUpView view, PowerUpController controller, MainManager manager)
    {
        view._controller = controller;
        controller._view = view;
        controller._pagePrefab = PowerUpPage("_pagePrefab", "Item");
        controller._pageToExtraPrefab = PowerUpPage("_pageToExtraPrefab", "OnButtonChangeToExtra_Click");
        controller._pageBackPrefab = PowerUpPage("_pageBackPrefab", "OnButtonChangeToNormal_Click");
        controller._page1 = Carousel<HorizontalScrollControllerType2, HorizontalScrollViewType2>("_page1", view);
        controller._page2 = Carousel<HorizontalScrollControllerType2, HorizontalScrollViewType2>("_page2", view);
        foreach (var page in new[] { controller._page1, controller._page2 })
        {
            // Both carousels are set not to init themselves, and every scroll move refreshes the
            // item title and info so the text follows the page in view.
            page._scrollController._isAutoInit = false;
            page._scrollController._scrollRect.onValueChanged.AddListener(v => view.RefreshCurrentItemTitleAndInfo());
        }

        // The buy-hint frame holds the controller's exp-shortage text and a close button, and
        // starts hidden.
        view._buyHineFrame = Cover(Make("_buyHineFrame", view));
        controller._textEXP_Shortage = Make<Text>("_textEXP_Shortage", view._buyHineFrame);
        Close("_buyHineFrameClose", view._buyHineFrame);
        view._buyHineFrame.SetActive(false);
        var panel = view._evoProgressPanel = Make("_evoProgressPanel", view);
        view._textProgress1 = Make<Text>("_textProgress1", panel);
        view._textProgress2 = Make<Text>("_textProgress2", panel);
        view._textQuestion2 = Make<Text>("_textQuestion2", panel);
        view._textQuestion3 = Make<Text>("_textQuestion3", panel);
        view._imageLevel1 = Make<Image>("_imageLevel1", panel);
        view._imageLevel2 = Make<Image>("_imageLevel2", panel);
        view._imageLevel3 = Make<Image>("_imageLevel3", panel);
        view._imageLevelProgress1 = Make<Image>("_imageLevelProgress1", panel);
        view._imageLevelProgress2 = Make<Image>("_imageLevelProgress2", panel);
        view._buttonUpgrage = Click(Make("_buttonUpgrage", view, typeof(Image), typeof(Button)).GetComponent<Button>(), controller.OnButtonUpgradeItem_Click);
        view._textButtonTitle = Make<Text>("_textButtonTitle", view._buttonUpgrage);
        view._textButtonText = Make<Text>("_textButtonText", view._buttonUpgrage);
        view._buttonSwitch = Click(Make<Button>("_buttonSwitch", view), view.OnButtonInfoSwitch_Click);
        // Empty named sprites: LevelUp0 and LevelUp1, Upgrade0 and Upgrade1, Skill0 to Skill10.
        view._spriteLevelUp = Sprites("LevelUp", 2);
        view._spriteUpgrage = Sprites("Upgrade", 2);
        view._skillSprites = Sprites("Skill", 11);
        view._colorLevelUp = new Color(1f, 0.9f, 0.3f);
        view._colorUpgrage = Color.white;
        view._powerItemView = new PowerUpItemView[0];
        Fill(view);
        // Raised last so the frame covers everything made before it, including what Fill adds.
        view._buyHineFrame.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Links the controller to its view, then sets up the animator states, the three draw buttons
    /// with their labels, the OK button, the buy-hint frame and the star holder.
    /// </summary>
    static partial void BuildGacha(GachaView view, GachaController controller, MainManager manager)
    {
        controller._view = view;
        var anim = controller._gachaAnimator = Make<Animator>("_gachaAnimator", view);
        anim.AddState("Idle");
        // Gacha11 has no EnterOn of its own; it is reached from Gacha through GachaClick, and
        // every draw state leads back to Idle.
        anim.AddState("Gacha", 2f).EnterOn("Click").Behaviour(new GachaClick()).Next("Idle");
        anim.AddState("Gacha11", 3f).Next("Idle");
        anim.AddState("LightTurn", 1f).EnterOn("NextCharacter").Next("Idle");

        // Only the single and eleven draw buttons get a CanvasGroup; the ticket and OK buttons
        // pass false.
        view._btnGacha1 = GachaButton("_btnGacha1", view, controller.OnButtonGetGacha1_Click, true);
        view._textGachaTitle1 = Make<Text>("_textGachaTitle1", view._btnGacha1);
        view._textGachaPrice1 = Make<Text>("_textGachaPrice1", view._btnGacha1);
        view._btnGacha11 = GachaButton("_btnGacha11", view, controller.OnButtonGetGacha11_Click, true);
        view._textGachaTitle11 = Make<Text>("_textGachaTitle11", view._btnGacha11);
        view._textGachaPrice11 = Make<Text>("_textGachaPrice11", view._btnGacha11);
        view._textGacha11Info = Make<Text>("_textGacha11Info", view._btnGacha11);
        view._btnGachaByTicket = GachaButton("_btnGachaByTicket", view, controller.OnButtonGetGacha1ByTicket_Click, false);
        view._textGachaTitle1_2 = Make<Text>("_textGachaTitle1_2", view._btnGachaByTicket);
        view._imgGachaTicketQuantity = Make<Image>("_imgGachaTicketQuantity", view);
        view._textGachaTicket = Make<Text>("_textGachaTicket", view._imgGachaTicketQuantity);
        view._btnOkGacha = GachaButton("_btnOkGacha", view, controller.OnButtonChangeNextView, false);
        view._btnOkGacha.gameObject.SetActive(false);
        view._buyHintFrame = Cover(Make("_buyHintFrame", view));
        view._textBuyHint = Make<Text>("_textBuyHint", view._buyHintFrame);
        Close("_buyHintFrameClose", view._buyHintFrame);
        view._buyHintFrame.SetActive(false);

        controller.m_CharacterStars = Make<RectTransform>("m_CharacterStars", view);
        Fill(controller);
        Fill(view);
        // Brought to the top after both Fill calls so the hint frame covers the other parts of the
        // view.
        view._buyHintFrame.transform.SetAsLastSibling();
    }

    // Unity's transitions Click && Break11 -> Gacha11 (and Click && Break -> Gacha), as one state entered on Click.
    class GachaClick : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Break11 is read once on entry: if set, the animator jumps to the 3f Gacha11 state;
            // if clear, it stays in the 2f Gacha state.
            if (animator.GetBool("Break11"))
            {
                animator.Play("Gacha11");
            }
        }
    }

    // A carousel: ScrollRect, its controller and view on one object, the page and radio-dot parents, the radio-dot prefab and the arrows.
    static TView Carousel<TController, TView>(string name, Component parent) where TController : HorizontalScrollController where TView : HorizontalScrollView
    {
        // Scroll rect, controller and view share one object, and each is given references to the
        // others.
        var go = Make(name, parent, typeof(RectTransform), typeof(ScrollRect), typeof(TController), typeof(TView));
        var view = go.GetComponent<TView>();
        view._scrollController = go.GetComponent<TController>();
        view._scrollController._scrollRect = go.GetComponent<ScrollRect>();
        view._scrollController._scrollView = view;
        view._transformMenuNode = Make("_transformMenuNode", go, typeof(RectTransform), typeof(HorizontalLayoutGroup)).transform;
        // The menu node is the scroll content, so its horizontal layout of pages is what scrolls.
        view._scrollController._scrollRect.content = (RectTransform)view._transformMenuNode;
        view._transformRadioButtonNode = Make("_transformRadioButtonNode", go).transform;
        view._radioButtonPrefab = Prefab("RadioButton", typeof(Button));
        view._objPreviousPageArrow = Arrow("_objPreviousPageArrow", go, view.PrePageButton);
        view._objNextPageArrow = Arrow("_objNextPageArrow", go, view.NextPageButton);
        // Every carousel is 1080 by 400, whatever its parent.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 400);
        return view;
    }

    static GameObject Arrow(string name, GameObject parent, UnityAction action)
    {
        var arrow = Click(Make<Button>(name, parent), action).gameObject;
        // Unity throws when a tag not defined in the project's tag list is assigned, so
        // ScrollViewArrowButton must exist there.
        arrow.tag = "ScrollViewArrowButton";
        return arrow;
    }

    static TeamDragCharacter DragCharacter(TeamDragCharacter character)
    {
        // The drag tint is white at 0.6 alpha, and the scale limits are 0.6 and 1.2 on x and y,
        // with z kept at 1.
        character.m_DragColor = new Color(1, 1, 1, 0.6f);
        character.m_MaxDragScale = new Vector3(1.2f, 1.2f, 1);
        character.m_MinDragScale = new Vector3(0.6f, 0.6f, 1);
        Fill(character);
        // Both title labels are used only after Fill, and their text is fixed here rather than set
        // per character.
        character.m_CharacterLevelTitle.text = "LV";
        character.m_CharacterCostTitle.text = "COST";
        // Pressable runs last, so the labels set up above are among the graphics it switches off.
        Pressable(character, character.m_CharacterItemImage);
        return character;
    }

    // Only the image that the game turns on and off for dragging takes a press; the labels and marks over it do not.
    static void Pressable(Component item, Graphic image)
    {
        // Inactive children are included, and every Graphic except image has raycastTarget turned
        // off, so only image can catch a press or the start of a drag.
        foreach (var graphic in item.GetComponentsInChildren<Graphic>(true))
        {
            graphic.raycastTarget = graphic == image;
        }
    }

    // A power-up page prefab: a grid whose first child is a button carrying the slot's PowerUpItemView.
    static GridLayoutGroup PowerUpPage(string name, string button)
    {
        var page = Prefab(name, typeof(RectTransform), typeof(GridLayoutGroup));
        // The button and its PowerUpItemView share one object, the grid's only child.
        var slot = Make(button, page, typeof(Image), typeof(Button), typeof(PowerUpItemView)).GetComponent<PowerUpItemView>();
        Fill(slot);
        return page.GetComponent<GridLayoutGroup>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite { name = name + i };
        }
        return sprites;
    }

    static Button GachaButton(string name, Component parent, UnityAction action, bool canvasGroup)
    {
        var go = Make(name, parent, typeof(Image), typeof(Button));
        if (canvasGroup)
        {
            go.AddComponent<CanvasGroup>();
        }
        return Click(go.GetComponent<Button>(), action);
    }

    static void Close(string name, GameObject frame)
    {
        // The lambda captures its own frame, so each close button hides only the frame that holds
        // it.
        Click(Make<Button>(name, frame), () => frame.SetActive(false));
    }
}
