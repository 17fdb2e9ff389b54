// Stand-in for the Unity scene "Main" (part): what the world map frame and its prefabs hold.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    static partial void BuildMap(MapView view, MapController controller, MainManager manager)
    {
        // Project setting: the map's Start needs the stage carousel built by the carousel's own Start.
        Host.ExecutionOrder(typeof(MapController), 100);
        controller.m_MapView = view;
        controller.m_ObjectMoveSpeed = 0.3f;
        controller.m_MapMoveSpeed = 0.5f;

        // The map: its content pans so the chosen node sits at the centre; the marker walks over the nodes and lines.
        controller.MapContent = Make("MapContent", view, typeof(RectTransform)).transform;
        view.m_NodeParent = Make("m_NodeParent", controller.MapContent).transform;
        controller.m_MapMoveObject = Make("m_MapMoveObject", controller.MapContent, typeof(Image)).transform;
        view.m_MapNodeObject = Prefab("MapNode", typeof(RectTransform), typeof(Image));
        view.m_LineObject = Prefab("MapLine", typeof(LineRenderer)).GetComponent<LineRenderer>();

        // The stage carousel: one page a stage with its name and stamina cost.
        var stages = Carousel<HorizontialScrollController_InstanceButtonType, HorizontalScrollView_InstanceButtonType>("horizontalScrollController", view);
        stages._bUseRadio = false;
        view.horizontalScrollController = (HorizontialScrollController_InstanceButtonType)stages._scrollController;
        view.horizontalScrollController._viewType = stages;
        var page = Prefab("StagePage", typeof(RectTransform), typeof(GridLayoutGroup), typeof(MapMenuNodeData));
        page.GetComponent<GridLayoutGroup>().cellSize = new Vector2(400, 300);
        Make("StageButton", page, typeof(Image), typeof(Button));
        Fill(page.GetComponent<MapMenuNodeData>());
        stages._menuPagePrefab = page;
        view.m_MapNodeButtons = new List<MapMenuNodeData>();

        // Stamina: the count (tapped for the stamina panel), the manager, the video offer and the battle button.
        var stamina = Click(Make("ButtonStamina", view, typeof(Image), typeof(Button)).GetComponent<Button>(), controller.OnButtonStamina_Click);
        view._textStamina = Make<Text>("_textStamina", stamina);
        var staminaManager = controller._staminaManager = Make<StaminaManager>("_staminaManager", view);
        staminaManager.RecoverTime = 60;
        staminaManager.RecoverNum = 1;
        staminaManager._staminaStatus = Make<Text>("_staminaStatus", staminaManager);
        view._buttonWatchVideo = Make("_buttonWatchVideo", view, typeof(Image), typeof(Button)).GetComponent<Button>();
        view._textWatchVideo = Make<Text>("_textWatchVideo", view._buttonWatchVideo);
        view._buttonWatchVideo.gameObject.SetActive(false);
        view._buttonBattleStart = Click(Make("_buttonBattleStart", view, typeof(Image), typeof(Button)).GetComponent<Button>(), controller.OnButtonBattleStart_Click);
        view._buttonBattleStart.tag = "ButtonBattleStart";
        view._textBattleStart = Make<Text>("_textBattleStart", view._buttonBattleStart);
        view._textBattleStart.text = "BATTLE START";
        view._buttonTeamSet = Click(Make("_buttonTeamSet", view, typeof(Image), typeof(Button)).GetComponent<Button>(), controller.TeamView_Click);

        // The stamina panel: time to full and the 30-coin refill, or the note that stamina is full.
        var panel = view._objPanelStamina = Cover(Make("_objPanelStamina", view));
        view._objViewRecoverStamina = Make("_objViewRecoverStamina", panel);
        view._textPowerRecoverTitle = Make<Text>("_textPowerRecoverTitle", view._objViewRecoverStamina);
        view._buttonRecoverPowerOk = Click(Make<Button>("_buttonRecoverPowerOk", view._objViewRecoverStamina), controller.OnButtonStaminaRecoverYes_Click);
        view._objViewFullStamina = Make("_objViewFullStamina", panel);
        view._textPowerIsFull = Make<Text>("_textPowerIsFull", view._objViewFullStamina);
        Click(Make<Button>("ButtonStaminaClose", panel), controller.OnButtonStaminaClose_Click);
        view._objViewRecoverStamina.SetActive(false);
        view._objViewFullStamina.SetActive(false);
        panel.SetActive(false);

        // The battle items: three toggles (on and off sprites, counts), their descriptions on pointing.
        var items = controller.m_ItemButtonManager = Make<ItemButtonManager>("ItemsGroup", view);
        items.tag = "ItemsGroup";
        items.m_ButtonItemSpeedUp = Item("m_ButtonItemSpeedUp", items, GameDefinition.ItemKey.SPEED_UP);
        view._textItemSpeedUp = Make<Text>("_textItemSpeedUp", items.m_ButtonItemSpeedUp);
        items.m_ButtonItemMoneyLevelMax = Item("m_ButtonItemMoneyLevelMax", items, GameDefinition.ItemKey.BATTLE_MONEY_MAX);
        view._textItemMaxMoney = Make<Text>("_textItemMaxMoney", items.m_ButtonItemMoneyLevelMax);
        items.m_ButtonItemExpUp = Item("m_ButtonItemExpUp", items, GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP);
        view._textItemExpUp = Make<Text>("_textItemExpUp", items.m_ButtonItemExpUp);
        Fill(items);
        view._itemInfo = Make("_itemInfo", view);
        view._textItemInfo = Make<Text>("_textItemInfo", view._itemInfo);
        view._itemInfo.SetActive(false);
        panel.transform.SetAsLastSibling();

        // The cover that hides the map until it is set up.
        view.m_Background = Make("m_Background", view, typeof(Image));
        Fill(controller);
    }

    static Button Item(string name, Component parent, GameDefinition.ItemKey key)
    {
        var go = Make(name, parent, typeof(Image), typeof(Button), typeof(ItemEventTrigger));
        go.GetComponent<ItemEventTrigger>().itemKey = key;
        return go.GetComponent<Button>();
    }
}
