// Jobs A1-A4, G and F2: the boot, the title and its developer buttons, the notification on pause.
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityMyMultiLanguage;
using Xunit;

/// <summary>
/// Most tests boot with GameRun.Start and use developer buttons on the title to reach the state
/// they need.
/// </summary>
public class StartTests
{
    /// <summary>
    /// Returns the mixer parameter named by the controller's _VolumeName; the tests expect -80 when
    /// muted and 0 when not. The bool result of GetFloat is ignored.
    /// </summary>
    static float Mixer(BaseAmbientAudioController audio)
    {
        audio.GetComponent<AudioSource>().outputAudioMixerGroup.audioMixer.GetFloat(audio._VolumeName, out float value);
        return value;
    }

    // The coins the login bonus's video pays in the hub: the tutorial skipped, the bonus armed by a pause and its hour passed.
    static int Rewards()
    {
        // A pause and resume arm the login bonus record that is read below.
        GameRun.Do("tap OnButtonSkipTutorialClick", "pause", "resume");
        var record = PlayerPrefsX.GetClass<GameDefinition.LoginBonusReg>("RewardedBonusTargetDateTimeRecord");
        // Moves the bonus target one minute into the past so the bonus is due when the hub opens.
        record.UTC_DATE_TIME = DateTime.UtcNow.AddMinutes(-1).ToString();
        PlayerPrefsX.SetClass("RewardedBonusTargetDateTimeRecord", record, true);
        GameRun.Do("tap _objStartButton", "wait 1.5", "tap _buttonLoginBonusYes", "wait 0.5");
        // Money after the bonus video, which is the amount paid when the starting money is 0.
        return SaveManager.GetMoney();
    }

