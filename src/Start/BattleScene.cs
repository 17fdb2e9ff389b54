// Stand-in for the Unity scene "Battle" (build index 3): the field, the towers, the cannon, the god powers, the battle UI, the tutorial and the masks.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

public static class BattleScene
{
    public static void Build()
    {
        // The black mask comes first so its animator is awake before GameManager.Awake hides it; the hide ends in InvokeCallback, which starts the battle.
        var mask = Make<BlackMaskController>("_blackMaskController", null);
        var maskAnimator = mask._animator = mask.gameObject.AddComponent<Animator>();
        maskAnimator.AddState("Black");
        maskAnimator.AddState("Hide", 0.5f).EnterOn("ShowOrHide", -1).Event(0.5f, "InvokeCallback").Behaviour(new BlackMaskHideOver()).Next("Idle");
        maskAnimator.AddState("Idle");

        var root = Make("GameManager", null, typeof(GameManager));
        var game = root.GetComponent<GameManager>();
        game._blackMaskController = mask;
        game.m_KickBackAnimationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        game.m_CharacterPositionHeightLimit = 0.5f;
        game.GRModule = Make<GestureRecognitionModule>("GRModule", root);

        // The field: background, towers (their animators play the firework and smoke), characters and shadows, the camera on its base.
        game.m_Background = Make<SpriteRenderer>("m_Background", root);
        game.m_PlayerTower = BuildTower("m_PlayerTower", root);
        game.m_EnemyTower = BuildTower("m_EnemyTower", root);
        game.m_CharacterContent = Make("m_CharacterContent", root).transform;
        game.m_CharacterShadowContent = Make("m_CharacterShadowContent", root).transform;
        game.m_AttackEffect = Prefab("m_AttackEffect", typeof(Animator));
        game.m_BossEffect = Make<Animator>("m_BossEffect", root);
        game.m_CameraBasePos = Make("m_CameraBasePos", root).transform;
        Basics(game.m_CameraBasePos);

        // The cannon sits on the player tower and sweeps its beam toward the enemy side.
        var special = game.m_SpecialAttack = Make<SpecialAttack>("m_SpecialAttack", game.m_PlayerTower);
        special.speed = 4f;
        special.m_BoomAnimation = Prefab("m_BoomAnimation").transform;
        Fill(special);

        // The god powers: each animation plays once (1 s) when its object is shown.
        var god = game.m_GodAttack = Make<GodAttack>("m_GodAttack", root);
        god.m_GodsAngerAnimator = GodAnimation("m_GodsAngerAnimator", god);
        god.m_GodsSneezeAnimator = GodAnimation("m_GodsSneezeAnimator", god);
        god.m_GodsCureAnimator = GodAnimation("m_GodsCureAnimator", god);
        god.m_BabyBoomersAnimator = GodAnimation("m_BabyBoomersAnimator", god);

        var canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        var shop = BuildShopMoney(canvas);
        game.m_GameTeamUI = BuildTeamUI(canvas);
        game.m_GameInfoUI = BuildInfoUI(canvas, shop);
        game.m_GamePauseUI = Fill(Cover(Make("m_GamePauseUI", canvas, typeof(GamePauseUI))).GetComponent<GamePauseUI>());
        game.m_GameGodUI = BuildGodUI(canvas, shop, god);
        var items = game.m_GameBattleItemUI = Make<GameBattleItemUI>("m_GameBattleItemUI", canvas);
        items.m_SpeedUpButton = Btn("m_SpeedUpButton", items);
        items.m_MoneyLevelMaxButton = Btn("m_MoneyLevelMaxButton", items);
        items.m_ExpUpButton = Btn("m_ExpUpButton", items);
        Fill(items);

        var tutorial = game.m_TutorialUI = Make<TutorialBattle>("m_TutorialUI", canvas);
        tutorial._panelTutorial = Cover(Make("_panelTutorial", Stretch(tutorial.gameObject)));
        tutorial._textMessage = Make<Text>("_textMessage", tutorial._panelTutorial);
        tutorial._buttonOk = Btn("_buttonOk", tutorial._panelTutorial, tutorial.OnButtonOK_Click);
        tutorial._panelTutorial.SetActive(false);

        var limit = Make<PanelGameLimit>("PanelGameLimit", canvas);
        limit._panel = Cover(Make("_panel", Stretch(limit.gameObject)));
        Btn("ButtonCloseLimit", limit._panel, () => limit._panel.SetActive(false));
        limit._panel.SetActive(false);
        // Drawn later is on top: the win and lose panels over the controls, the god panel over the pause button, the pause menu, the tutorial,
        // the coin shop and the limit panel over all before them.
        foreach (var ui in new Component[] { game.m_GameInfoUI, game.m_GameGodUI, game.m_GamePauseUI, tutorial, shop.transform, limit })
        {
            ui.transform.SetAsLastSibling();
        }
        Fill(game);
        CharacterGraphs();
    }

