/*
 * Serializable containers for a player's saved progress: counters for money, experience, stamina
 * level and gacha tickets, int-keyed dictionaries for skills, characters and items, stage-clear
 * flags, and a list of GameRecodeChapterData records, each holding int-keyed current levels and
 * nested stage-clear flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameSaveData
{
    public int m_UserMoney = 0;
    public int m_UserExp = 0;
    public int m_UserStaminaLevel = 0;
    public int m_UserGachaTicket = 0;

    public Dictionary<int, int> m_UserSkillDict = new Dictionary<int, int>();
    /// <summary>
    /// A SortedDictionary keeps characters enumerated in ascending key order, unlike the other
    /// dictionaries here.
    /// </summary>
    public SortedDictionary<int, int> m_UserCharacterDict = new SortedDictionary<int, int>();
    public Dictionary<int, int> m_UserItemDict = new Dictionary<int, int>();
    public List<int> m_UserTeamList = new List<int>();

    public List<int> m_UserGachaBaseCharacter = new List<int>();
    public List<int> m_UserFirstGachaCharacter = new List<int>();

    public Dictionary<int, bool> m_UserStageClear = new Dictionary<int, bool>();
    public int m_UserCurrentLevel;
    public bool m_IsGetNewCharacter;
    public bool m_IsFirstOverGacha;

    public List<GameRecodeChapterData> m_UserStoryStageData = new List<GameRecodeChapterData>();
}

[Serializable]
public class GameRecodeChapterData
{
    public Dictionary<int, int> m_UserCurrentLevelDict = new Dictionary<int, int>();
    public Dictionary<int, Dictionary<int, bool>> m_UserStageClears = new Dictionary<int, Dictionary<int, bool>>();
}
