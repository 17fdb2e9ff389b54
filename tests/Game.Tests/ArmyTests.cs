// Jobs C1-C3: team editing, power-up and gacha in the Main scene, and the rules they rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>
/// Each test starts a fresh game with GameRun, drives it with the text commands passed to Do,
/// checks the screen and SaveManager, and ends with AssertNoErrors; Active and Text come from the
/// static import of GameRun. Values read again after GameRun.Restart show that they were saved and
/// not just held in memory.
/// </summary>
public class ArmyTests
{
    // A new player past the tutorial, after the given developer buttons, in the hub.
    static void ToHub(params string[] setup)
    {
        GameRun.Start();
        GameRun.Do("tap OnButtonSkipTutorialClick");
        GameRun.Do(setup);
        GameRun.Do("tap _objStartButton", "wait 1.5");
        // A failure here means the start button did not reach the Main scene within the 1.5 s
        // wait, before any feature under test is involved.
        Assert.Equal("Main", GameRun.Scene);
    }

    [Fact]
    public void C1_TeamRosterInfoAddReorderAndBackSaves()
    {
        ToHub("tap OnButtonGetAllCharacter");
        GameRun.Do("tap _buttonToTeam", "wait 0.5");
        var roster = Object.FindObjectsOfType<TeamDragCharacter>().Select(c => c.m_ID);
        // Assert.Equal compares sequences in order, so the roster must list every owned character
        // once, in the order of the save's keys.
        Assert.Equal(SaveManager.GetUserCharacterData().Keys, roster);

        GameRun.Do("tap _objNextPageArrow", "tap m_btnCharacterInstruction");
        Assert.True(Active("m_IstructionWindow"));
        // After one tap on the next-page arrow, the instruction text is the note of character 4,
        // so that is the character whose page is centred.
        Assert.Equal(FactoryManager.GetAttrFactory().GetPlayerInfoAttr(4).GetNote(), Text("m_IstructionWindowText"));
        GameRun.Do("tap m_btnCloseInstruction", "drag RosterCharacter#2 m_CharacterSettingArea", "wait 0.5");
        // The new player's lineup is [1], and dropping the second roster picture appends 4 at the
        // end.
        Assert.Equal(new[] { 1, 4 }, MainManager._manager._teamView.m_CharacterIdArrangeList);
        // A press lands only on the centred page's picture, and not once its character is in the lineup.
        GameRun.Do("drag RosterCharacter#3 m_CharacterSettingArea", "wait 0.5", "drag RosterCharacter#2 m_CharacterSettingArea", "wait 0.5");
        Assert.Equal(new[] { 1, 4 }, MainManager._manager._teamView.m_CharacterIdArrangeList);
        // Two lineup items match the two-member lineup, so the refused drops left no extra item
        // behind.
        Assert.Equal(2, Object.FindObjectsOfType<TeamDragItem>().Length);
        GameRun.Do("tap _objNextPageArrow", "drag RosterCharacter#3 m_CharacterSettingArea", "wait 0.5");
        GameRun.Do("drag m_CharacterIcon(Clone)#1 m_CharacterIcon(Clone)#3", "wait 0.5");
        // After the third picture joined, the lineup was [1, 4, 7]; dragging the first lineup icon
        // onto the third moves character 1 to the end, giving [4, 7, 1].
        Assert.Equal(new[] { 4, 7, 1 }, MainManager._manager._teamView.m_CharacterIdArrangeList);

        GameRun.Do("tap _buttonReturn", "wait 1");
        Assert.Equal("Main", GameRun.Scene);
        // Leaving the screen writes the lineup, and the restart below shows that it was stored.
        Assert.Equal(new[] { 4, 7, 1 }, SaveManager.GetUserTeamData());
        GameRun.Restart();
        Assert.Equal(new[] { 4, 7, 1 }, SaveManager.GetUserTeamData());

        // The next battle's unit buttons follow the saved lineup.
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonToMap", "wait 1.5", "tap _buttonBattleStart", "wait 3");
        Assert.Equal("Battle", GameRun.Scene);
        // There are four unit-button slots: the first three must show the lineup's sprites in
        // lineup order, and the fourth, with no unit for it, is hidden.
        var icons = Enumerable.Range(0, 4).Select(i => GameRun.Find<CreateButton>("m_CreateCharacterButtons" + i).m_CharacterIconImage).ToList();
        Assert.Equal(new[] { 4, 7, 1 }.Select(id => FactoryManager.GetAttrFactory().GetPlayerInfoAttr(id).GetSpriteName()), icons.Take(3).Select(i => i.sprite.name));
        Assert.False(icons[3].gameObject.activeSelf);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C1_EmptyLineupShowsHintAndStays()
    {
        ToHub();
        // Dropping the only lineup icon on the throw area empties the lineup.
        GameRun.Do("tap _buttonToTeam", "wait 0.5", "drag m_CharacterIcon(Clone) m_CharacterThrowArea", "wait 0.5");
        Assert.Empty(MainManager._manager._teamView.m_CharacterIdArrangeList);
        GameRun.Do("tap _buttonReturn", "wait 1");
        Assert.True(Active("HintWindow"));
        // Return is refused while the lineup is empty: the hint shows, the title is still TEAM and
        // the save keeps the old [1].
        Assert.Equal("Put at least one unit in your team.", Text("HintText"));
        Assert.Equal("TEAM", Text("_textMainTitle"));
        Assert.Equal(new[] { 1 }, SaveManager.GetUserTeamData());
        // The hint window hides only after two taps.
        GameRun.Do("tap HintWindow", "tap HintWindow");
        Assert.False(Active("HintWindow"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C2_LevelUpSpendsExpAndRaisesLevel()
    {
        ToHub("tap OnButtonMoneyMax");
        GameRun.Do("tap _buttonToCustom", "wait 0.5", "tap _buttonToExpShop", "wait 0.5", "tap _buttonBuy", "tap _buttonReturn", "wait 1.5");
        // The exp shop purchase gives 50000 exp, the starting point for every cost below.
        Assert.Equal(50000, SaveManager.GetExp());
        Assert.Equal("LEVEL UP", Text("_textMainTitle"));
        Assert.Equal("Swordsman", Text("_textItemTitle"));
        // The cost comes from the attribute table for character 1 at level 1, so the test follows
        // any change to that table.
        int cost = FactoryManager.GetAttrFactory().GetPlayerAttr(1, 1).GetLevelUpExp();
        GameRun.Do("tap _buttonUpgrage");
        Assert.Equal(2, SaveManager.GetUserCharacterLv(1));
        Assert.Equal(50000 - cost, SaveManager.GetExp());
        // The exp shown on screen must match the saved value right away.
        Assert.Equal((50000 - cost).ToString(), Text("_textPlayerExp"));

        // The max-stamina skill (key 9), 10 pages on: level 1 to 2 for 1000 exp.
        for (int i = 0; i < 10; i++)
        {
            GameRun.Do("tap _objNextPageArrow");
        }
        GameRun.Do("wait 0.5", "tap _buttonUpgrage");
        Assert.Equal(2, SaveManager.GetSkillLevel((int)GameDefinition.SkillLevelKey.PLAYER_MAX_STAMINA));
        Assert.Equal(50000 - cost - 1000, SaveManager.GetExp());
        // The item list is indexed by page, and ten taps from page 0 reach index 10.
        Assert.Equal("LV2", MainManager._manager._powerUpView._powerItemView[10]._level.text);
        GameRun.Restart();
        Assert.Equal(2, SaveManager.GetUserCharacterLv(1));
        Assert.Equal(2, SaveManager.GetSkillLevel((int)GameDefinition.SkillLevelKey.PLAYER_MAX_STAMINA));

        // The map's stamina panel counts the new maximum (100 + one step of 10).
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonToMap", "wait 1.5", "tap ButtonStamina");
        // Stamina stays at 100, now out of a maximum of 110; Contains leaves room for other text
        // around the count.
        Assert.Contains("100/110", Text("_textPowerRecoverTitle"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C2_MaxLevelEvolvesAndExtraPageListsExtraCharacters()
    {
        ToHub("tap OnButtonMoneyMax", "tap OnButtonGetAllCharacter");
        GameRun.Do("tap _buttonToCustom", "wait 0.5", "tap _buttonToExpShop", "wait 0.5", "tap _buttonBuy", "tap _buttonReturn", "wait 1.5");
        Assert.Equal("Swordsman", Text("_textItemTitle"));
        // Two upgrades take Swordsman from level 1 to 3, where the button changes to EVO.
        GameRun.Do("tap _buttonUpgrage", "tap _buttonUpgrage");
        Assert.Equal(3, SaveManager.GetUserCharacterLv(1));
        Assert.Equal("EVO", Text("_textButtonTitle"));
        GameRun.Do("tap _buttonUpgrage");
        // Evolving removes character 1 from the owned set, leaves character 2 at level 4 and puts
        // 2 in the team in place of 1.
        Assert.False(SaveManager.GetUserCharacterData().ContainsKey(1));
        Assert.Equal(4, SaveManager.GetUserCharacterLv(2));
        Assert.Equal(new[] { 2 }, SaveManager.GetUserTeamData());
        Assert.Equal("Knight", Text("_textItemTitle"));

        GameRun.Do("tap OnButtonChangeToExtra_Click", "wait 0.5");
        // The extra page opens on Mage, and switching back returns to Knight, the page that was
        // shown before.
        Assert.Equal("Mage", Text("_textItemTitle"));
        GameRun.Do("tap OnButtonChangeToNormal_Click", "wait 0.5");
        Assert.Equal("Knight", Text("_textItemTitle"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C2_TooLittleExpShowsHintAndChangesNothing()
    {
        ToHub();
        GameRun.Do("tap _buttonToCustom", "wait 0.5", "tap _buttonUpgrage");
        // A new player has 0 exp, so the upgrade is refused: the hint frame shows, and neither the
        // level nor the exp changes.
        Assert.True(Active("_buyHineFrame"));
        Assert.Equal("Not enough EXP.", Text("_textEXP_Shortage"));
        Assert.Equal(1, SaveManager.GetUserCharacterLv(1));
        Assert.Equal(0, SaveManager.GetExp());
        GameRun.Do("tap _buyHineFrameClose");
        Assert.False(Active("_buyHineFrame"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C3_OneDrawForCoinsAddsOrLevelsAndSaves()
    {
        ToHub("tap OnButtonMoneyMax");
        GameRun.Do("tap _buttonToGacha", "wait 0.5", "tap _btnGacha1");
        var owned = SaveManager.GetUserCharacterData();
        // One draw either adds a second character or, if it drew character 1, raises that
        // character to level 2.
        Assert.True(owned.Count == 2 || owned[1] == 2);
        // The money-max button leaves 900000 coins, and a single draw costs 150.
        Assert.Equal(900000 - 150, SaveManager.GetMoney());

        // The result and its OK button appear only after the 2.5 s reveal.
        GameRun.Do("wait 2.5");
        Assert.True(Active("_btnOkGacha"));
        Assert.NotEqual("", Text("_textGachaResultName"));
        GameRun.Do("tap _btnOkGacha");
        Assert.False(Active("_btnOkGacha"));
        Assert.True(Active("_btnGacha1"));

        // A second draw waits for its own reveal.
        GameRun.Do("tap _btnGacha1");
        Assert.Equal(900000 - 300, SaveManager.GetMoney());
        // The second draw charges another 150 and hides OK again until its own reveal.
        Assert.False(Active("_btnOkGacha"));
        GameRun.Do("wait 2.5");
        Assert.True(Active("_btnOkGacha"));
        owned = SaveManager.GetUserCharacterData();
        GameRun.Restart();
        Assert.Equal(900000 - 300, SaveManager.GetMoney());
        // The coins and owned characters read before the restart must come back unchanged.
        Assert.Equal(owned, SaveManager.GetUserCharacterData());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C3_ElevenDrawsStepThroughResultsWithOk()
    {
        ToHub("tap OnButtonMoneyMax", "tap OnButtonGetAllCharacter");
        GameRun.Do("tap _buttonToGacha", "wait 0.5", "tap _btnGacha11");
        // Eleven draws cost 1500 coins, less than eleven single draws at 150 each (1650).
        Assert.Equal(900000 - 1500, SaveManager.GetMoney());
        // Six level-3-max characters at level 1: each draw levels its line up by one, or turns into exp once the line is at 3.
        int levelUps = SaveManager.GetUserCharacterData().Values.Sum() - 6;
        Assert.InRange(levelUps, 1, 11);
        // Fewer than 11 level-ups means at least one draw became exp, and that must come to at
        // least 100; with 11 level-ups, exp must stay below 100.
        Assert.Equal(levelUps < 11, SaveManager.GetExp() >= 100);
        // The first result needs 3.5 s; each OK then hides the button, and the next result must
        // appear within 1.5 s.
        GameRun.Do("wait 3.5");
        for (int i = 1; i < 11; i++)
        {
            Assert.True(Active("_btnOkGacha"), "result " + i);
            GameRun.Do("tap _btnOkGacha");
            Assert.False(Active("_btnOkGacha"));
            GameRun.Do("wait 1.5");
        }
        Assert.True(Active("m_CharacterStar4"), "the 11th draw is from the SR table");
        GameRun.Do("tap _btnOkGacha");
        Assert.False(Active("_btnOkGacha"));
        Assert.True(Active("_btnGacha11"));
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C3_TicketDrawSpendsOneTicket()
    {
        ToHub("tap OnButtonGachaTicketMax");
        GameRun.Do("tap _buttonToGacha", "wait 0.5");
        // With tickets held, _btnGacha1 is not shown, while the test below can tap it when the
        // player has no tickets.
        Assert.False(Active("_btnGacha1"));
        GameRun.Do("tap _btnGachaByTicket");
        // One draw takes the ticket count from 900 to 899 and spends no coins.
        Assert.Equal(899, SaveManager.GetGachaTicket());
        Assert.Equal(0, SaveManager.GetMoney());
        var owned = SaveManager.GetUserCharacterData();
        Assert.True(owned.Count == 2 || owned[1] == 2);
        GameRun.Do("wait 2.5", "tap _btnOkGacha");
        Assert.True(Active("_btnGachaByTicket"));
        Assert.Equal("899", Text("_textGachaTicket"));
        GameRun.Restart();
        Assert.Equal(899, SaveManager.GetGachaTicket());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void C3_TooFewCoinsShowsShortfallAndDrawsNothing()
    {
        ToHub();
        GameRun.Do("tap _buttonToGacha", "wait 0.5", "tap _btnGacha1");
        Assert.True(Active("_buyHintFrame"));
        // The shortfall is the 150 price minus the player's 0 coins; the owned set keeps its
        // single character and no result opens.
        Assert.Equal("You need 150 more coins.", Text("_textBuyHint"));
        Assert.Single(SaveManager.GetUserCharacterData());
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.False(Active("_btnOkGacha"));
        GameRun.AssertNoErrors();
    }

    // Probabilities are scaled until each is whole, so their ratio holds: 0.15 and 0.5 give the ranges [0,15) and [15,65).
    [Fact]
    public void C3_DrawRangesKeepTheRatioOfTheProbabilities()
    {
        var gacha = new GachaManager("{\"GachasData\":[{\"GachaLv\":\"R\",\"Ids\":[1],\"GachaProbability\":0.15},{\"GachaLv\":\"SR\",\"Ids\":[4],\"GachaProbability\":0.5}]}");
        // The bounds sit in the private field _gachasData, read by reflection, so renaming that
        // field makes this test fail only at run time.
        var data = (Gacha[])typeof(GachaManager).GetField("_gachasData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gacha);
        Assert.Equal(new[] { 0, 15, 15, 65 }, new[] { data[0].ProbabilityStartBound, data[0].ProbabilityEndBound, data[1].ProbabilityStartBound, data[1].ProbabilityEndBound });
    }
}
