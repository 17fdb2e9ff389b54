// Jobs D1-D6: the world map (stage choice, stamina and its refills, battle items, battle start) and the rules they rest on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;
using static GameDefinition;

/// <summary>
/// Each test starts from a fresh run, through ToMap or GameRun.Start, and ends with
/// GameRun.AssertNoErrors, so any error logged during the steps fails the test even when every
/// other assert passes.
/// </summary>
public class MapTests
{
    /// <summary>
    /// PlayerPrefs key that holds the stamina time record as a DateTime string; tests move it into
    /// the past to stand in for elapsed time.
    /// </summary>
    const string RecordKey = "PlayerStaminaTimeRecord";

    // A new player past the tutorial with the given stamina (its time record secondsAgo in the past), after setup on the title, on the world map.
    static void ToMap(int stamina, int secondsAgo, Action setup = null)
    {
        GameRun.Start();
        // Set after Start but before the title taps, so the Main scene reads these values when it
        // loads.
        PlayerPrefs.SetInt("PlayerCurrentStamina", stamina);
        // Written with DateTime.ToString in the current culture, and read back with DateTime.Parse
        // in the same process.
        PlayerPrefs.SetString(RecordKey, DateTime.UtcNow.AddSeconds(-secondsAgo).ToString());
        GameRun.Do("tap OnButtonSkipTutorialClick");
        // Runs on the title before the start tap, so developer buttons such as OnButtonAllStage
        // are already applied when the map opens.
        setup?.Invoke();
        // The 1.5 second waits let each scene change finish before the next tap looks up its
        // button.
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonToMap", "wait 1.5");
        Assert.Equal("WORLD MAP", Text("_textMainTitle"));
    }

    static HorizontalScrollView Stages => MainManager._manager._mapView.horizontalScrollController._scrollView;

    static Button Battle => MainManager._manager._mapView._buttonBattleStart;

    /// <summary>
    /// Reads the saved value rather than the label, so tests assert the save and the on-screen text
    /// separately.
    /// </summary>
    static int Stamina => PlayerPrefs.GetInt("PlayerCurrentStamina");

    // Frames run (in real time too) until the time server's answer is in and the battle button says BATTLE START.
    static void UntilChecked()
    {
        var clock = Stopwatch.StartNew();
        // Both real time (Thread.Sleep) and game frames advance, since the server's answer arrives
        // in real time; the 5000 ms cap ends the loop, and a missing answer then fails at the
        // assert below instead of hanging.
        while (Text("_textBattleStart") != "BATTLE START" && clock.ElapsedMilliseconds < 5000)
        {
            Thread.Sleep(10);
            GameRun.Do("wait 0.05");
        }
        Assert.Equal("BATTLE START", Text("_textBattleStart"));
        // One more short frame after the label changes, so work done on the frame after the answer
        // has also run.
        GameRun.Do("wait 0.1");
    }

