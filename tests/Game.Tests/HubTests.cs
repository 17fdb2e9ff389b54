// Jobs A5, B1-B3 and F1: the hub's screens, the login bonus, the coin shop, the item shop and the tutorial.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// Drives the hub through GameRun commands and checks its screens, the login bonus, the coin and
/// item shops and the tutorial against SaveManager and PlayerPrefs. Each test starts a new run,
/// through ToHub or GameRun.Start, and taps developer buttons on the title screen to set coins,
/// tickets or a skipped tutorial before the hub opens. Output swaps Console.Out to capture what the
/// game prints during a batch of commands, which is how purchases, covered taps and analytics
/// events are checked. A store purchase fails unless StandInStore.ApproveNextPurchase was called
/// just before it, so each approved tap needs its own call.
/// </summary>
public class HubTests
{
    /// <summary>
    /// PlayerPrefs key of the login bonus record, read and rewritten through PlayerPrefsX.
    /// </summary>
    const string BonusKey = "RewardedBonusTargetDateTimeRecord";

    // A fresh player, the title's developer buttons named in setup tapped, then start into the hub.
    static void ToHub(params string[] setup)
    {
        GameRun.Start();
        // Setup commands run on the title screen, before the hub opens.
        GameRun.Do(setup);
        GameRun.Do("tap _objStartButton", "wait 1.5");
        Assert.Equal("Main", GameRun.Scene);
    }

    // What the game printed while the commands ran.
    static string Output(params string[] commands)
    {
        var before = Console.Out;
        var output = new System.IO.StringWriter();
        Console.SetOut(output);
        try
        {
            GameRun.Do(commands);
        }
        finally
        {
            // The previous writer is restored in finally, so a failing command still leaves
            // Console.Out as it was for later code.
            Console.SetOut(before);
        }
        return output.ToString();
    }

    /// <summary>
    /// The item shop's view of whichever page the arrows have reached.
    /// </summary>
    static ShopItemView Shop => GameRun.Find<ShopItemView>("ShopItemFrame");

    /// <summary>
    /// activeSelf reads the panel's own flag only, not whether its parents are active.
    /// </summary>
    static bool Limit => GameRun.Find<PanelGameLimit>("PanelGameLimit")._panel.activeSelf;

    // The record of the bonus, its hour moved into the past as if it had passed.
    static GameDefinition.LoginBonusReg PassBonusHour()
    {
        var record = PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>(BonusKey);
        // One minute back makes the stored hour count as passed at the next hub visit; only the
        // time field changes, and IS_ENABLE is written back as it was.
        record.UTC_DATE_TIME = DateTime.UtcNow.AddMinutes(-1).ToString();
        PlayerPrefsX.SetClass(BonusKey, record, true);
        return record;
    }