    // The characters' prefabs hold a bare Animator: each gets, once per asset, the states ICharacter reads (Instantiate copies them).
    static void CharacterGraphs()
    {
        var attrs = FactoryManager.GetAttrFactory();
        foreach (int id in attrs.GetAllPlayerAttrID())
        {
            CharacterGraph(ResourceAssetFactory.PlayerPath + attrs.GetPlayerInfoAttr(id).GetAssetName(), attrs.GetPlayerAttr(id, 1));
        }
        foreach (int id in attrs.GetAllEnemyAttrID())
        {
            CharacterGraph(ResourceAssetFactory.EnemyPath + attrs.GetEnemyInfoAttr(id).GetAssetName(), attrs.GetEnemyAttr(id));
        }
    }

    // Attack lasts the attack's hits; the knock-back holds Damege until KickBackEnd; the death clip ends in Empty, where UpdateDeath removes the unit.
    static void CharacterGraph(string path, ICharacterAttr attr)
    {
        var animator = Resources.Load<GameObject>(path).GetComponent<Animator>();
        if (animator.layerCount > 0)
        {
            return;
        }
        animator.AddState("Idle").EnterOn("Reset");
        animator.AddState("Attack", attr.GetAttackDamageTimes() * attr.GetAttackDamageColdDown()).EnterOn("Attack").Next("Idle");
        animator.AddState("Damege").EnterOn("KickBack");
        animator.AddState("DamegeEnd", 0.2f).EnterOn("KickBackEnd").Next("Idle");
        animator.AddState("Death", 0.5f).EnterOn("Death", true).Next("Empty");
        animator.AddState("Empty");
    }

    static Button Btn(string name, Object parent, UnityAction action = null)
    {
        var button = Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        return action == null ? button : Click(button, action);
    }

    static Tower BuildTower(string name, GameObject parent)
    {
        var tower = Make<Tower>(name, parent);
        var animator = tower.m_Animator = tower.gameObject.AddComponent<Animator>();
        animator.AddState("Idle").EnterOn("Reset");
        animator.AddState("Win", 1f).EnterOn("Win", true).Event(0.5f, "PlayFireWork");
        animator.AddState("Broken", 1f).EnterOn("Broken", true).Event(0.5f, "PlaySmoke");
        return Fill(tower);
    }

    static Animator GodAnimation(string name, GodAttack god)
    {
        var animator = Make<Animator>(name, god);
        animator.AddState("Play");
        animator.gameObject.SetActive(false);
        return animator;
    }

