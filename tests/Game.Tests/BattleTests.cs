// Jobs E1-E10: a battle started from the world map and played with the player's commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// Plays whole battles through GameRun's text commands and checks the battle rules through
/// GameManager, SaveManager and PlayerPrefs. Battle is the shared entry point. It starts the game,
/// skips the tutorial, runs an optional setup on the title screen, walks through the hub to the
/// world map, runs the map commands and asserts that the Battle scene loaded. Fight and the inline
/// loops drive the fight by tapping the first unit button until GetIsEnd turns true, with a round
/// cap so a battle that never ends fails an assertion instead of hanging. Every test ends with
/// AssertNoErrors, so an error logged anywhere during the run fails it.
/// </summary>
public class BattleTests
{
    // A player past the tutorial goes from the title through the hub to the world map, does what the map commands say and starts the battle.
    static GameManager Battle(Action before = null, params string[] onMap)
    {
        GameRun.Start();
        GameRun.Do("tap OnButtonSkipTutorialClick");
        // The callback runs on the title screen, after the tutorial skip and before the start
        // button, so developer buttons such as OnButtonAllStage and direct SaveManager writes are
        // in place before the hub and map open.
        before?.Invoke();
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonToMap", "wait 1");
        // Map commands run while the world map is open, which is where item buttons such as
        // m_ButtonItemSpeedUp are tapped; with no map commands the array is empty.
        GameRun.Do(onMap);
        // The three-second wait covers the scene change; the assertion stops the test early if the
        // battle did not open, for example when the start button was still off.
        GameRun.Do("tap _buttonBattleStart", "wait 3");
        Assert.Equal("Battle", GameRun.Scene);
        return GameManager.Instance;
    }

    // Deploys a unit whenever the money allows until the fight ends; tells whether the boss music played on the way.
    static bool Fight(GameManager game)
    {
        // boss is ORed every round, so one round with a clip whose name starts with BattleBoss is
        // enough to return true, even if the music changes again later.
        bool boss = false;
        // 200 rounds of one second each cap the fight at about 200 battle seconds; the loop also
        // stops as soon as the fight ends.
        for (int i = 0; i < 200 && !game.GetIsEnd(); i++)
        {
            // Only the first unit button is used; a tap while money is short deploys nothing, so
            // the loop simply tries again a second later.
            GameRun.Do("tap m_CreateCharacterButtons0", "wait 1");
            boss |= CommonManager.m_AmbientBGM.GetComponent<AudioSource>().clip.name.StartsWith("BattleBoss");
        }
        // Fails here when 200 rounds did not finish the fight.
        Assert.True(game.GetIsEnd());
        // The 2.5 s wait lets the result panel appear, which the reward and game-over checks that
        // follow rely on.
        GameRun.Do("wait 2.5");
        return boss;
    }

    /// <summary>
    /// FindObjectsOfType returns only active loaded objects, so enemies already destroyed drop out
    /// of later calls.
    /// </summary>
    static Enemy[] Enemies() => UnityEngine.Object.FindObjectsOfType<Enemy>();