    [Fact]
    public void A5_ScreensTitlesBadgesPageRestoreAndBackToTitle()
    {
        // The developer buttons give 900000 coins and enough tickets for the badge to show 99+.
        ToHub("tap OnButtonSkipTutorialClick", "tap OnButtonMoneyMax", "tap OnButtonGachaTicketMax");
        Assert.Equal("HOME", Text("_textMainTitle"));
        Assert.Equal("900000", Text("_textPlayerMoney"));
        Assert.Equal("99+", Text("_textGachaTicketCount"));
        Assert.True(Active("_objGachaTicketCount"));
        var screens = new[] { ("_buttonToMap", "WORLD MAP"), ("_buttonToTeam", "TEAM"), ("_buttonToCustom", "LEVEL UP"), ("_buttonToGacha", "GACHA"), ("_buttonToItemShop", "SHOP") };
        foreach (var (button, title) in screens)
        {
            // Each screen hides the home button frame and shows its own title; return brings the
            // hub back to HOME.
            GameRun.Do("tap " + button, "wait 1.5");
            Assert.Equal(title, Text("_textMainTitle"));
            Assert.False(Active("_objButtonsToFrame"));
            GameRun.Do("tap _buttonReturn", "wait 1");
            Assert.Equal("Main", GameRun.Scene);
            Assert.Equal("HOME", Text("_textMainTitle"));
            Assert.True(Active("_objButtonsToFrame"));
        }

        // From a screen to the item shop and back: the screen left behind opens again.
        GameRun.Do("tap _buttonToCustom", "wait 1", "tap _buttonToItemShop", "wait 0.5");
        Assert.Equal("SHOP", Text("_textMainTitle"));
        GameRun.Do("tap _buttonReturn", "wait 1.5");
        Assert.Equal("LEVEL UP", Text("_textMainTitle"));
        // The first return goes to HOME, and the second leaves the hub for the title scene.
        GameRun.Do("tap _buttonReturn", "wait 1", "tap _buttonReturn", "wait 1.5");
        Assert.Equal("Index", GameRun.Scene);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A5_ExpButtonOpensTheShopOnItsExpPage()
    {
        ToHub("tap OnButtonSkipTutorialClick");
        // The exp button opens the shop on the 50000 exp page, and the shop button is hidden while
        // the shop is open.
        GameRun.Do("tap _buttonToExpShop", "wait 0.5");
        Assert.Equal("SHOP", Text("_textMainTitle"));
        Assert.Equal(MLManagerTexts().SHOP_ITEM_EXP_50000, Shop._textItemTitle.text);
        Assert.False(Active("_buttonToItemShop"));
        GameRun.AssertNoErrors();
    }

    static UnityMyMultiLanguage.MLTexts MLManagerTexts()
    {
        return UnityMyMultiLanguage.MLManager.Texts;
    }

    [Fact]
    public void B1_LoginBonusAfterTheHourPaysTenCoinsOnce()
    {
        GameRun.Start();
        // The pause and resume arm the bonus, but its hour has not passed, so the first visit
        // shows nothing.
        GameRun.Do("tap OnButtonSkipTutorialClick", "pause", "resume", "tap _objStartButton", "wait 1.5");
        Assert.False(Active("_loginBonusFrame"));

        GameRun.Do("tap _buttonReturn", "wait 1.5");
        // Once the hour is moved back the frame shows, and the record is disarmed as soon as it is
        // shown, before any answer.
        PassBonusHour();
        GameRun.Do("tap _objStartButton", "wait 1.5");
        Assert.True(Active("_loginBonusFrame"));
        Assert.False(PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>(BonusKey).IS_ENABLE);
        // Yes pays 10 coins to a save that had none, and the hub shows the new amount.
        GameRun.Do("tap _buttonLoginBonusYes", "wait 0.5");
        Assert.False(Active("_loginBonusFrame"));
        Assert.Equal(10, SaveManager.GetMoney());
        Assert.Equal("10", Text("_textPlayerMoney"));

        // Spent: the next visit offers nothing until another pause arms it.
        GameRun.Do("tap _buttonReturn", "wait 1.5", "tap _objStartButton", "wait 1.5");
        Assert.False(Active("_loginBonusFrame"));
        GameRun.Do("pause", "resume", "tap _buttonReturn", "wait 1.5");
        PassBonusHour();
        // No closes the frame and pays nothing: the coins stay at 10.
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonLoginBonusNo", "wait 0.5");
        Assert.False(Active("_loginBonusFrame"));
        Assert.Equal(10, SaveManager.GetMoney());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void B1_NoBonusDuringTheTutorial()
    {
        GameRun.Start();
        // The bonus is armed and its hour has passed, but a player still in the tutorial gets no
        // frame, and the record stays armed for later.
        GameRun.Do("pause", "resume");
        PassBonusHour();
        GameRun.Do("tap _objStartButton", "wait 1.5");
        Assert.False(Active("_loginBonusFrame"));
        Assert.True(PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>(BonusKey).IS_ENABLE);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void B2_CoinShopPaysOnlyWhatTheStoreApproves()
    {
        ToHub("tap OnButtonSkipTutorialClick");
        // The coin shop hides the hub's return button while it is open.
        GameRun.Do("tap _buttonToMoneyShop");
        Assert.False(Active("_buttonReturn"));
        // The shop covers the hub: its buttons take no tap until it closes.
        Assert.Contains("covered _buttonToGacha", Output("tap _buttonToGacha", "wait 0.5"));
        Assert.False(Active("GachaFrame"));

        // Without an approval the purchase of money90 fails and no coins are added.
        Assert.Contains("IAP purchase failed: money90", Output("tap ButtonPurchaseMoney1", "wait 0.2"));
        Assert.Equal(0, SaveManager.GetMoney());

        // One approval lets one purchase through: the analytics and transaction lines are printed
        // and 90 coins arrive.
        StandInStore.ApproveNextPurchase();
        var log = Output("tap ButtonPurchaseMoney1", "wait 0.2");
        Assert.Contains("trackRichEvent af_purchasezMoney90", log);
        Assert.Contains("Transaction money90", log);
        Assert.Equal(90, SaveManager.GetMoney());
        Assert.Equal("90", Text("_textPlayerMoney"));
        GameRun.Do("tap CloseSelfAtMain");
        Assert.True(Active("_buttonReturn"));
        Assert.False(Active("ShopMoneyFrame"));

        // The coins survive a restart, so the purchase was saved.
        GameRun.Restart();
        Assert.Equal(90, SaveManager.GetMoney());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void B2_AboveTheCapTheLimitPanelShowsAndNothingIsBought()
    {
        ToHub("tap OnButtonSkipTutorialClick", "tap OnButtonMoneyMax");
        GameRun.Do("tap _buttonToMoneyShop");
        StandInStore.ApproveNextPurchase();
        // From 900000 the first 30-coin pack brings the total to 900030 and is allowed.
        GameRun.Do("tap ButtonPurchaseMoney0", "wait 0.2");
        Assert.Equal(900030, SaveManager.GetMoney());
        Assert.False(Limit);

        StandInStore.ApproveNextPurchase();
        // The second pack would pass the cap, so the limit panel shows and the coins stay at
        // 900030.
        GameRun.Do("tap ButtonPurchaseMoney0", "wait 0.2");
        Assert.True(Limit);
        Assert.Equal(900030, SaveManager.GetMoney());
        GameRun.Do("tap ButtonCloseLimit");
        Assert.False(Limit);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void B3_ItemShopSellsEachPageForCoins()
    {
        ToHub("tap OnButtonSkipTutorialClick", "tap OnButtonMoneyMax");
        // The first page sells the speed-up item: buying it costs 50 coins (900000 to 899950) and
        // leaves a count of 9.
        GameRun.Do("tap _buttonToItemShop", "wait 0.5", "tap _buttonBuy");
        Assert.Equal(9, SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP));
        Assert.Equal("899950", Text("_textPlayerMoney"));

        // The next two pages sell the money-max and exp-up items, which together bring the coins
        // to 899650, the starting value of the exp loop below.
        GameRun.Do("tap _objNextPageArrow", "wait 0.5");
        Assert.Equal(MLManagerTexts().SHOP_ITEM_MONEY_LEVEL_MAX, Shop._textItemTitle.text);
        GameRun.Do("tap _buttonBuy", "tap _objNextPageArrow", "wait 0.5", "tap _buttonBuy");
        Assert.Equal(7, SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX));
        Assert.Equal(5, SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP));
        Assert.Equal(MLManagerTexts().SHOP_ITEM_INFO_EXP_UP, Shop._textItemInfo.text);

        // The five exp pages in order, with their prices; the first buy leaves 899650 - 75 =
        // 899575 coins and 50000 exp.
        int[] exp = { 50000, 120000, 400000, 1000000, 2000000 };
        int[] cost = { 75, 150, 450, 900, 1500 };
        int money = 899650, total = 0;
        for (int i = 0; i < exp.Length; i++)
        {
            GameRun.Do("tap _objNextPageArrow", "wait 0.5", "tap _buttonBuy");
            money -= cost[i];
            total += exp[i];
            Assert.Equal(money, SaveManager.GetMoney());
            Assert.Equal(total, SaveManager.GetExp());
            Assert.Equal(SaveManager.GetExp().ToString(), Text("_textPlayerExp"));
        }
        // The last exp page has no next arrow.
        Assert.False(Active("_objNextPageArrow"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void B3_TooFewCoinsSellsNothingAndTheExpCapShowsTheLimitPanel()
    {
        ToHub("tap OnButtonSkipTutorialClick");
        GameRun.Do("tap _buttonToItemShop", "wait 0.5");
        // A fresh save has no coins, so buy is disabled.
        Assert.False(GameRun.Find<Button>("_buttonBuy").interactable);

        // 45 packs of 2000000 reach 90000000 exp; the 46th is refused.
        GameRun.Do("tap _buttonReturn", "wait 1", "tap _buttonReturn", "wait 1.5", "tap OnButtonMoneyMax", "tap _objStartButton", "wait 1.5", "tap _buttonToExpShop");
        // Coins are maxed on the title and the shop reopens on its first exp page; four arrows
        // reach the 2000000 pack.
        for (int i = 0; i < 4; i++)
        {
            GameRun.Do("tap _objNextPageArrow", "wait 0.5");
        }
        for (int i = 0; i < 45; i++)
        {
            GameRun.Do("tap _buttonBuy");
        }
        Assert.Equal(90000000, SaveManager.GetExp());
        Assert.False(Limit);
        GameRun.Do("tap _buttonBuy");
        Assert.True(Limit);
        Assert.Equal(90000000, SaveManager.GetExp());
        // 45 buys at 1500 cost 67500 and leave 832500 coins; the refused buy charged nothing.
        Assert.Equal(900000 - 45 * 1500, SaveManager.GetMoney());
        GameRun.AssertNoErrors();
    }

    /// <summary>
    /// Tutorial section stored in PlayerPrefs: 0 when unset, -1 once the tutorial is finished, as
    /// F1 checks.
    /// </summary>
    static int Section => PlayerPrefs.GetInt("TutorialIndex", 0);

    // Deploys units until the battle ends, then takes the rewards and goes back to the hub.
    static void WinBattle()
    {
        // Up to 300 one-second rounds of deploying.
        for (int i = 0; i < 300 && !GameManager.Instance.GetIsEnd(); i++)
        {
            GameRun.Do("tap m_CreateCharacterButtons0", "wait 1");
        }
        Assert.True(GameManager.Instance.GetIsPlayerWin());
        // After the result delay, one reward tap and the win button lead back to the hub.
        GameRun.Do("wait 3", "tap m_GetItem", "wait 1", "tap m_WinEnd", "wait 3");
        Assert.Equal("Main", GameRun.Scene);
    }

    // The mask's hole in canvas units around the highlight (the canvas is 1920 x 1080, its pivot in the middle).
    static void AssertMaskOn(string highlight)
    {
        var material = GameRun.Find<Image>("_mask").material;
        var point = Camera.main.WorldToViewportPoint(GameRun.Find<Transform>(highlight).position);
        // For example, a viewport point (0.75, 0.5) gives x 480 and y 0, so the borders are 430,
        // 530, -50 and 50.
        int x = (int)((point.x - 0.5f) * 1920f), y = (int)((point.y - 0.5f) * 1080f);
        Assert.Equal(x - 50, material.GetInt("_BorderLeft"));
        Assert.Equal(x + 50, material.GetInt("_BorderRight"));
        Assert.Equal(y - 50, material.GetInt("_BorderDown"));
        Assert.Equal(y + 50, material.GetInt("_BorderUp"));
    }

    [Fact]
    public void F1_NewPlayerRunsTheWholeTutorial()
    {
        GameRun.Start();
        GameRun.Do("tap _objStartButton", "wait 1.5");
        // A new player sees only the map button enabled and is in section 0.
        Assert.True(On("_buttonToMap"));
        Assert.False(On("_buttonToTeam") || On("_buttonToCustom") || On("_buttonToGacha") || On("_buttonToItemShop") || On("_buttonToExpShop") || On("_buttonToMoneyShop"));
        Assert.Equal(0, Section);

        GameRun.Do("tap _buttonToMap", "wait 1.5", "tap _buttonBattleStart", "wait 3");
        Assert.Equal("Battle", GameRun.Scene);
        Assert.Equal(MLManagerTexts().TUTORIAL_BATTLE_WELCOME, Text("_textMessage"));
        // An app pause during the battle tutorial opens no pause panel.
        GameRun.Do("pause", "resume");
        Assert.False(Active("m_GamePauseUI"));
        // Seven OK taps go through the battle tips, move to section 1 and remove the tutorial UI.
        for (int i = 0; i < 7; i++)
        {
            GameRun.Do("tap _buttonOk", "wait 0.3");
        }
        Assert.Equal(1, Section);
        Assert.Null(GameRun.Find<TutorialBattle>("m_TutorialUI"));
        WinBattle();

        // Section 1: the shop tip, the team tip, the team button, the roster's next page.
        Assert.True(On("_buttonToTeam"));
        GameRun.Do("wait 1");
        Assert.Equal(MLManagerTexts().TUTORIAL_MAIN_SHOP_OPEN, Text("_textMessage"));
        // After two tips the OK button hides and the mask's hole sits on the team button.
        GameRun.Do("tap _buttonOk", "wait 1", "tap _buttonOk", "wait 1");
        Assert.False(Active("_buttonOk"));
        AssertMaskOn("_buttonsSpecialAction7");
        GameRun.Do("tap _buttonsSpecialAction7", "wait 1");
        Assert.Equal("TEAM", Text("_textMainTitle"));
        Assert.True(Active("_teamTutorialImage"));
        GameRun.Do("tap _buttonsSpecialAction8", "wait 1");
        Assert.Equal(2, Section);

        // Section 2 on the next visit: level up the first item and go back.
        GameRun.Do("tap _buttonReturn", "wait 1.5", "tap _buttonOk", "wait 1", "tap _buttonsSpecialAction1", "wait 1.5");
        Assert.Equal("LEVEL UP", Text("_textMainTitle"));
        GameRun.Do("tap _buttonsSpecialAction2", "wait 1", "tap _buttonsSpecialAction3", "wait 1");
        // Character 1 reaches level 2 through the highlighted level-up actions.
        Assert.Equal(2, SaveManager.GetUserCharacterLv(1));
        GameRun.Do("tap _buttonsSpecialAction4", "wait 1.5");
        Assert.Equal(3, Section);

        // Section 3: one of each item, the map, two tips; the battle button waits for an item.
        GameRun.Do("wait 1", "tap _buttonsSpecialAction5", "wait 1.5");
        // A speed-up count of 1 shows that the section's gift arrived before the map opened.
        Assert.Equal(1, SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP));
        Assert.Equal("WORLD MAP", Text("_textMainTitle"));
        GameRun.Do("tap _buttonOk", "wait 1", "tap _buttonOk", "wait 1");
        Assert.False(On("_buttonBattleStart"));
        GameRun.Do("tap m_ButtonItemSpeedUp");
        Assert.True(On("_buttonBattleStart"));
        GameRun.Do("tap _buttonBattleStart", "wait 3");
        Assert.Equal(4, Section);
        Assert.Equal("Battle", GameRun.Scene);
        WinBattle();

        // Section 4: the gacha with the first battle's ticket, then the end.
        Assert.Equal(1, SaveManager.GetGachaTicket());
        // The ticket from the first win is spent by the tutorial's gacha.
        GameRun.Do("wait 1", "tap _buttonOk", "wait 1", "tap _buttonsSpecialAction9", "wait 1.5");
        Assert.Equal("GACHA", Text("_textMainTitle"));
        GameRun.Do("tap _buttonOk", "wait 1", "tap _buttonsSpecialAction10", "wait 4");
        Assert.Equal(0, SaveManager.GetGachaTicket());
        Assert.Equal(MLManagerTexts().TUTORIAL_MAIN_GACHA_TIP3, Text("_textMessage"));
        // The last tip's action (the analytics) sits on the message box's highlight, not on OK.
        var log = Output("tap _buttonsSpecialAction0");
        Assert.Contains("LogEvent Tutorial End", log);
        Assert.Contains("af_content_type=Tutorial End", log);
        GameRun.Do("tap _btnOkGacha", "tap _buttonReturn", "wait 1.5");
        // Finishing the gacha and returning marks the tutorial done with -1 and removes its
        // canvas.
        Assert.Equal(-1, Section);
        Assert.Null(GameRun.Find<TutorialMain>("TutorialCanvas"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void F1_SectionFourWithoutATicketFallsBackToThree()
    {
        GameRun.Start();
        // Section 4 is forced on a fresh save, which holds no ticket, so the hub drops back to
        // section 3 and highlights its item action.
        PlayerPrefs.SetInt("TutorialIndex", 4);
        GameRun.Do("tap _objStartButton", "wait 2");
        Assert.Equal(3, Section);
        Assert.True(Active("_buttonsSpecialAction5"));
        GameRun.AssertNoErrors();
    }
}