    [Fact]
    public void A1_BootLoadsSaveLanguageAndTitleMusic()
    {
        GameRun.Start();
        var bgm = CommonManager.m_AmbientBGM.GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        Assert.Equal("Title", bgm.clip.name);
        Assert.Equal("English", MLManager.Language);
        // 0 is the saved index for English; the -1 default would show that nothing was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("MLLoadLanguageRecord", -1));
        Assert.Equal(100, PlayerPrefs.GetInt(GameDefinition.PPREFS_PLAYER_CURRENT_STAMINA));
        Assert.Equal(new[] { 1 }, SaveManager.GetUserTeamData());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A1_JapaneseDeviceBootsInJapanese()
    {
        GameRun.Start();
        // Set after Start and before Restart, so the next boot picks its language from the
        // Japanese culture.
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ja-JP");
        GameRun.Restart();
        Assert.Equal("Japanese", MLManager.Language);
        Assert.Equal("スピードアップ", MLManager.Texts.SHOP_ITEM_SPEED_UP);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A2_StartGoesStraightToChapter0WhileChapter1IsLocked()
    {
        GameRun.Start();
        // Right after the tap the scene is still Index; Main is loaded 1.5 seconds later.
        GameRun.Do("tap _objStartButton");
        Assert.Equal("Index", GameRun.Scene);
        GameRun.Do("wait 1.5");
        Assert.Equal("Main", GameRun.Scene);
        Assert.Equal(0, SaveManager.GetCurrentChapter());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A2_UnlockedChapterPanelPicksChapter1()
    {
        GameRun.Start();
        Assert.False(GameRun.Find<Button>("_buttonChapters1").interactable);
        // With all chapters unlocked, the start button opens the chapter panel instead of loading
        // a scene.
        GameRun.Do("tap OnButtonAllChapter", "tap _objStartButton");
        Assert.True(GameRun.Find<Transform>("_objSelectStage").gameObject.activeSelf);
        Assert.False(GameRun.Find<Transform>("_objStartButton").gameObject.activeSelf);
        GameRun.Do("tap _buttonChapters1", "wait 1.5");
        Assert.Equal("Main", GameRun.Scene);
        Assert.Equal(1, SaveManager.GetCurrentChapter());
        Assert.Equal(GameDefinition.StoryStage.WorldStage.ToString(), SaveManager.GetCurrentStoryName());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A3_MuteButtonsToggleSourceMixerAndIcon()
    {
        GameRun.Start();
        var view = GameRun.Find<IndexView>("IndexController");
        GameRun.Do("tap _buttonIsMusic");
        Assert.True(CommonManager.m_AmbientBGM.IsMute());
        Assert.False(CommonManager.m_AmbientSE.IsMute());
        Assert.Equal(-80f, Mixer(CommonManager.m_AmbientBGM));
        Assert.Same(view._spriteMusicOff, view._buttonIsMusic.image.sprite);
        // Sound off, then music back on, so each mute is checked on its own.
        GameRun.Do("tap _buttonIsSound", "tap _buttonIsMusic");
        Assert.False(CommonManager.m_AmbientBGM.IsMute());
        Assert.True(CommonManager.m_AmbientSE.IsMute());
        Assert.Equal(0f, Mixer(CommonManager.m_AmbientBGM));
        Assert.Equal(-80f, Mixer(CommonManager.m_AmbientSE));
        Assert.Same(view._spriteSoundOff, view._buttonIsSound.image.sprite);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void A4_ChoosingJapaneseReloadsTheSceneInJapanese()
    {
        GameRun.Start();
        GameRun.Do("tap ShowHideScrollView");
        Assert.Equal(new[] { "English", "日本語" }, UnityEngine.Object.FindObjectsOfType<CustomToggle>().Select(t => t._label.text));
        var before = GameRun.Find<IndexController>("IndexController");
        // #2 picks the second toggle, 日本語.
        GameRun.Do("tap LanguageToggle(Clone)#2", "tap OnSetLanguageButtonClick");
        Assert.Equal("Index", GameRun.Scene);
        // The old controller has been destroyed, and a destroyed Unity object compares as false.
        Assert.False(before);
        Assert.Equal("Japanese", MLManager.Language);
        Assert.Equal(1, PlayerPrefs.GetInt("MLLoadLanguageRecord"));
        Assert.Equal("スピードアップ", MLManager.Texts.SHOP_ITEM_SPEED_UP);
        // Character names change language too, not only interface texts.
        Assert.Equal("剣士", FactoryManager.GetAttrFactory().GetPlayerInfoAttr(1).GetName());
        // Opening the list and confirming at once switches back to English, as the next assert
        // shows.
        GameRun.Do("tap ShowHideScrollView", "tap OnSetLanguageButtonClick");
        Assert.Equal("Swordsman", FactoryManager.GetAttrFactory().GetPlayerInfoAttr(1).GetName());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void G_DeveloperButtonsChangeTheSave()
    {
        GameRun.Start();
        GameRun.Do("tap OnButtonGetAllCharacter", "tap OnButtonMoneyMax", "tap OnButtonGachaTicketMax", "tap OnButtonSkipTutorialClick",
            "tap OnButtonAllChapter", "tap OnButtonAllStage");
        var ids = FactoryManager.GetAttrFactory().GetAllPlayerAttrID();
        // Only ids where i % 3 is 1 are checked against the owned characters.
        Assert.All(ids.Where(i => i % 3 == 1), i => Assert.True(SaveManager.GetUserCharacterData().ContainsKey(i)));
        Assert.Equal(900000, SaveManager.GetMoney());
        Assert.Equal(900, SaveManager.GetGachaTicket());
        Assert.Equal(-1, PlayerPrefs.GetInt("TutorialIndex"));
        Assert.True(SaveManager.IsUnLockChapter(GameDefinition.StoryStage.WorldStage, 1));
        Assert.True(GameRun.Find<Button>("_buttonChapters1").interactable);
        // For every chapter, OnButtonAllStage has moved the current stage maximum to its final
        // value.
        for (int chapter = 0; chapter < SaveManager.GetCurrentStoryChapterCount(); chapter++)
        {
            SaveManager.SetCurrentChapter(chapter);
            Assert.Equal(SaveManager.GetCurrentStageFinalMax(), SaveManager.GetStageCurrentMax());
        }
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void G_ClearFirstLoginWipesAndRestartsWithoutDoubles()
    {
        GameRun.Start();
        GameRun.Do("tap OnButtonMoneyMax", "tap OnButtonGetAllCharacter", "tap OnButtonSkipTutorialClick", "tap OnButtonClearFirstLogin_Click");
        // Waits up to ten 0.1 second frames for the reload back to Index.
        for (int i = 0; i < 10 && GameRun.Scene != "Index"; i++)
        {
            GameRun.Do("wait 0.1");
        }
        Assert.Equal("Index", GameRun.Scene);
        Assert.False(PlayerPrefs.HasKey("TutorialIndex"));
        Assert.Equal(0, SaveManager.GetMoney());
        Assert.Single(SaveManager.GetUserCharacterData());
        // Each manager must exist only once after the reload, or the wipe would have doubled
        // objects that persist across scenes.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CommonManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<IronSourceManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AppsFlyerManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LocalNotificationActivity>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LocalNotificationDemo>());
        Assert.True(CommonManager.m_AmbientBGM.GetComponent<AudioSource>().isPlaying);
        // Starts from the wiped 0 coins, so the 10 is the bonus alone.
        Assert.Equal(10, Rewards());
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void F2_PauseSchedulesTheReminderAndResumeCancelsIt()
    {
        GameRun.Start();
        GameRun.Do("pause");
        var (n, repeat) = Assert.Single(NotificationManager.Scheduled);
        // The default reminder is set about 24 hours ahead.
        Assert.InRange(n.Delay.TotalHours, 23.9, 24);
        GameRun.Do("resume");
        Assert.Empty(NotificationManager.Scheduled);

        // Delay 0 days, 2 hours, 30 minutes, which is 150 minutes; repeat 1 day.
        GameRun.Do("type titleInput Come back", "type messageInput Your army waits", "type delayDayInput 0", "type delayHourInput 2",
            "type delayMinuteInput 30", "type delaySecendInput 0", "type repeatDayInput 1", "type repeatHourInput 0", "type repeatMinuteInput 0",
            "type repeatSecondInput 0", "tap SetValue", "tap SetRepeatOn", "pause");
        (n, repeat) = Assert.Single(NotificationManager.Scheduled);
        Assert.Equal(TimeSpan.FromDays(1), repeat);
        Assert.Equal("Come back", n.Title);
        Assert.Equal("Your army waits", n.Message);
        Assert.InRange(n.Delay.TotalMinutes, 149.9, 150);

        // After SetNotification is tapped, a pause schedules nothing.
        GameRun.Do("resume", "tap SetNotification", "pause");
        Assert.Empty(NotificationManager.Scheduled);
        GameRun.AssertNoErrors();
    }

    [Fact]
    public void F2_EmptyNumberFieldThrowsAndTheGameGoesOn()
    {
        GameRun.Start();
        // The number fields are left empty, so parsing them in SetValue throws a FormatException;
        // the title set before that still sticks.
        GameRun.Do("type titleInput Hello", "tap SetValue");
        Assert.Contains(Host.Errors, e => e.StartsWith("FormatException"));
        Assert.Equal("Hello", GameRun.Find<LocalNotificationActivity>("LocalNotificationActivity").notificationTitle);
        // Cleared so the expected exception does not fail AssertNoErrors; the pause after it still
        // schedules one notification.
        Host.Errors.Clear();
        GameRun.Do("pause");
        Assert.Single(NotificationManager.Scheduled);
        GameRun.AssertNoErrors();
    }
}