    [Fact]
    public void E1_E9_FightEndsWhenTheEnemyTowerFallsAndTheFirstWinSavesRewardsAndProgress()
    {
        // A fresh battle on the first stage: the player tower starts at 1200 HP.
        var game = Battle();
        Assert.Equal("1200/1200", GameRun.Find<Tower>("m_PlayerTower").m_HPText.text);
        int exp = SaveManager.GetExp();
        // The first stage must play the boss music at some point before the fight ends.
        Assert.True(Fight(game));
        Assert.True(game.GetIsPlayerWin());
        // The enemy tower of 1000 HP is at 0, and no enemy may be left alive after the win.
        Assert.Equal("0/1000", GameRun.Find<Tower>("m_EnemyTower").m_HPText.text);
        Assert.True(Active("m_Win"));
        Assert.All(Enemies(), e => Assert.True(e.GetIsKilled()));
        // Exp grows by exactly GetGameClearExp, with no bonus added on a first win without items.
        Assert.Equal(exp + game.GetGameClearExp(), SaveManager.GetExp());
        // A first clear of stage 0 grants one gacha ticket, raises the stage max to 2, sets the
        // map record to 1, marks stage 0 cleared and gives character 4 its first level.
        Assert.Equal(1, SaveManager.GetGachaTicket());
        Assert.Equal(2, SaveManager.GetStageCurrentMax());
        Assert.Equal(1, SaveManager.GetCurrentMapRecode());
        Assert.True(SaveManager.IsCurrentStageClear(0));
        Assert.Equal(1, SaveManager.GetUserCharacterLv(4));
        // The rewards show one per tap: the ticket first, then Archer with its character model,
        // and a third tap closes the panel.
        Assert.Contains("Gacha Ticket", Text("m_GetItemsText"));
        GameRun.Do("tap m_GetItem");
        Assert.Contains("Archer", Text("m_GetItemsText"));
        Assert.True(Active("Char_Archer(Clone)"));
        GameRun.Do("tap m_GetItem");
        Assert.False(Active("m_GetItems"));
        GameRun.Do("tap m_WinEnd", "wait 0.1");
        Assert.Equal("Main", GameRun.Scene);
        // The rewarded-exp counter counts wins toward the video offer; the repeat-win test sets it
        // to 2 so that its next win is the third.
        Assert.Equal(1, PlayerPrefs.GetInt("RewardedExpCurrentCount"));
        GameRun.AssertNoErrors();
    }

