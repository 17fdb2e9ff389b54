/*
 * Shared constants and enums: scene name strings, string keys for player, item, upgrade, tutorial
 * and stage records, a prefab path, and the enums for stages, upgrade skills, items, gacha levels
 * and character types, plus a small login bonus record.
 */
using System;
using UnityEngine;

public class GameDefinition
{
    /// <summary>
    /// ApplicationX restarts by build index 0 rather than by any of these scene names.
    /// </summary>
    public const string SCENE_INIT = "Init";
    public const string SCENE_INDEX = "Index";
    public const string SCENE_MAIN = "Main";
    public const string SCENE_BATTLE = "Battle";

    public const string PPREFS_PLAYER_IS_FIRST_LOGIN = "IsFirstLogin";

    public const string PPREFS_REWARDED_EXP_CURRENT_COUNT = "RewardedExpCurrentCount";
    public const string PPREFS_REWARDED_BONUS_TARGET_DATETIME_RECORD = "RewardedBonusTargetDateTimeRecord";
    
    public const string PPREFS_PLAYER_MONEY = "PlayerMoney";
    public const string PPREFS_PLAYER_EXP = "PlayerExp";
    public const string PPREFS_PLAYER_STAMINA_TIME_RECORED = "PlayerStaminaTimeRecord";
    public const string PPREFS_PLAYER_CURRENT_STAMINA = "PlayerCurrentStamina";
    public const string PPREFS_PLAYER_BASE_STEP_STAMINA = "PlayerBaseStepStamina";

    public const string PPREFS_ITEM_COUNT_SPEED_UP = "ItemSpeedUp";
    public const string PPREFS_ITEM_COUNT_BATTLE_MONEY_MAX = "ItemBattleMoneyMax";
    public const string PPREFS_ITEM_COUNT_BATTLE_FINISH_EXP_UP = "ItemBattleFinishExpUp";

    public const string PPREFS_POWER_EX_SKILL_STR_LEVEL = "PowerExSkillStrLevel";
    public const string PPREFS_POWER_EX_SKILL_DISTANCE_LEVEL = "PowerExSkillDistanceLevel";
    public const string PPREFS_POWER_EX_SKILL_CD_LEVEL = "PowerExSkillCDLevel";
    public const string PPREFS_POWER_BATTLE_MONEY_SPEED_UP_LEVEL = "PowerBattleMoneySpeedUpLevel";
    public const string PPREFS_POWER_BATTLE_PURSE_SIZE_LEVEL = "PowerBattlePurseSizeLevel";
    public const string PPREFS_POWER_PLAYER_CASTLE_HP_LEVEL = "PowerPlayerCastleHPLevel";
    public const string PPREFS_POWER_CHARACTER_PRODUCE_CD_LEVEL = "PowerCharacterProduceCDLevel";
    public const string PPREFS_POWER_DEFEAT_ENEMY_MONEY_LEVEL = "PowerDefeatEnemyMoneyLevel";
    public const string PPREFS_POWER_BATTLE_FINISH_EXP_LEVEL = "PowerBattleFinishExpLevel";
    public const string PPREFS_POWER_PLAYER_MAX_STAMINA_LEVEL = "PowerPlayerMaxStaminaLevel";
    public const string PPREFS_POWER_GOD = "PowerPlayerGod";

    public const string PPREFS_TUTORIAL_SECTION = "TutorialIndex";

    public const string PREFABS_NAME_AMBIENT_AUDIO_CONTROLLER = "Prefabs/AmbientAudio";

    public const string PPREFS_PLAYED_CURRENT_STAGE_CAHPTER = "CurrentStageChapter";
    public const string PPREFS_PLAYED_MAP_RECORD = "MapOriginNode";

    /// <summary>
    /// Each enum ending in Max uses it as a count, since values start at 0: StoryStage.Max is 1,
    /// SkillLevelKey.Max 11 and ItemKey.Max 3, so new members go before Max.
    /// </summary>
    public enum StoryStage
    {
        WorldStage,

        Max
    }

    public enum SkillLevelKey
    {
        SPECIAL_ATTACK_POWER,
        SPECIAL_ATTACK_RANGE,
        SPECIAL_ATTACK_CHARGE,
        MONEY_CHARGE_SPEED,
        MONEY_MAX_SIZE,
        PLAYER_CASTLE_HP,
        CHARACTER_CD_REDUCE,
        DEFEAT_ENEMY_MONEY_RATE,
        BATTLE_EXP_RATE,
        PLAYER_MAX_STAMINA,
        GOD_POWER,

        Max
    }

    public enum ItemKey
    {
        SPEED_UP,
        BATTLE_MONEY_MAX,
        BATTLE_FINISH_EXP_UP,

        Max
    }

    /// <summary>
    /// GachaManager compares these member names, through ToString, with the GachaLv strings in its
    /// JSON data, so renaming a member breaks matching; None (0) means no level requested, so
    /// GetRandomGacha falls back to its weighted draw.
    /// </summary>
    public enum GachaLv
    {
        None,
        N,
        R,
        SR,
        SSR
    }
     
    public enum CharacterType
    {
        Normal,     // ノーマルキャラ
        Extra       // 高レアキャラ
    }

    /// <summary>
    /// Plain record of a UTC date and time kept as text, with an enable flag that starts false.
    /// </summary>
    public class LoginBonusReg
    {
        public string UTC_DATE_TIME;
        public bool IS_ENABLE = false;
    }
}
