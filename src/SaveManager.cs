/*
 * Holds all player progress as one static GameSaveData stored as a JSON string in PlayerPrefs. The
 * current chapter and map record sit beside it as two separate PlayerPrefs ints. The current story
 * and the battle-item flags live only in memory. LoadData must run before any other member,
 * because every accessor dereferences m_SaveData without a null check. Stage counts, chapter
 * counts and cost multipliers are never saved: each call reads them from story and map assets
 * through the asset factory. Per-story progress is a list indexed by StoryStage that grows on
 * demand, so even reading progress for a new story adds records to the save.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Owns the save state. Setters change memory only; SaveData writes it to PlayerPrefs as JSON.
/// The battle-item flags are not saved: they only live from the map to the battle.
/// </summary>
public static class SaveManager
{
    /// <summary>
    /// PlayerPrefs key of the JSON string; LoadData treats its absence as a first run.
    /// </summary>
    private const string PPREFS_SAVE_DATA = "GameSaveData";
    /// <summary>
    /// Last name part passed, with the story name and the chapter number, to load a chapter's map
    /// asset.
    /// </summary>
    private const string MAP_ASSET_NAME = "MapBase";

    private static GameSaveData m_SaveData;
    /// <summary>
    /// Never saved: LoadData resets it, so every session starts on this story until SetCurrentStory
    /// is called.
    /// </summary>
    private static GameDefinition.StoryStage m_CurrentStory = GameDefinition.StoryStage.WorldStage;
    private static int m_CurrentChapter;
    /// <summary>
    /// Stored under its own PlayerPrefs key rather than in the JSON.
    /// </summary>
    private static int m_CurrentMapRecode;
    /// <summary>
    /// One flag per ItemKey value, indexed by the key's int; a key at or above Max throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static bool[] m_BattleItemUsing = new bool[(int)GameDefinition.ItemKey.Max];

    #region Save

    /// <summary>
    /// Reads the save, or makes the first-run state when there is none.
    /// </summary>
    public static void LoadData()
    {
        // Both in-memory fields are reset on every load, even when a save exists, since neither is
        // part of the saved data.
        m_BattleItemUsing = new bool[(int)GameDefinition.ItemKey.Max];
        m_CurrentStory = GameDefinition.StoryStage.WorldStage;
        if (PlayerPrefs.HasKey(PPREFS_SAVE_DATA))
        {
            m_SaveData = JsonConvert.DeserializeObject<GameSaveData>(PlayerPrefs.GetString(PPREFS_SAVE_DATA));
            // Read from their own keys, defaulting to 0 when only the JSON is present.
            m_CurrentChapter = PlayerPrefs.GetInt(GameDefinition.PPREFS_PLAYED_CURRENT_STAGE_CAHPTER, 0);
            m_CurrentMapRecode = PlayerPrefs.GetInt(GameDefinition.PPREFS_PLAYED_MAP_RECORD, 0);
            return;
        }

        // 初回: 通常キャラ1体 (Lv1) がチームに入り、ステージ1だけ開放
        m_SaveData = new GameSaveData();
        // Every skill key from 0 up to but not including Max starts at level 1; GOD_POWER is then
        // overridden.
        for (int key = 0; key < (int)GameDefinition.SkillLevelKey.Max; key++)
        {
            m_SaveData.m_UserSkillDict[key] = 1;
        }
        // 神の力は 0 = 未開放
        m_SaveData.m_UserSkillDict[(int)GameDefinition.SkillLevelKey.GOD_POWER] = 0;
        m_SaveData.m_UserCharacterDict[1] = 1;
        m_SaveData.m_UserTeamList.Add(1);
        // GetChapterRecode indexes this list by the StoryStage int, so this record belongs to the
        // story whose value is 0, and its chapter 0 gets 1 unlocked stage.
        m_SaveData.m_UserStoryStageData.Add(new GameRecodeChapterData());
        m_SaveData.m_UserStoryStageData[0].m_UserCurrentLevelDict[0] = 1;
        m_CurrentChapter = 0;
        m_CurrentMapRecode = 0;

        // StaminaManager: max = 100 + step * (skill 9 level - 1)
        PlayerPrefs.SetInt(GameDefinition.PPREFS_PLAYER_BASE_STEP_STAMINA, 10);
        // With a step of 10 and the skill at level 1, the formula gives 100 + 10 * 0 = 100, so the
        // player starts with full stamina.
        PlayerPrefs.SetInt(GameDefinition.PPREFS_PLAYER_CURRENT_STAMINA, 100);
        // Written at once so the next LoadData finds the key and does not rebuild the first-run
        // state.
        SaveData();
    }

    public static void SaveData()
    {
        // Serializes the whole object on every call; the chapter and map record, which the JSON
        // does not hold, follow under the keys LoadData reads them from.
        PlayerPrefs.SetString(PPREFS_SAVE_DATA, JsonConvert.SerializeObject(m_SaveData));
        PlayerPrefs.SetInt(GameDefinition.PPREFS_PLAYED_CURRENT_STAGE_CAHPTER, m_CurrentChapter);
        PlayerPrefs.SetInt(GameDefinition.PPREFS_PLAYED_MAP_RECORD, m_CurrentMapRecode);
    }

    #endregion

    #region Money, exp, gacha ticket

    public static int GetMoney()
    {
        return m_SaveData.m_UserMoney;
    }

    public static void SetMoney(int money)
    {
        m_SaveData.m_UserMoney = money;
    }

    public static int GetExp()
    {
        return m_SaveData.m_UserExp;
    }

    public static void SetExp(int exp)
    {
        m_SaveData.m_UserExp = exp;
    }

    public static void IncreaseExp(int exp)
    {
        m_SaveData.m_UserExp += exp;
    }

    public static int GetGachaTicket()
    {
        return m_SaveData.m_UserGachaTicket;
    }

    public static void SetGachaTicket(int count)
    {
        m_SaveData.m_UserGachaTicket = count;
    }

    public static void AddGachaTicket(int count)
    {
        m_SaveData.m_UserGachaTicket += count;
    }

    #endregion

    #region Skill level (key = GameDefinition.SkillLevelKey)

    public static int GetSkillLevel(int key)
    {
        int level;
        // TryGetValue leaves level at 0 for a key never set, the same value first-run stores for a
        // locked GOD_POWER.
        m_SaveData.m_UserSkillDict.TryGetValue(key, out level);
        return level;
    }

    public static int GetSkillLevel(BUILDING_TYPE key)
    {
        // The building type is cast to int and read from the same skill dictionary, so a
        // BUILDING_TYPE and a SkillLevelKey with equal values share one entry.
        return GetSkillLevel((int)key);
    }

    public static void SetSkillLevel(int key, int level)
    {
        m_SaveData.m_UserSkillDict[key] = level;
    }

    #endregion

    #region Items

    public static int GetItemCount(GameDefinition.ItemKey key)
    {
        int count;
        // A key never stored counts as 0.
        m_SaveData.m_UserItemDict.TryGetValue((int)key, out count);
        return count;
    }

    public static void SetItemCount(GameDefinition.ItemKey key, int count)
    {
        m_SaveData.m_UserItemDict[(int)key] = count;
    }

    public static void AddItemCount(GameDefinition.ItemKey key, int count = 1)
    {
        // Read-modify-write with a missing key counted as 0: a stored 3 plus the default 1 stores
        // 4.
        SetItemCount(key, GetItemCount(key) + count);
    }

    public static void DecreaseItemCount(int key)
    {
        // Takes a raw int and casts it to ItemKey before subtracting one.
        AddItemCount((GameDefinition.ItemKey)key, -1);
    }

    public static bool GetBattleItemUsing(GameDefinition.ItemKey key)
    {
        return m_BattleItemUsing[(int)key];
    }

    public static bool GetBattleItemUsing(int key)
    {
        return m_BattleItemUsing[key];
    }

    public static void SetBattleItemUsing(GameDefinition.ItemKey key, bool isUsing)
    {
        m_BattleItemUsing[(int)key] = isUsing;
    }

    public static void ResetBattleItemsUsing()
    {
        // A fresh array rather than a cleared one; its length still follows ItemKey.Max.
        m_BattleItemUsing = new bool[(int)GameDefinition.ItemKey.Max];
    }

    public static bool IsAnyBattleItemUsing()
    {
        return m_BattleItemUsing.Any(x => x);
    }

    #endregion

    #region Characters (id -> level), team

    public static SortedDictionary<int, int> GetUserCharacterData()
    {
        // The live dictionary is returned, not a copy, so a caller's changes alter the save.
        return m_SaveData.m_UserCharacterDict;
    }

    public static List<int> GetNormalCharacterData()
    {
        return GetCharacterDataByType(GameDefinition.CharacterType.Normal);
    }

    public static List<int> GetExtraCharacterData()
    {
        return GetCharacterDataByType(GameDefinition.CharacterType.Extra);
    }

    private static List<int> GetCharacterDataByType(GameDefinition.CharacterType type)
    {
        AttrFactory attrFactory = FactoryManager.GetAttrFactory();
        // SortedDictionary keys come in ascending id order; a character matches when its
        // attribute's type string equals the enum name, e.g. "Normal".
        return m_SaveData.m_UserCharacterDict.Keys
            .Where(id => attrFactory.GetPlayerInfoAttr(id).GetCharacterType() == type.ToString())
            .ToList();
    }

    /// <summary>
    /// An owned character keeps its level; a new one raises the new-character flag.
    /// </summary>
    public static void AddPlayerCharacter(int id, int level = 1)
    {
        // A duplicate leaves both the stored level and the new-character flag untouched.
        if (m_SaveData.m_UserCharacterDict.ContainsKey(id))
            return;

        m_SaveData.m_UserCharacterDict.Add(id, level);
        m_SaveData.m_IsGetNewCharacter = true;
    }

    /// <summary>
    /// Returns the id of the owned character of id's evolution line, or 0 when none is owned.
    /// </summary>
    public static int CheckCharacterGet(int id)
    {
        AttrFactory attrFactory = FactoryManager.GetAttrFactory();
        int rootID = id;
        // Walks back through pre-evolution ids until one reports -1, the start of the line.
        while (attrFactory.GetPlayerInfoAttr(rootID).GetChararcterPreEvolutionID() != -1)
        {
            rootID = attrFactory.GetPlayerInfoAttr(rootID).GetChararcterPreEvolutionID();
        }

        for (int lineID = rootID; lineID != -1; lineID = attrFactory.GetPlayerInfoAttr(lineID).GetChararcterEvolutionID())
        {
            if (m_SaveData.m_UserCharacterDict.ContainsKey(lineID))
                return lineID;
        }
        return 0;
    }

    public static int GetUserCharacterLv(int id)
    {
        // Throws KeyNotFoundException for an id that is not owned; there is no default level.
        return m_SaveData.m_UserCharacterDict[id];
    }

    public static int GetPlayerCharacterLv(int id)
    {
        return GetUserCharacterLv(id);
    }

    public static void CharacterLevelUp(int id)
    {
        // No level cap here; an unowned id throws KeyNotFoundException.
        m_SaveData.m_UserCharacterDict[id]++;
    }

    /// <summary>
    /// The owned character becomes its next form one level up, in the team as well.
    /// </summary>
    public static void EvolveCharacter(int id, int evolutionID)
    {
        // Example: an owned character at level 10 is removed and its evolution stored at level 11;
        // an existing entry for evolutionID is overwritten.
        int level = m_SaveData.m_UserCharacterDict[id];
        m_SaveData.m_UserCharacterDict.Remove(id);
        m_SaveData.m_UserCharacterDict[evolutionID] = level + 1;

        // IndexOf finds only the first matching slot, and replacing it in place keeps the team
        // order.
        int teamIndex = m_SaveData.m_UserTeamList.IndexOf(id);
        if (teamIndex != -1)
            m_SaveData.m_UserTeamList[teamIndex] = evolutionID;
    }

    public static bool CheckNewCharacter()
    {
        return m_SaveData.m_IsGetNewCharacter;
    }

    public static void FinishCheckNewCharacter()
    {
        m_SaveData.m_IsGetNewCharacter = false;
    }

    public static List<int> FirstGachaCharacters()
    {
        return m_SaveData.m_UserFirstGachaCharacter;
    }

    public static List<int> GetUserTeamData()
    {
        // Returns the live list, whereas SetUserTeamData stores a copy so later edits to the
        // caller's list do not reach the save.
        return m_SaveData.m_UserTeamList;
    }

    public static void SetUserTeamData(List<int> team)
    {
        m_SaveData.m_UserTeamList = new List<int>(team);
    }

    #endregion

    #region Story, chapter, stage progress

    public static void SetCurrentStory(GameDefinition.StoryStage story)
    {
        m_CurrentStory = story;
    }

    public static string GetCurrentStoryName()
    {
        return GetStoryData(m_CurrentStory).m_StoryName;
    }

    public static int GetCurrentStoryChapterCount()
    {
        return GetStoryData(m_CurrentStory).m_ChapterCount;
    }

    /// <summary>
    /// Another chapter opens on its newest stage, since the map record is one for all chapters.
    /// </summary>
    public static void SetCurrentChapter(int chapter)
    {
        // Reselecting the same chapter keeps the map record as it is.
        if (m_CurrentChapter == chapter)
            return;

        m_CurrentChapter = chapter;
        // m_CurrentChapter must be set first, because GetStageCurrentMax reads it. Example: 4
        // unlocked stages in the new chapter give a record of 3, the newest stage's index.
        m_CurrentMapRecode = GetStageCurrentMax() - 1;
    }

    public static int GetCurrentChapter()
    {
        return m_CurrentChapter;
    }

    public static float GetCurrentChCharacterCostMagnification()
    {
        // Loads the chapter's map asset on every call.
        return GetMapData(m_CurrentStory, m_CurrentChapter).characterCostMagnification;
    }

    public static int GetCurrentMapRecode()
    {
        return m_CurrentMapRecode;
    }

    public static void SetCurrentMapRecode(int stageIndex)
    {
        m_CurrentMapRecode = stageIndex;
    }

    /// <summary>
    /// Number of unlocked stages in the current chapter; at least the first one.
    /// </summary>
    public static int GetStageCurrentMax()
    {
        int max;
        // A chapter with no entry reports 1, so its first stage is always open.
        if (!GetChapterRecode(m_CurrentStory).m_UserCurrentLevelDict.TryGetValue(m_CurrentChapter, out max))
            max = 1;
        return max;
    }

    public static void SetStageCurrentMax(int max)
    {
        GetChapterRecode(m_CurrentStory).m_UserCurrentLevelDict[m_CurrentChapter] = max;
    }

    public static int GetCurrentStageFinalMax()
    {
        return GetStageFinalMax(m_CurrentStory, m_CurrentChapter);
    }

    public static int GetStageFinalMax(GameDefinition.StoryStage story, int chapter)
    {
        // One node group per stage, so a chapter with 5 groups has stage indexes 0 to 4.
        return GetMapData(story, chapter).mapSelectNodeGroup.Count;
    }

    public static bool IsCurrentStageClear(int stageIndex)
    {
        return IsStageClear(m_CurrentStory, m_CurrentChapter, stageIndex);
    }

    public static void SetCurrentStageClear(int stageIndex)
    {
        SetStageClear(m_CurrentStory, m_CurrentChapter, stageIndex);
    }

    public static void SetStageClear(GameDefinition.StoryStage story, int chapter, int stageIndex)
    {
        var clears = GetChapterRecode(story).m_UserStageClears;
        // The first clear in a chapter creates its inner dictionary.
        if (!clears.ContainsKey(chapter))
            clears.Add(chapter, new Dictionary<int, bool>());
        clears[chapter][stageIndex] = true;
    }

    /// <summary>
    /// Chapter 0 is always open; a later one opens when the last stage of the chapter before it is
    /// cleared.
    /// </summary>
    public static bool IsUnLockChapter(GameDefinition.StoryStage story, int chapter)
    {
        if (chapter == 0)
            return true;
        // Example: if chapter 1 has 5 stages, chapter 2 opens once stage index 4 of chapter 1 is
        // cleared.
        return IsStageClear(story, chapter - 1, GetStageFinalMax(story, chapter - 1) - 1);
    }

    public static bool IsUnLockNextChapter()
    {
        int nextChapter = m_CurrentChapter + 1;
        // The bound check runs first, so no map asset is loaded for a chapter past the last one.
        return nextChapter < GetCurrentStoryChapterCount() && IsUnLockChapter(m_CurrentStory, nextChapter);
    }

    private static bool IsStageClear(GameDefinition.StoryStage story, int chapter, int stageIndex)
    {
        Dictionary<int, bool> clears;
        bool isClear;
        // A missing chapter, a missing stage or a stored false all read as not cleared.
        return GetChapterRecode(story).m_UserStageClears.TryGetValue(chapter, out clears)
            && clears.TryGetValue(stageIndex, out isClear) && isClear;
    }

    /// <summary>
    /// One record per story, in StoryStage order.
    /// </summary>
    private static GameRecodeChapterData GetChapterRecode(GameDefinition.StoryStage story)
    {
        // Pads the list with empty records up to the story's index. Example: with 1 record and a
        // story whose value is 2, two records are added and index 2 is returned.
        while (m_SaveData.m_UserStoryStageData.Count <= (int)story)
        {
            m_SaveData.m_UserStoryStageData.Add(new GameRecodeChapterData());
        }
        return m_SaveData.m_UserStoryStageData[(int)story];
    }

    private static StoryChapterSelect GetStoryData(GameDefinition.StoryStage story)
    {
        // The enum value's name is used as the story asset's name.
        return FactoryManager.GetAssetFactory().LoadStoryChapterSelectData(story.ToString());
    }

    private static MapSelectChapterData GetMapData(GameDefinition.StoryStage story, int chapter)
    {
        // The map asset is found by the display name read from the story asset, the chapter number
        // as text and MAP_ASSET_NAME.
        return FactoryManager.GetAssetFactory().LoadMapSelectData(GetStoryData(story).m_StoryName, chapter.ToString(), MAP_ASSET_NAME);
    }

    #endregion
}