    // Each death counts once, on its own side: a unit already killed takes no more hits while its death plays.
    [Fact]
    public void E1_EachDeathCountsOnceOnItsSide()
    {
        // OnButtonAllStage makes the map open on stage 3, the last of chapter 0 (the
        // chapter-unlock test asserts that index), and this test requires that at least one player
        // unit dies there.
        var game = Battle(() => GameRun.Do("tap OnButtonAllStage"));
        // The stage system is private, so reflection reads m_StageSystem; renaming that field
        // breaks this test at run time, not at compile time.
        var stages = (StageSystem)typeof(GameManager).GetField("m_StageSystem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        // A set of instances: the same killed unit seen in several polls is added once, and units
        // destroyed later stay counted.
        var dead = new HashSet<ICharacter>();
        int enemiesKilled = 0, playersKilled = 0;
        for (int i = 0; i < 400; i++)
        {
            GameRun.Do("tap m_CreateCharacterButtons0", "wait 0.2");
            // Breaking before sampling keeps the counters and the set from the same poll.
            if (game.GetIsEnd())
            {
                break;
            }
            // Polling every 0.2 s expects a killed unit to stay in the scene long enough to be
            // seen; a unit destroyed between two polls would be counted by the stage system but
            // missed here.
            dead.UnionWith(UnityEngine.Object.FindObjectsOfType<ICharacter>().Where(c => c.GetIsKilled()));
            enemiesKilled = stages.GetEnemyKilledCount();
            playersKilled = stages.GetPlayerKilledCount();
        }
        // Equal counts per type show each death was counted once and on its own side: a unit hit
        // again while dying would push a counter above the set's size.
        Assert.Equal(dead.OfType<Enemy>().Count(), enemiesKilled);
        Assert.Equal(dead.OfType<Player>().Count(), playersKilled);
        Assert.NotEqual(0, playersKilled);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E2_UnitButtonDeploysWhenMoneyCoversTheCost()
    {
        var game = Battle();
        // At the start the money is below the cost, so the button is off.
        Assert.False(On("m_CreateCharacterButtons0"));
        // Seven seconds earn at least the cost of 50; the range accepts a drop of 49 or 50 coins.
        GameRun.Do("wait 7");
        int money = game.GetMoneyCurrent();
        GameRun.Do("tap m_CreateCharacterButtons0");
        Assert.Equal(1, game.GetPlayerCount());
        Assert.InRange(game.GetMoneyCurrent(), money - 50, money - 49);
        // Right after the purchase the money covers neither button, so both are off.
        Assert.False(On("m_CreateCharacterButtons0"));
        Assert.False(On("m_CreateCharacterButtons1"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E2_VerticalSwipeSwitchesBetweenTheTwoGroups()
    {
        // A lineup of six built on the team screen: the five other first members added page by page, Swordsman dragged to the end.
        GameRun.Start();
        GameRun.Do("tap OnButtonSkipTutorialClick", "tap OnButtonGetAllCharacter", "tap _objStartButton", "wait 1.5", "tap _buttonToTeam", "wait 0.5");
        // Pages 2 to 6 each add their roster member to the setting area, giving a lineup of six.
        for (int page = 2; page <= 6; page++)
        {
            GameRun.Do("tap _objNextPageArrow", "drag RosterCharacter#" + page + " m_CharacterSettingArea", "wait 0.5");
        }
        GameRun.Do("drag m_CharacterIcon(Clone)#1 m_CharacterIcon(Clone)#6", "wait 0.5", "tap _buttonReturn", "wait 1");
        // Slot order as saved: the dragged member's id 1 is last, and the five added ids follow in
        // page order.
        Assert.Equal(new[] { 4, 7, 10, 13, 16, 1 }, SaveManager.GetUserTeamData());
        GameRun.Do("tap _buttonToMap", "wait 1", "tap _buttonBattleStart", "wait 3");
        Assert.Equal("Battle", GameRun.Scene);
        var game = GameManager.Instance;
        // Seven seconds give enough money to deploy, so a button that stays off below is off
        // because its group is hidden, not because money is short.
        GameRun.Do("wait 7");
        Assert.False(On("m_CreateCharacterButtons5"));
        // An upward swipe of 300 shows the second group, which holds the sixth slot (button 5),
        // and hides the first group.
        GameRun.Do("swipe 0 300", "wait 0.6");
        Assert.True(On("m_CreateCharacterButtons5"));
        Assert.False(On("m_CreateCharacterButtons0"));
        GameRun.Do("tap m_CreateCharacterButtons5");
        Assert.Equal(1, game.GetPlayerCount());
        // Nine seconds refill the money; the downward swipe brings the first group back.
        GameRun.Do("wait 9", "swipe 0 -300", "wait 0.6");
        Assert.False(On("m_CreateCharacterButtons5"));
        Assert.True(On("m_CreateCharacterButtons0"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E2_NoMoreThan40UnitsAreOut()
    {
        // Coins at the maximum plus skill 10 at level 1 let the player buy Baby Boomers, which the
        // god-power test shows gives a full wallet and no deploy cooldown.
        var game = Battle(() =>
        {
            GameRun.Do("tap OnButtonMoneyMax");
            SaveManager.SetSkillLevel(10, 1);
        });
        GameRun.Do("tap m_GodButton", "tap m_GodsBoomers", "tap m_BuyPowerButton", "wait 1.1");
        // 42 taps with no wait between them: two more than the cap.
        for (int i = 0; i < 42; i++)
        {
            GameRun.Do("tap m_CreateCharacterButtons0");
        }
        // Exactly 40 units with money still left for another shows that the cap, not money,
        // stopped the last two taps.
        Assert.Equal(40, game.GetPlayerCount());
        Assert.True(game.GetMoneyCurrent() >= 50);
        Assert.True(Active("m_CharacterLimitText"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E3_SwipePansAndPinchZoomsWithinTheLimits()
    {
        Battle();
        var camera = Camera.main;
        Assert.Equal(2.6f, camera.orthographicSize, 3);
        // With size 2.6: 7 + 1.5 - 2.6 / 0.5625 = 8.5 - 4.622 = 3.878, the largest x, where the
        // camera starts.
        float limit = 7f + 1.5f - 2.6f / 0.5625f;
        Assert.Equal(limit, camera.transform.localPosition.x, 3);
        // A 500-pixel swipe to the right moves the camera 4 units left: 3.878 - 4 = -0.122.
        GameRun.Do("swipe 500 0");
        Assert.Equal(limit - 4f, camera.transform.localPosition.x, 3);
        // A longer swipe is clamped at -3.878, the mirror of the start.
        GameRun.Do("swipe 2000 0");
        Assert.Equal(-limit, camera.transform.localPosition.x, 3);
        // Pinch 0.5 zooms out to 4.16; the limit shrinks to 8.5 - 4.16 / 0.5625 = 1.104, and the
        // camera, which was beyond it, is pulled in to -1.104.
        GameRun.Do("pinch 0.5");
        Assert.Equal(4.16f, camera.orthographicSize, 3);
        Assert.Equal(-(8.5f - 4.16f / 0.5625f), camera.transform.localPosition.x, 3);
        // Pinch 0.3 would go past the largest size 8.5 * 0.5625 = 4.781, at which the limit is 0,
        // so the camera ends centred.
        GameRun.Do("pinch 0.3");
        Assert.Equal(8.5f * 0.5625f, camera.orthographicSize, 3);
        Assert.Equal(0f, camera.transform.localPosition.x, 3);
        // Pinch 3 zooms in past the smallest size and is clamped at 2.6.
        GameRun.Do("pinch 3");
        Assert.Equal(2.6f, camera.orthographicSize, 3);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E4_WalletButtonRaisesTheMoneyLevel()
    {
        var game = Battle();
        // At level 1 the button is off until six seconds have earned its cost of 40, checked with
        // one coin of slack.
        Assert.Equal("Level 1", Text("m_MoneyLevel"));
        Assert.False(On("m_MoneyLevelUpButton"));
        GameRun.Do("wait 6");
        int money = game.GetMoneyCurrent();
        GameRun.Do("tap m_MoneyLevelUpButton");
        Assert.Equal(2, game.GetMoneyLevelCurrent());
        Assert.InRange(game.GetMoneyCurrent(), money - 40, money - 39);
        // Level 2 raises the wallet cap to 750 and the next level's cost to 80.
        Assert.Equal(750, game.GetMoneyMax());
        Assert.Equal("Level 2", Text("m_MoneyLevel"));
        Assert.Equal("80", Text("m_MoneyLevelCost"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E4_MoneyMaxItemStartsAtTheTopLevel()
    {
        // The item is set on the title screen and chosen on the map, which spends it before the
        // battle starts.
        var game = Battle(() => SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX, 1), "tap m_ButtonItemMoneyLevelMax");
        Assert.Equal(0, SaveManager.GetItemCount(GameDefinition.ItemKey.BATTLE_MONEY_MAX));
        // Thirty seconds are enough to reach the top level 8, where Max replaces the cost and the
        // button stays off.
        GameRun.Do("wait 30");
        Assert.Equal(8, game.GetMoneyLevelCurrent());
        Assert.Equal("Max", Text("m_MoneyLevelCost"));
        Assert.False(On("m_MoneyLevelUpButton"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E5_FullChargeFiresTheCannon()
    {
        var game = Battle();
        // The charge is not full at 26 s but is full by 30 s, which fits the later reading of 0.1
        // after 3 s.
        GameRun.Do("wait 26");
        Assert.False(On("m_ChargeButton"));
        GameRun.Do("wait 4");
        Assert.True(On("m_ChargeButton"));
        // Enemies beyond x 5 when the cannon fires must all be hit, so afterwards the number of
        // damaged enemies is at least that count.
        int atTower = Enemies().Count(e => e.transform.localPosition.x > 5f);
        Assert.True(atTower > 0);
        GameRun.Do("tap m_ChargeButton", "wait 1.5");
        Assert.Equal(0f, game.GetCharageRate());
        Assert.False(On("m_ChargeButton"));
        Assert.True(Enemies().Count(e => e.m_CurrentHP < e.m_MaxHP) >= atTower);
        GameRun.Do("wait 3");
        // Recharge starts again from 0 and reaches 0.1 three seconds later.
        Assert.Equal(0.1f, game.GetCharageRate(), 3);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E6_SpeedUpButtonTogglesDoubleSpeed()
    {
        Battle(() => SaveManager.SetItemCount(GameDefinition.ItemKey.SPEED_UP, 1), "tap m_ButtonItemSpeedUp");
        // The item chosen on the map starts the battle at double speed, and the button toggles
        // between 2 and 1.
        Assert.Equal(2f, Time.timeScale);
        GameRun.Do("tap m_SpeedUpButton");
        Assert.Equal(1f, Time.timeScale);
        GameRun.Do("tap m_SpeedUpButton");
        Assert.Equal(2f, Time.timeScale);
        // Without the exp item the exp-up button is not shown; the repeat-win test checks the
        // opposite.
        Assert.False(GameRun.Find<Transform>("m_ExpUpButton").gameObject.activeSelf);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E7_GodPowersCostCoinsAndAct()
    {
        // Skill 10 at level 1 is what makes m_GodButton appear, as the too-few-coins test shows;
        // 125 coins pay for Cure 5, Anger 20, Sneeze 10 and Boomers 90 in turn, ending at 0.
        var game = Battle(() =>
        {
            SaveManager.SetSkillLevel(10, 1);
            SaveManager.SetMoney(125);
        });
        GameRun.Do("wait 20");
        // Twenty seconds let the enemies damage the player tower, so Cure has something to heal.
        Assert.True(game.GetPlayerTowerHP() < 1200);
        GameRun.Do("tap m_GodButton");
        Assert.True(Active("GodGroup"));
        Assert.Equal("125", GameRun.Find<GameGodUI>("m_GameGodUI").m_MoneyText.text);
        int money = game.GetMoneyCurrent();
        // While the god panel is open, battle money does not grow, and an app pause then resume
        // does not open the pause panel over it.
        GameRun.Do("wait 1", "pause", "resume");
        Assert.Equal(money, game.GetMoneyCurrent());
        Assert.False(Active("m_GamePauseUI"));

        // Cure costs 5 coins (125 to 120), leaves the tower between 1170 and 1200 HP and closes
        // the god panel.
        GameRun.Do("tap m_GodsCure", "tap m_BuyPowerButton", "wait 1.2");
        Assert.Equal(120, SaveManager.GetMoney());
        Assert.InRange(game.GetPlayerTowerHP(), 1170, 1200);
        Assert.False(Active("m_GameGodUI"));

        // The enemies are captured before Anger so that those it destroys show up as null through
        // Unity's overloaded ==; Anger costs 20 (120 to 100).
        var enemies = Enemies();
        GameRun.Do("tap m_GodButton", "tap m_GodsAnger", "tap m_BuyPowerButton", "wait 1.2");
        Assert.Equal(100, SaveManager.GetMoney());
        Assert.All(enemies, e => Assert.True(e == null || e.GetIsKilled()));

        // Twelve more seconds bring new enemies past x 0; Sneeze costs 10 (100 to 90) and within 6
        // s pushes each of them back to x between -8 and -6.
        GameRun.Do("wait 12");
        enemies = Enemies();
        Assert.Contains(enemies, e => e.transform.localPosition.x > 0f);
        GameRun.Do("tap m_GodButton", "tap m_GodSneeze", "tap m_BuyPowerButton", "wait 6");
        Assert.Equal(90, SaveManager.GetMoney());
        Assert.All(enemies, e => Assert.InRange(e.transform.localPosition.x, -8f, -6f));

        // Boomers costs the last 90 coins: the saved JSON holds m_UserMoney 0, the money level
        // jumps to 8 and the timer text begins with 00:5.
        GameRun.Do("tap m_GodButton", "tap m_GodsBoomers", "tap m_BuyPowerButton", "wait 1.2");
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.Contains("\"m_UserMoney\":0", PlayerPrefs.GetString("GameSaveData"));
        Assert.Equal(8, game.GetMoneyLevelCurrent());
        Assert.True(game.CheckBabyBoomers());
        Assert.StartsWith("00:5", Text("m_GodTimer"));
        // Two deploys 0.1 s apart both count, so Boomers removes the deploy cooldown.
        GameRun.Do("tap m_CreateCharacterButtons0", "wait 0.1", "tap m_CreateCharacterButtons0");
        Assert.Equal(2, game.GetPlayerCount());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E7_TooFewCoinsLeaveThePowersOff()
    {
        // Without skill 10 the god button stays hidden, whatever the coins.
        Battle(() => SaveManager.SetMoney(15));
        Assert.False(Active("m_GodButton"));
        Battle(() =>
        {
            SaveManager.SetSkillLevel(10, 1);
            SaveManager.SetMoney(15);
        });
        // With 15 coins, the 20-coin Anger and the 90-coin Boomers are off, while Sneeze at 10 and
        // Cure at 5 are on.
        GameRun.Do("tap m_GodButton");
        Assert.False(On("m_GodsAnger"));
        Assert.False(On("m_GodsBoomers"));
        Assert.True(On("m_GodSneeze"));
        Assert.True(On("m_GodsCure"));
        // The coin shop opens from the god panel; closing it and backing out leaves the coins at
        // 15 and the god button still shown.
        GameRun.Do("tap m_MoneyShopButton");
        Assert.True(Active("m_MoneyShopPanel"));
        GameRun.Do("tap CloseSelfAtMain", "tap m_BackButton", "wait 1");
        Assert.Equal(15, SaveManager.GetMoney());
        Assert.True(Active("m_GodButton"));
        GameRun.AssertNoErrors();
    }

    // Units killed by Anger leave after the 1 s knock-back and the 0.5 s death clip, well before the 5 s fallback.
    [Fact]
    public void E7_AngerKilledUnitsLeaveWhenTheDeathClipEnds()
    {
        // 20 coins pay exactly for Anger, so the coins end at 0.
        Battle(() =>
        {
            SaveManager.SetSkillLevel(10, 1);
            SaveManager.SetMoney(20);
        });
        GameRun.Do("wait 12");
        var enemies = Enemies();
        Assert.NotEmpty(enemies);
        // After 3.5 s every enemy captured before the tap must be destroyed, which the 5 s
        // fallback alone could not manage.
        GameRun.Do("tap m_GodButton", "tap m_GodsAnger", "tap m_BuyPowerButton", "wait 3.5");
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.All(enemies, e => Assert.True(e == null));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E1_EachChapterFightsItsOwnStageFile()
    {
        Battle(null, "wait 0.5");
        // Chapter 0's first stage has an enemy tower of 1000 HP.
        Assert.Equal("1000/1000", GameRun.Find<Tower>("m_EnemyTower").m_HPText.text);
        // Exit goes to the hub, and two returns lead back to the title scene Index.
        GameRun.Do("tap m_Pause", "tap m_Exit", "wait 1", "tap _buttonReturn", "wait 1.5", "tap _buttonReturn", "wait 1.5");
        Assert.Equal("Index", GameRun.Scene);
        // OnButtonAllChapter opens chapter 1, whose first stage has a 2500 HP enemy tower.
        GameRun.Do("tap OnButtonAllChapter", "tap _objStartButton", "tap _buttonChapters1", "wait 1.5", "tap _buttonToMap", "wait 1", "tap _buttonBattleStart", "wait 3");
        Assert.Equal(1, SaveManager.GetCurrentChapter());
        Assert.Equal("2500/2500", GameRun.Find<Tower>("m_EnemyTower").m_HPText.text);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E3_AFieldThatFitsTheScreenStaysFixed()
    {
        // Chapter 1's second stage has its towers 3 apart: (3 + 1.5) * 0.5625 is under the smallest zoom 2.6.
        GameRun.Start();
        // With chapter 1 and all stages open, the map's next-page arrow selects the chapter's
        // second stage.
        GameRun.Do("tap OnButtonSkipTutorialClick", "tap OnButtonAllChapter", "tap OnButtonAllStage", "tap _objStartButton", "tap _buttonChapters1", "wait 1.5",
            "tap _buttonToMap", "wait 1", "tap _objNextPageArrow", "wait 1", "tap _buttonBattleStart", "wait 3");
        Assert.Equal("Battle", GameRun.Scene);
        // No size above 2.6 fits this field, so neither the swipe nor the zoom-out moves the
        // camera from x 0 or changes its size.
        Assert.Equal(0f, Camera.main.transform.localPosition.x);
        GameRun.Do("swipe 500 0", "pinch 0.5");
        Assert.Equal(0f, Camera.main.transform.localPosition.x);
        Assert.Equal(2.6f, Camera.main.orthographicSize, 3);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E8_PauseResumeAndExitWithRefund()
    {
        var game = Battle(() => SaveManager.SetItemCount(GameDefinition.ItemKey.SPEED_UP, 1), "tap m_ButtonItemSpeedUp");
        // Starting the battle took 5 stamina (100 to 95) and the speed-up item.
        Assert.Equal(95, PlayerPrefs.GetInt("PlayerCurrentStamina"));
        Assert.Equal(0, SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP));
        GameRun.Do("tap m_Pause");
        Assert.True(Active("m_GamePauseUI"));
        int money = game.GetMoneyCurrent();
        // BGM mutes the music during the pause, and two paused seconds earn no money.
        GameRun.Do("tap m_BGM", "wait 2");
        Assert.True(CommonManager.m_AmbientBGM.IsMute());
        Assert.Equal(money, game.GetMoneyCurrent());
        GameRun.Do("tap m_BGM", "tap m_Resume", "wait 2");
        Assert.False(CommonManager.m_AmbientBGM.IsMute());
        Assert.False(Active("m_GamePauseUI"));
        // Two running seconds after resume do earn money.
        Assert.True(game.GetMoneyCurrent() > money);
        // An app pause then resume during the fight opens the pause panel.
        GameRun.Do("pause", "resume");
        Assert.True(Active("m_GamePauseUI"));
        // Exit within the first ten seconds returns to the hub at normal speed and gives back both
        // the stamina and the item.
        GameRun.Do("tap m_Exit", "wait 0.1");
        Assert.Equal("Main", GameRun.Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerCurrentStamina"));
        Assert.Equal(1, SaveManager.GetItemCount(GameDefinition.ItemKey.SPEED_UP));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E8_ExitAfterTenSecondsGivesNothingBack()
    {
        Battle();
        // After 11 seconds, exit gives nothing back: the stamina stays at 95.
        GameRun.Do("wait 11", "tap m_Pause", "tap m_Exit", "wait 0.1");
        Assert.Equal("Main", GameRun.Scene);
        Assert.Equal(95, PlayerPrefs.GetInt("PlayerCurrentStamina"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E9_RepeatWinGivesOneRandomItemAndTheThirdWinOffersTheVideo()
    {
        // Stage 0 already cleared with the stage max at 2 makes this a repeat win, and the counter
        // at 2 makes it the third counted win; the exp item chosen on the map and the hospital at
        // level 4 raise the clear exp.
        var game = Battle(() =>
        {
            SaveManager.SetCurrentStageClear(0);
            SaveManager.SetStageCurrentMax(2);
            PlayerPrefs.SetInt("RewardedExpCurrentCount", 2);
            SaveManager.SetItemCount(GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP, 1);
            SaveManager.SetSkillLevel((int)BUILDING_TYPE.HOSPITAL, 4);
        }, "tap m_ButtonItemExpUp");
        Assert.Equal(0, game.GetStageIndex());
        Assert.True(Active("m_ExpUpButton"));
        int exp = SaveManager.GetExp();
        Fight(game);
        var items = new[] { GameDefinition.ItemKey.SPEED_UP, GameDefinition.ItemKey.BATTLE_MONEY_MAX, GameDefinition.ItemKey.BATTLE_FINISH_EXP_UP };
        // The three item counts add up to 1: a repeat win gives one random item.
        Assert.Equal(1, items.Sum(SaveManager.GetItemCount));
        // A repeat win gives no ticket and does not advance the stage max.
        Assert.Equal(0, SaveManager.GetGachaTicket());
        Assert.Equal(2, SaveManager.GetStageCurrentMax());
        int clearExp = game.GetGameClearExp();
        // For example, m_ClearExp 100 gives (int)(100 * 1.2 * 1.5) = 180.
        Assert.Equal((int)(game.GetMapSelectNode().m_ClearExp * 1.2f * 1.5f), clearExp);
        // After the two reward taps, closing the result offers the video.
        GameRun.Do("tap m_GetItem", "tap m_GetItem", "tap m_WinEnd");
        Assert.True(Active("m_frameExtraExp"));
        GameRun.Do("tap m_buttonWatchVideoYes", "wait 1.5");
        Assert.Equal("Main", GameRun.Scene);
        // The video adds 30 % of the clear exp, truncated (54 more for 180), and resets the
        // counter to 0.
        Assert.Equal(exp + clearExp + (int)(clearExp * 0.3f), SaveManager.GetExp());
        Assert.Equal(0, PlayerPrefs.GetInt("RewardedExpCurrentCount"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E9_FirstWinOfTheLastStageAnnouncesTheNewChapter()
    {
        var game = Battle(() =>
        {
            GameRun.Do("tap OnButtonAllStage", "tap OnButtonMoneyMax");
            SaveManager.SetSkillLevel(10, 1);
        });
        // OnButtonAllStage opens the map on stage 3, the last stage of chapter 0, and chapter 1 is
        // still locked.
        Assert.Equal(3, game.GetStageIndex());
        Assert.False(SaveManager.IsUnLockChapter(GameDefinition.StoryStage.WorldStage, 1));
        // The last stage is won with the god powers: Baby Boomers for a full wallet without cooldowns, Anger now and then.
        for (int i = 0; i < 300 && !game.GetIsEnd(); i++)
        {
            // Boomers is bought again whenever it has run out, and Anger fires on rounds 5, 15, 25
            // and so on.
            if (!game.CheckBabyBoomers())
            {
                GameRun.Do("tap m_GodButton", "tap m_GodsBoomers", "tap m_BuyPowerButton", "wait 1.1");
            }
            if (i % 10 == 5)
            {
                GameRun.Do("tap m_GodButton", "tap m_GodsAnger", "tap m_BuyPowerButton", "wait 1.1");
            }
            GameRun.Do("tap m_CreateCharacterButtons0", "wait 0.2");
        }
        Assert.True(game.GetIsPlayerWin());
        GameRun.Do("wait 2.5");
        // The chapter unlock is saved when the fight ends, before any result tap.
        Assert.True(SaveManager.IsUnLockChapter(GameDefinition.StoryStage.WorldStage, 1));
        GameRun.Do("tap m_GetItem", "tap m_GetItem", "tap m_WinEnd");
        // After the rewards the new-chapter frame shows, and its button leads to the title scene.
        Assert.True(Active("m_frameNewChapter"));
        Assert.Equal(UnityMyMultiLanguage.MLManager.Texts.GAMEPLAY_UNLOCK_NEW_CHAPTER, Text("m_textframeUnlock"));
        GameRun.Do("tap m_buttonUnlockNext", "wait 0.1");
        Assert.Equal("Index", GameRun.Scene);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E10_LoseAndContinueFor30Coins()
    {
        var game = Battle(() => SaveManager.SetMoney(40));
        // With no deploys the enemy wins within 40 rounds of 2 s.
        for (int i = 0; i < 40 && !game.GetIsEnd(); i++)
        {
            GameRun.Do("wait 2");
        }
        Assert.False(game.GetIsPlayerWin());
        // The app sent to the background during the end delay does not pause the fight's end.
        GameRun.Do("pause", "resume", "wait 2.5");
        // The game-over panel shows the 40 coins.
        Assert.True(Active("m_GameOver"));
        Assert.Equal("40", Text("m_MoneyText"));
        // Continue costs 30 coins (40 to 10) and resumes the fight with the tower back at 1200, a
        // full charge, 450 battle money and every enemy pushed back past x -7.
        GameRun.Do("tap m_OverContinue");
        Assert.False(game.GetIsEnd());
        Assert.Equal(10, SaveManager.GetMoney());
        Assert.Equal(1200, game.GetPlayerTowerHP());
        Assert.Equal(1f, game.GetCharageRate());
        Assert.Equal(450, game.GetMoneyCurrent());
        Assert.All(Enemies(), e => Assert.True(e.transform.localPosition.x < -7f));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void E10_CoinShopUnlocksContinueAndTheHintLeadsToThePowerUpScreen()
    {
        var game = Battle();
        for (int i = 0; i < 40 && !game.GetIsEnd(); i++)
        {
            GameRun.Do("wait 2");
        }
        GameRun.Do("wait 2.5");
        // This save holds no coins, under the 30-coin price, so continue is off.
        Assert.False(On("m_OverContinue"));
        // The unapproved purchase changes nothing; the approved one adds 30 coins and turns
        // continue on.
        GameRun.Do("tap OpenMoneyShopOnGameInfo", "tap ButtonPurchaseMoney0", "wait 0.1");
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.False(On("m_OverContinue"));
        UnityEngine.Purchasing.StandInStore.ApproveNextPurchase();
        GameRun.Do("tap ButtonPurchaseMoney0", "wait 0.1");
        Assert.Equal(30, SaveManager.GetMoney());
        Assert.True(On("m_OverContinue"));
        // Ending the fight shows a level-up hint that leads to the hub's LEVEL UP screen.
        GameRun.Do("tap CloseSelfAtMain", "tap m_OverEnd");
        Assert.True(Active("m_LevelUpHint"));
        GameRun.Do("tap m_OverLevelUp", "wait 1");
        Assert.Equal("Main", GameRun.Scene);
        Assert.Equal("LEVEL UP", Text("_textMainTitle"));
        GameRun.AssertNoErrors();
    }
}