    [Fact]
    public void D1_UnlockedStagesListedAndTheSelectionMovesTheMapAndMarker()
    {
        // All stages unlocked gives the four pages below.
        ToMap(100, 0, () => GameRun.Do("tap OnButtonAllStage"));
        var pages = UnityEngine.Object.FindObjectsOfType<MapMenuNodeData>();
        Assert.Equal(new[] { "GREEN FIELD", "FOREST ROAD", "RIVER BRIDGE", "GOBLIN FORT" }, pages.Select(p => p.m_NodeName.text));
        Assert.Equal(new[] { "POWER 5", "POWER 5", "POWER 8", "POWER 10" }, pages.Select(p => p.m_Stamina.text));
        var controller = MainManager._manager._mapController;
        // The selection opens on index 3, the last page, which is why the next-page arrow is
        // hidden.
        Assert.Equal(3, MainManager._manager._mapView.GetCurrentIndexInScrollController());
        Assert.False(Stages._objNextPageArrow.activeSelf);

        // Two taps back move from index 3 to index 1; the 4 second wait gives the map time to
        // finish moving.
        GameRun.Do("tap _objPreviousPageArrow", "tap _objPreviousPageArrow", "wait 4");
        Assert.Equal(1, MainManager._manager._mapView.GetCurrentIndexInScrollController());
        Assert.Equal(1, controller.m_TargetIndex);
        // The marker and the map content end at equal and opposite offsets.
        Assert.Equal(new Vector3(-200, 150, 0), controller.m_MapMoveObject.localPosition);
        Assert.Equal(new Vector3(200, -150, 0), controller.MapContent.localPosition);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D1_NewPlayerListsOnlyTheFirstStage()
    {
        ToMap(100, 0);
        Assert.Equal(new[] { "GREEN FIELD" }, UnityEngine.Object.FindObjectsOfType<MapMenuNodeData>().Select(p => p.m_NodeName.text));
        Assert.False(Stages._objNextPageArrow.activeSelf);
        Assert.False(Stages._objPreviousPageArrow.activeSelf);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D2_StaminaRecoversOnePerWholeMinuteFromTheTimeServer()
    {
        // Records the label text and the button state on every frame, so the short CHECKING
        // POWER... phase can be asserted afterwards.
        var seen = new List<(string, bool)>();
        Action look = () =>
        {
            var text = GameRun.Find<Text>("_textBattleStart");
            if (text != null)
            {
                seen.Add((text.text, Battle.interactable));
            }
        };
        Host.OnFrame += look;
        try
        {
            // 150 seconds is two whole minutes and 30 seconds over, so 50 becomes 52.
            ToMap(50, 150);
            UntilChecked();
        }
        finally
        {
            // Removed in finally so the handler does not keep running in later tests, even when
            // ToMap or UntilChecked throws.
            Host.OnFrame -= look;
        }
        Assert.Contains(("CHECKING POWER...", false), seen);
        Assert.Equal(52, Stamina);
        Assert.Equal("52", Text("_textStamina"));
        Assert.True(Battle.interactable);
        // The record moves forward when points are granted, so it now lies within the last minute.
        Assert.True((DateTime.UtcNow - DateTime.Parse(PlayerPrefs.GetString(RecordKey))).TotalSeconds < 60);

        GameRun.Do("tap ButtonStamina");
        // Arguments traced: 30 is the part-minute (both the seconds past the last whole minute and
        // those to the next), 52 current, 100 maximum, and 48 missing points at 60 seconds each,
        // or 2880.
        Assert.Equal(string.Format(UnityMyMultiLanguage.MLManager.Texts.MAIN_MAP_RECOVER_POWER_INFO, 30, 52, 100, 48 * 60), Text("_textPowerRecoverTitle"));
        GameRun.Do("tap ButtonStaminaClose");
        Assert.False(Active("_objPanelStamina"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D2_RecoveryIsCappedAtTheMaximumAndPartMinutesCountNothing()
    {
        // 600 seconds is ten minutes; 95 plus 10 would be 105, which is capped at 100.
        ToMap(95, 600);
        UntilChecked();
        Assert.Equal(100, Stamina);
        GameRun.Do("tap ButtonStamina");
        Assert.True(Active("_objViewFullStamina"));
        Assert.False(Active("_objViewRecoverStamina"));

        string record = null;
        // Captures the record right after ToMap wrote it; 50 seconds is under a whole minute, so
        // neither the stamina nor the record may change.
        ToMap(40, 50, () => record = PlayerPrefs.GetString(RecordKey));
        UntilChecked();
        Assert.Equal(40, Stamina);
        Assert.Equal(record, PlayerPrefs.GetString(RecordKey));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D2_TheMapAsksAgainAfterRecoverTime()
    {
        ToMap(40, 0);
        UntilChecked();
        Assert.Equal(40, Stamina);
        // Set 130 seconds back: two whole minutes, so 40 should become 42 once the map asks the
        // server again.
        PlayerPrefs.SetString(RecordKey, DateTime.UtcNow.AddSeconds(-130).ToString());
        // 61 game seconds pass so the map's next check comes due; the loop below then waits in
        // real time for the answer.
        GameRun.Do("wait 61");
        var clock = Stopwatch.StartNew();
        while (Stamina == 40 && clock.ElapsedMilliseconds < 5000)
        {
            Thread.Sleep(10);
            GameRun.Do("wait 0.05");
        }
        Assert.Equal(42, Stamina);
        Assert.Equal("42", Text("_textStamina"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D3_ThirtyCoinsBuyAFullMaximumOfStamina()
    {
        // OnButtonMoneyMax sets 900000 coins (see G_DeveloperButtonsChangeTheSave).
        ToMap(50, 0, () => GameRun.Do("tap OnButtonMoneyMax"));
        UntilChecked();
        GameRun.Do("tap ButtonStamina", "tap _buttonRecoverPowerOk");
        // 900000 minus the 30 coin price.
        Assert.Equal(899970, SaveManager.GetMoney());
        Assert.Equal("899970", Text("_textPlayerMoney"));
        // 50 plus the full maximum of 100; unlike the minute recovery, this refill is not capped.
        Assert.Equal(150, Stamina);
        Assert.Equal("150", Text("_textStamina"));
        Assert.False(Active("_objPanelStamina"));
        // After a restart the spent coins stay spent, so the purchase was saved.
        GameRun.Restart();
        Assert.Equal(899970, SaveManager.GetMoney());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D3_WithFewerThanThirtyCoinsTheRefillCannotBeTapped()
    {
        ToMap(50, 0);
        UntilChecked();
        // Set after the check, one coin short of the 30 price.
        SaveManager.SetMoney(29);
        GameRun.Do("tap ButtonStamina");
        Assert.False(MainManager._manager._mapView._buttonRecoverPowerOk.interactable);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D4_AVideoAddsAFifthOfTheMaximumCapped()
    {
        ToMap(50, 0);
        UntilChecked();
        Assert.True(Active("_buttonWatchVideo"));
        // A fifth of the maximum of 100 is 20.
        Assert.Equal("POWER\n+20", Text("_textWatchVideo"));
        GameRun.Do("tap _buttonWatchVideo", "wait 0.5");
        Assert.Equal(70, Stamina);
        Assert.Equal("70", Text("_textStamina"));

        // 70 plus 20 is 90, then 110 capped at 100; at full stamina the video button hides.
        GameRun.Do("tap _buttonWatchVideo", "wait 0.5", "tap _buttonWatchVideo", "wait 0.5");
        Assert.Equal(100, Stamina);
        Assert.False(Active("_buttonWatchVideo"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D5_ItemsToggleWhenHeldAndReopeningTheMapClearsThem()
    {
        // Two SPEED_UP items are held before the map opens.
        ToMap(100, 0, () => SaveManager.SetItemCount(ItemKey.SPEED_UP, 2));
        Assert.Equal("2", Text("_textItemSpeedUp"));
        var items = MainManager._manager._mapController.m_ItemButtonManager;

        GameRun.Do("tap m_ButtonItemSpeedUp");
        Assert.True(SaveManager.GetBattleItemUsing(ItemKey.SPEED_UP));
        Assert.Equal("m_ItemSpeedUpOn", items.m_ButtonItemSpeedUp.image.sprite.name);
        Assert.Equal(UnityMyMultiLanguage.MLManager.Texts.ITEMS_ITEM_SPEED_UP_INFO, Text("_textItemInfo"));
        GameRun.Do("tap m_ButtonItemSpeedUp");
        Assert.False(SaveManager.GetBattleItemUsing(ItemKey.SPEED_UP));
        Assert.Equal("m_ItemSpeedUpOff", items.m_ButtonItemSpeedUp.image.sprite.name);

        // None held: the toggle stays off.
        GameRun.Do("tap m_ButtonItemExpUp");
        Assert.False(SaveManager.GetBattleItemUsing(ItemKey.BATTLE_FINISH_EXP_UP));
        Assert.Equal("m_ItemExpUpOff", items.m_ButtonItemExpUp.image.sprite.name);

        // Turns SPEED_UP on, leaves the map and comes back; afterwards the flag is off and the
        // count is still 2, so leaving does not spend the item.
        GameRun.Do("tap m_ButtonItemSpeedUp", "tap _buttonReturn", "wait 1", "tap _buttonToMap", "wait 1.5");
        Assert.Equal("WORLD MAP", Text("_textMainTitle"));
        Assert.False(SaveManager.GetBattleItemUsing(ItemKey.SPEED_UP));
        Assert.Equal(2, SaveManager.GetItemCount(ItemKey.SPEED_UP));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D6_BattleStartSpendsStaminaAndItemsAndLoadsTheBattle()
    {
        ToMap(100, 0, () => GameRun.Do("tap OnButtonAllStage"));
        SaveManager.SetItemCount(ItemKey.BATTLE_MONEY_MAX, 1);
        // The MONEY_MAX item is turned on, then one tap back moves from stage index 3 to 2 (RIVER
        // BRIDGE, POWER 8), and battle starts there.
        GameRun.Do("tap m_ButtonItemMoneyLevelMax", "tap _objPreviousPageArrow", "wait 2", "tap _buttonBattleStart", "wait 1");
        Assert.Equal("Battle", GameRun.Scene);
        // 100 minus the stage's cost of 8.
        Assert.Equal(92, Stamina);
        Assert.Equal(2, SaveManager.GetCurrentMapRecode());
        GameRun.Restart();
        // Read after a restart, so the used item was spent and saved.
        Assert.Equal(0, SaveManager.GetItemCount(ItemKey.BATTLE_MONEY_MAX));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void D6_TooLittleStaminaSpendsNothingAndTheSceneStays()
    {
        // 3 is below the cost of 5 for the only stage a new player has.
        ToMap(3, 0);
        UntilChecked();
        Assert.False(Battle.interactable);
        GameRun.AssertNoErrors();
    }
}