    // The coin shop panel that the god panel and the lose panel open: eight packs and a close button.
    static GameObject BuildShopMoney(GameObject canvas)
    {
        var panel = Cover(Make("m_MoneyShopPanel", canvas, typeof(ShopMoneyController), typeof(ShopMoneyView)));
        var controller = panel.GetComponent<ShopMoneyController>();
        var view = controller._view = panel.GetComponent<ShopMoneyView>();
        view._textBuyMoney = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            int index = i;
            var button = Btn("ButtonPurchaseMoney" + i, panel, () => controller.OnButtonPurchaseMoney_Click(index));
            view._textBuyMoney[i] = Make<Text>("_textBuyMoney" + i, button);
        }
        Btn("CloseSelfAtMain", panel, controller.CloseSelfAtMain);
        panel.SetActive(false);
        return panel;
    }

    // Ten unit buttons in two groups of five; the group change plays 0.5 s and ends in ChangeGroupTo2, the next one in ChangeGroupTo1.
    static GameTeamUI BuildTeamUI(GameObject canvas)
    {
        var team = Make<GameTeamUI>("m_GameTeamUI", canvas);
        team.m_CreateGroupButtonCount = 5;
        var animator = team.m_Animator = team.gameObject.AddComponent<Animator>();
        animator.AddState("Group1");
        animator.AddState("ToGroup2", 0.5f).EnterOn("GroupChange").Behaviour(new GroupFlip()).Event(0.5f, "ChangeGroupTo2").Next("Group2");
        animator.AddState("Group2");
        animator.AddState("ToGroup1", 0.5f).Event(0.5f, "ChangeGroupTo1").Next("Group1");
        team.m_CreateGroups = new RectTransform[2];
        team.m_CreateCharacterButtons = new CreateButton[10];
        for (int i = 0; i < 10; i++)
        {
            if (i % 5 == 0)
            {
                team.m_CreateGroups[i / 5] = (RectTransform)Make("m_CreateGroups" + i / 5, team, typeof(RectTransform)).transform;
            }
            var button = Make("m_CreateCharacterButtons" + i, team.m_CreateGroups[i / 5], typeof(Image), typeof(AudioSource), typeof(CreateButton)).GetComponent<CreateButton>();
            button.m_Button = button.GetComponent<Button>();
            team.m_CreateCharacterButtons[i] = Fill(button);
        }
        return team;
    }

    // Going back from group 2 replays the change toward group 1.
    sealed class GroupFlip : StateMachineBehaviour
    {
        bool m_Back;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            m_Back = !m_Back;
            if (!m_Back)
            {
                animator.Play("ToGroup1");
            }
        }
    }

    static GameInfoUI BuildInfoUI(GameObject canvas, GameObject shop)
    {
        var info = Stretch(Make("m_GameInfoUI", canvas, typeof(GameInfoUI))).GetComponent<GameInfoUI>();
        info.m_MoneyShopPanel = shop;
        info.m_Pause = Btn("m_Pause", info);
        info.m_Pause.interactable = false;
        info.m_ChargeButton = Btn("m_ChargeButton", info);
        info.m_MoneyLevelUpButton = Btn("m_MoneyLevelUpButton", info);
        info.m_GodTimer = Make<Text>("m_GodTimer", info);
        info.m_GodTimer.gameObject.SetActive(false);
        info.m_CharacterLimitText = Make<Text>("m_CharacterLimitText", info);
        info.m_CharacterLimitText.gameObject.SetActive(false);

        // The win panel: the clear text, the reward pop-up, then the new-chapter note and the bonus-exp video offer.
        info.m_Win = Cover(Make("m_Win", info)).transform;
        info.m_frameWin = Make("m_frameWin", info.m_Win);
        info.m_WinInfoText = Make<Text>("m_WinInfoText", info.m_frameWin);
        info.m_WinEnd = Btn("m_WinEnd", info.m_frameWin);
        info.m_GetItems = Make("m_GetItems", info.m_Win).transform;
        info.m_GetItemsText = Make<Text>("m_GetItemsText", info.m_GetItems);
        info.m_GetItemTransform = Make<Image>("m_GetItemTransform", info.m_GetItems);
        info.m_GetCharacterTransform = Make("m_GetCharacterTransform", info.m_GetItems).transform;
        info.m_GetItem = Btn("m_GetItem", info.m_GetItems);
        info.m_GetItems.gameObject.SetActive(false);
        info.m_frameNewChapter = Make("m_frameNewChapter", info.m_Win);
        info.m_textframeUnlock = Make<Text>("m_textframeUnlock", info.m_frameNewChapter);
        info.m_buttonUnlockNext = Btn("m_buttonUnlockNext", info.m_frameNewChapter);
        info.m_frameNewChapter.SetActive(false);
        info.m_frameExtraExp = Make("m_frameExtraExp", info.m_Win);
        info.m_textframeWatchVideo = Make<Text>("m_textframeWatchVideo", info.m_frameExtraExp);
        info.m_buttonWatchVideoYes = Btn("m_buttonWatchVideoYes", info.m_frameExtraExp);
        info.m_buttonWatchVideoNo = Btn("m_buttonWatchVideoNo", info.m_frameExtraExp);
        info.m_frameExtraExp.SetActive(false);

        // The lose panel: continue for coins, the coin shop, or on to the level-up hint.
        info.m_GameOver = Cover(Make("m_GameOver", info)).transform;
        info.m_LoseInfoText = Make<Text>("m_LoseInfoText", info.m_GameOver);
        info.m_MoneyText = Make<Text>("m_MoneyText", info.m_GameOver);
        info.m_OverContinue = Btn("m_OverContinue", info.m_GameOver);
        info.m_OverEnd = Btn("m_OverEnd", info.m_GameOver);
        Btn("OpenMoneyShopOnGameInfo", info.m_GameOver, info.OpenMoneyShopOnGameInfo);
        info.m_LevelUpHint = Cover(Make("m_LevelUpHint", info)).transform;
        info.m_LoseLevelUp = Make<Text>("m_LoseLevelUp", info.m_LevelUpHint);
        info.m_LevelUpEnd = Btn("m_LevelUpEnd", info.m_LevelUpHint);
        info.m_OverLevelUp = Btn("m_OverLevelUp", info.m_LevelUpHint);
        info.m_LevelUpHint.gameObject.SetActive(false);

        info.m_ItemImages = new Sprite[4];
        for (int i = 0; i < info.m_ItemImages.Length; i++)
        {
            info.m_ItemImages[i] = new Sprite { name = "m_ItemImages" + i };
        }
        return Fill(info);
    }

    // The god button stays outside the panel, which hides itself; the panel holds the four powers, the coin count and the buy window.
    static GameGodUI BuildGodUI(GameObject canvas, GameObject shop, GodAttack god)
    {
        var button = Btn("m_GodButton", canvas);
        var ui = Cover(Make("m_GameGodUI", canvas, typeof(AudioSource), typeof(GameGodUI))).GetComponent<GameGodUI>();
        ui.MoneyShopPanel = shop;
        ui.m_GodAttack = god;
        ui.m_GodButton = button;
        ui.m_GodButtonAnimator = button.gameObject.AddComponent<Animator>();
        ui.GodGroup = Make("GodGroup", ui);
        ui.m_God_Title = Make<Text>("m_God_Title", ui.GodGroup);
        ui.m_MoneyText = Make<Text>("m_MoneyText", ui.GodGroup);
        ui.m_BackButton = Btn("m_BackButton", ui.GodGroup);
        ui.m_MoneyShopButton = Btn("m_MoneyShopButton", ui.GodGroup);
        ui.m_GodsAnger = GodPower("m_GodsAnger", ui.GodGroup);
        ui.m_GodSneeze = GodPower("m_GodSneeze", ui.GodGroup);
        ui.m_GodsCure = GodPower("m_GodsCure", ui.GodGroup);
        ui.m_GodsBoomers = GodPower("m_GodsBoomers", ui.GodGroup);
        ui.GodCostWindow = Make("GodCostWindow", ui);
        ui.m_CostWindowTitleNameText = Make<Text>("m_CostWindowTitleNameText", ui.GodCostWindow);
        ui.m_imgItemIcon = Make<Image>("m_imgItemIcon", ui.GodCostWindow);
        ui.m_imgItemCost = Make<Image>("m_imgItemCost", ui.GodCostWindow);
        ui.m_ItemExplainText = Make<Text>("m_ItemExplainText", ui.GodCostWindow);
        ui.m_BuyPowerButton = Btn("m_BuyPowerButton", ui.GodCostWindow);
        ui.m_CloseCostWindowButton = Btn("m_CloseCostWindowButton", ui.GodCostWindow);
        ui.GodCostWindow.SetActive(false);
        return Fill(ui);
    }

    static Button GodPower(string name, GameObject parent)
    {
        var button = Btn(name, parent);
        button.image.sprite = new Sprite { name = name };
        Make<Image>("Cost", button).sprite = new Sprite { name = name + "Cost" };
        return button;
    }
}
