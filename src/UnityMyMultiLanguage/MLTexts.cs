/*
 * Exposes one language's UI strings as named properties over a key-to-text dictionary that an
 * MLLoader supplies at construction. Each property looks up a key spelled like its own name. If
 * the text data lacks that key, the getter throws KeyNotFoundException when the text is read, not
 * when the object is built. The array methods at the end gather related properties into new arrays
 * in a fixed order. This gives callers an index-based view of each category, and the indexes must
 * line up with the declaration order below.
 */
using System.Collections.Generic;

namespace UnityMyMultiLanguage
{
    public class MLTexts
    {
        /// <summary>
        /// The reference is set once in the constructor, and getters cache nothing, so each
        /// property access is a fresh dictionary lookup.
        /// </summary>
        private readonly Dictionary<string, string> _data;

        /// <summary>
        /// The loader receives languageIndex unchanged, and this class does no range check or
        /// fallback of its own. A null loader throws NullReferenceException here. A null dictionary
        /// from the loader only fails on the first getter call.
        /// </summary>
        public MLTexts(MLLoader loader, int languageIndex)
        {
            this._data = loader.GetLanguageTextData(languageIndex);
        }

        /// <summary>
        /// Each key literal is separate from its property name, so renaming one does not rename the
        /// other, and the text data must contain the literal exactly as written.
        /// </summary>
        public string SHOP_ITEM_SPEED_UP { get { return this._data["SHOP_ITEM_SPEED_UP"]; } }
        public string SHOP_ITEM_MONEY_LEVEL_MAX { get { return this._data["SHOP_ITEM_MONEY_LEVEL_MAX"]; } }
        public string SHOP_ITEM_EXP_UP { get { return this._data["SHOP_ITEM_EXP_UP"]; } }
        /// <summary>
        /// The digits in these names are simply part of the key text; no getter parses or computes
        /// them.
        /// </summary>
        public string SHOP_ITEM_EXP_50000 { get { return this._data["SHOP_ITEM_EXP_50000"]; } }
        public string SHOP_ITEM_EXP_120000 { get { return this._data["SHOP_ITEM_EXP_120000"]; } }
        public string SHOP_ITEM_EXP_400000 { get { return this._data["SHOP_ITEM_EXP_400000"]; } }
        public string SHOP_ITEM_EXP_1000000 { get { return this._data["SHOP_ITEM_EXP_1000000"]; } }
        public string SHOP_ITEM_EXP_2000000 { get { return this._data["SHOP_ITEM_EXP_2000000"]; } }
        /// <summary>
        /// These are the four ITEMS_ITEM_ names, which USAGE_ITEMS returns in this order.
        /// </summary>
        public string ITEMS_ITEM_SPEED_UP { get { return this._data["ITEMS_ITEM_SPEED_UP"]; } }
        public string ITEMS_ITEM_MONEY_LEVEL_MAX { get { return this._data["ITEMS_ITEM_MONEY_LEVEL_MAX"]; } }
        public string ITEMS_ITEM_EXP_UP { get { return this._data["ITEMS_ITEM_EXP_UP"]; } }
        public string ITEMS_ITEM_GACHA_TICKET { get { return this._data["ITEMS_ITEM_GACHA_TICKET"]; } }
        public string ITEMS_ITEM_SPEED_UP_INFO { get { return this._data["ITEMS_ITEM_SPEED_UP_INFO"]; } }
        public string ITEMS_ITEM_MONEY_LEVEL_MAX_INFO { get { return this._data["ITEMS_ITEM_MONEY_LEVEL_MAX_INFO"]; } }
        public string ITEMS_ITEM_EXP_UP_INFO { get { return this._data["ITEMS_ITEM_EXP_UP_INFO"]; } }
        /// <summary>
        /// These descriptions follow the same order as the SHOP_ITEM_ names above, so
        /// SHOP_ITEMS()[i] and SHOP_ITEMS_INFO()[i] line up for all eight indexes.
        /// </summary>
        public string SHOP_ITEM_INFO_SPEED_UP { get { return this._data["SHOP_ITEM_INFO_SPEED_UP"]; } }
        public string SHOP_ITEM_INFO_MONEY_LEVEL_MAX { get { return this._data["SHOP_ITEM_INFO_MONEY_LEVEL_MAX"]; } }
        public string SHOP_ITEM_INFO_EXP_UP { get { return this._data["SHOP_ITEM_INFO_EXP_UP"]; } }
        public string SHOP_ITEM_INFO_EXP_50000 { get { return this._data["SHOP_ITEM_INFO_EXP_50000"]; } }
        public string SHOP_ITEM_INFO_EXP_120000 { get { return this._data["SHOP_ITEM_INFO_EXP_120000"]; } }
        public string SHOP_ITEM_INFO_EXP_400000 { get { return this._data["SHOP_ITEM_INFO_EXP_400000"]; } }
        public string SHOP_ITEM_INFO_EXP_1000000 { get { return this._data["SHOP_ITEM_INFO_EXP_1000000"]; } }
        public string SHOP_ITEM_INFO_EXP_2000000 { get { return this._data["SHOP_ITEM_INFO_EXP_2000000"]; } }
        /// <summary>
        /// These are the eleven power-up names, which POWER_UP_ITEMS returns in this order.
        /// </summary>
        public string POWER_UP_ITEM_EX_SKILL_STR { get { return this._data["POWER_UP_ITEM_EX_SKILL_STR"]; } }
        public string POWER_UP_ITEM_EX_SKILL_DISTANCE { get { return this._data["POWER_UP_ITEM_EX_SKILL_DISTANCE"]; } }
        public string POWER_UP_ITEM_EX_SKILL_CD { get { return this._data["POWER_UP_ITEM_EX_SKILL_CD"]; } }
        public string POWER_UP_ITEM_ADD_MONEY_SPEED_UP { get { return this._data["POWER_UP_ITEM_ADD_MONEY_SPEED_UP"]; } }
        public string POWER_UP_ITEM_PLAYER_PURSE { get { return this._data["POWER_UP_ITEM_PLAYER_PURSE"]; } }
        public string POWER_UP_ITEM_PLAYER_CASTLE_HP { get { return this._data["POWER_UP_ITEM_PLAYER_CASTLE_HP"]; } }
        public string POWER_UP_ITEM_CHARACTER_CD { get { return this._data["POWER_UP_ITEM_CHARACTER_CD"]; } }
        public string POWER_UP_ITEM_DEFEAT_ENEMY_MONEY { get { return this._data["POWER_UP_ITEM_DEFEAT_ENEMY_MONEY"]; } }
        public string POWER_UP_ITEM_BATTLE_FINISH_EXP { get { return this._data["POWER_UP_ITEM_BATTLE_FINISH_EXP"]; } }
        public string POWER_UP_ITEM_PLAYER_STAMINA { get { return this._data["POWER_UP_ITEM_PLAYER_STAMINA"]; } }
        public string POWER_UP_ITEM_GOD { get { return this._data["POWER_UP_ITEM_GOD"]; } }
        /// <summary>
        /// There is one description per power-up name above, in the same order, so both arrays have
        /// eleven entries that align by index.
        /// </summary>
        public string POWER_UP_ITEM_INFO_EX_SKILL_STR { get { return this._data["POWER_UP_ITEM_INFO_EX_SKILL_STR"]; } }
        public string POWER_UP_ITEM_INFO_EX_SKILL_DISTANCE { get { return this._data["POWER_UP_ITEM_INFO_EX_SKILL_DISTANCE"]; } }
        public string POWER_UP_ITEM_INFO_EX_SKILL_CD { get { return this._data["POWER_UP_ITEM_INFO_EX_SKILL_CD"]; } }
        public string POWER_UP_ITEM_INFO_ADD_MONEY_SPEED_UP { get { return this._data["POWER_UP_ITEM_INFO_ADD_MONEY_SPEED_UP"]; } }
        public string POWER_UP_ITEM_INFO_PLAYER_PURSE { get { return this._data["POWER_UP_ITEM_INFO_PLAYER_PURSE"]; } }
        public string POWER_UP_ITEM_INFO_PLAYER_CASTLE_HP { get { return this._data["POWER_UP_ITEM_INFO_PLAYER_CASTLE_HP"]; } }
        public string POWER_UP_ITEM_INFO_CHARACTER_CD { get { return this._data["POWER_UP_ITEM_INFO_CHARACTER_CD"]; } }
        public string POWER_UP_ITEM_INFO_DEFEAT_ENEMY_MONEY { get { return this._data["POWER_UP_ITEM_INFO_DEFEAT_ENEMY_MONEY"]; } }
        public string POWER_UP_ITEM_INFO_BATTLE_FINISH_EXP { get { return this._data["POWER_UP_ITEM_INFO_BATTLE_FINISH_EXP"]; } }
        public string POWER_UP_ITEM_INFO_PLAYER_STAMINA { get { return this._data["POWER_UP_ITEM_INFO_PLAYER_STAMINA"]; } }
        public string POWER_UP_ITEM_INFO_GOD { get { return this._data["POWER_UP_ITEM_INFO_GOD"]; } }
        /// <summary>
        /// GAMEPLAY_LOSE and GAMEPLAY_LEVELUP lack the INFO segment in their keys, yet
        /// GAMEPLAY_INFO() still includes them.
        /// </summary>
        public string GAMEPLAY_INFO_WIN { get { return this._data["GAMEPLAY_INFO_WIN"]; } }
        public string GAMEPLAY_INFO_GET_CHARACTER { get { return this._data["GAMEPLAY_INFO_GET_CHARACTER"]; } }
        public string GAMEPLAY_INFO_IS_WATCH_VIDEO { get { return this._data["GAMEPLAY_INFO_IS_WATCH_VIDEO"]; } }
        public string GAMEPLAY_INFO_PAUSE { get { return this._data["GAMEPLAY_INFO_PAUSE"]; } }
        public string GAMEPLAY_LOSE { get { return this._data["GAMEPLAY_LOSE"]; } }
        public string GAMEPLAY_ITEM_LIMIT { get { return this._data["GAMEPLAY_ITEM_LIMIT"]; } }
        public string GAMEPLAY_ASK_TEAM_SETTING { get { return this._data["GAMEPLAY_ASK_TEAM_SETTING"]; } }
        public string GAMEPLAY_CHARACTER_LIMIT { get { return this._data["GAMEPLAY_CHARACTER_LIMIT"]; } }
        public string GAMEPLAY_INFO_PAUSE_RESUME { get { return this._data["GAMEPLAY_INFO_PAUSE_RESUME"]; } }
        public string GAMEPLAY_LEVELUP { get { return this._data["GAMEPLAY_LEVELUP"]; } }
        public string GAMEPLAY_UNLOCK_NEW_CHAPTER { get { return this._data["GAMEPLAY_UNLOCK_NEW_CHAPTER"]; } }
        /// <summary>
        /// MAIN() returns all thirteen main texts, from MAIN_MAP_RECOVER_POWER_INFO at index 0 to
        /// MAIN_SHOP_EXP at index 12.
        /// </summary>
        public string MAIN_MAP_RECOVER_POWER_INFO { get { return this._data["MAIN_MAP_RECOVER_POWER_INFO"]; } }
        public string MAIN_MAP_POWER_IS_FULL { get { return this._data["MAIN_MAP_POWER_IS_FULL"]; } }
        public string MAIN_LOGIN_BONUS { get { return this._data["MAIN_LOGIN_BONUS"]; } }
        public string MAIN_MAP_WATCH_VIDEO { get { return this._data["MAIN_MAP_WATCH_VIDEO"]; } }
        public string MAIN_TEAM_CHARACTER_HELP { get { return this._data["MAIN_TEAM_CHARACTER_HELP"]; } }
        /// <summary>
        /// As with the shop keys, the digits are only part of the key; MAIN_GACHA_1, MAIN_GACHA_11
        /// and MAIN_GACHA_11_INFO sit at indexes 5, 6 and 7 of MAIN().
        /// </summary>
        public string MAIN_GACHA_1 { get { return this._data["MAIN_GACHA_1"]; } }
        public string MAIN_GACHA_11 { get { return this._data["MAIN_GACHA_11"]; } }
        public string MAIN_GACHA_11_INFO { get { return this._data["MAIN_GACHA_11_INFO"]; } }
        public string MAIN_GACHA_CHARACTER_LEVEL_UP { get { return this._data["MAIN_GACHA_CHARACTER_LEVEL_UP"]; } }
        public string MAIN_GACHA_CHARACTER_CHANGE_EXP { get { return this._data["MAIN_GACHA_CHARACTER_CHANGE_EXP"]; } }
        public string MAIN_LEVEL_CHARACTER_INFO_SPACE { get { return this._data["MAIN_LEVEL_CHARACTER_INFO_SPACE"]; } }
        public string MAIN_SHOP_COIN { get { return this._data["MAIN_SHOP_COIN"]; } }
        public string MAIN_SHOP_EXP { get { return this._data["MAIN_SHOP_EXP"]; } }
        /// <summary>
        /// Lists one purchase prompt and one heading, then four titles and four descriptions, with
        /// the titles and descriptions in matching order.
        /// </summary>
        public string BATTLE_GOD_BUY_POWER { get { return this._data["BATTLE_GOD_BUY_POWER"]; } }
        public string BATTLE_GOD_TITLE { get { return this._data["BATTLE_GOD_TITLE"]; } }
        public string BATTLE_GODS_ANGER_TITLE { get { return this._data["BATTLE_GODS_ANGER_TITLE"]; } }
        public string BATTLE_GODS_BREATH_TITLE { get { return this._data["BATTLE_GODS_BREATH_TITLE"]; } }
        public string BATTLE_GODS_HEALING_TITLE { get { return this._data["BATTLE_GODS_HEALING_TITLE"]; } }
        public string BATTLE_GODS_TIME_TITLE { get { return this._data["BATTLE_GODS_TIME_TITLE"]; } }
        public string BATTLE_GODS_ANGER_INFO { get { return this._data["BATTLE_GODS_ANGER_INFO"]; } }
        public string BATTLE_GODS_BREATH_INFO { get { return this._data["BATTLE_GODS_BREATH_INFO"]; } }
        public string BATTLE_GODS_HEALING_INFO { get { return this._data["BATTLE_GODS_HEALING_INFO"]; } }
        public string BATTLE_GODS_TIME_INFO { get { return this._data["BATTLE_GODS_TIME_INFO"]; } }
        /// <summary>
        /// These seven battle tutorial texts fill indexes 0 to 6 of TUTORIAL().
        /// </summary>
        public string TUTORIAL_BATTLE_WELCOME { get { return this._data["TUTORIAL_BATTLE_WELCOME"]; } }
        public string TUTORIAL_BATTLE_MONEY_INCREASING { get { return this._data["TUTORIAL_BATTLE_MONEY_INCREASING"]; } }
        public string TUTORIAL_BATTLE_CREATE_NEW_SOLDIER { get { return this._data["TUTORIAL_BATTLE_CREATE_NEW_SOLDIER"]; } }
        public string TUTORIAL_BATTLE_UPDATE_PURSE { get { return this._data["TUTORIAL_BATTLE_UPDATE_PURSE"]; } }
        public string TUTORIAL_BATTLE_PURSE_HAS_UPDATED { get { return this._data["TUTORIAL_BATTLE_PURSE_HAS_UPDATED"]; } }
        public string TUTORIAL_BATTLE_SHOOT_EX_GUN { get { return this._data["TUTORIAL_BATTLE_SHOOT_EX_GUN"]; } }
        public string TUTORIAL_BATTLE_FINGER_VIEW_CONTROL { get { return this._data["TUTORIAL_BATTLE_FINGER_VIEW_CONTROL"]; } }
        /// <summary>
        /// These nine main-menu tutorial texts fill indexes 7 to 15 of TUTORIAL().
        /// </summary>
        public string TUTORIAL_MAIN_SHOP_OPEN { get { return this._data["TUTORIAL_MAIN_SHOP_OPEN"]; } }
        public string TUTORIAL_MAIN_TEAM_TIP { get { return this._data["TUTORIAL_MAIN_TEAM_TIP"]; } }
        public string TUTORIAL_MAIN_DRAG_CHARACTER { get { return this._data["TUTORIAL_MAIN_DRAG_CHARACTER"]; } }
        public string TUTORIAL_MAIN_TO_CUSTOM { get { return this._data["TUTORIAL_MAIN_TO_CUSTOM"]; } }
        public string TUTORIAL_MAIN_ALLOW_USE_ITEMS { get { return this._data["TUTORIAL_MAIN_ALLOW_USE_ITEMS"]; } }
        public string TUTORIAL_MAIN_STAGE_AND_POWER_TIP { get { return this._data["TUTORIAL_MAIN_STAGE_AND_POWER_TIP"]; } }
        public string TUTORIAL_MAIN_GACHA_TIP { get { return this._data["TUTORIAL_MAIN_GACHA_TIP"]; } }
        public string TUTORIAL_MAIN_GACHA_TIP2 { get { return this._data["TUTORIAL_MAIN_GACHA_TIP2"]; } }
        public string TUTORIAL_MAIN_GACHA_TIP3 { get { return this._data["TUTORIAL_MAIN_GACHA_TIP3"]; } }
        /// <summary>
        /// Each call builds a new array by reading every listed property. One absent key therefore
        /// makes the whole call throw. A caller may change the returned array without affecting
        /// later calls.
        /// </summary>
        public string[] SHOP_ITEMS() { return new string[]{this.SHOP_ITEM_SPEED_UP,this.SHOP_ITEM_MONEY_LEVEL_MAX,this.SHOP_ITEM_EXP_UP,this.SHOP_ITEM_EXP_50000,this.SHOP_ITEM_EXP_120000,this.SHOP_ITEM_EXP_400000,this.SHOP_ITEM_EXP_1000000,this.SHOP_ITEM_EXP_2000000}; }
        /// <summary>
        /// Returns four entries, with the ITEMS_ITEM_GACHA_TICKET name at index 3.
        /// </summary>
        public string[] USAGE_ITEMS() { return new string[]{this.ITEMS_ITEM_SPEED_UP,this.ITEMS_ITEM_MONEY_LEVEL_MAX,this.ITEMS_ITEM_EXP_UP,this.ITEMS_ITEM_GACHA_TICKET}; }
        /// <summary>
        /// Returns three entries, so index i matches USAGE_ITEMS()[i] only for i from 0 to 2; index
        /// 3 of USAGE_ITEMS has no counterpart here.
        /// </summary>
        public string[] MAP_ITEMS_INFO() { return new string[]{this.ITEMS_ITEM_SPEED_UP_INFO,this.ITEMS_ITEM_MONEY_LEVEL_MAX_INFO,this.ITEMS_ITEM_EXP_UP_INFO}; }
        /// <summary>
        /// Returns eight entries in the same order as SHOP_ITEMS().
        /// </summary>
        public string[] SHOP_ITEMS_INFO() { return new string[]{this.SHOP_ITEM_INFO_SPEED_UP,this.SHOP_ITEM_INFO_MONEY_LEVEL_MAX,this.SHOP_ITEM_INFO_EXP_UP,this.SHOP_ITEM_INFO_EXP_50000,this.SHOP_ITEM_INFO_EXP_120000,this.SHOP_ITEM_INFO_EXP_400000,this.SHOP_ITEM_INFO_EXP_1000000,this.SHOP_ITEM_INFO_EXP_2000000}; }
        /// <summary>
        /// Returns eleven entries, with POWER_UP_ITEM_GOD last at index 10.
        /// </summary>
        public string[] POWER_UP_ITEMS() { return new string[]{this.POWER_UP_ITEM_EX_SKILL_STR,this.POWER_UP_ITEM_EX_SKILL_DISTANCE,this.POWER_UP_ITEM_EX_SKILL_CD,this.POWER_UP_ITEM_ADD_MONEY_SPEED_UP,this.POWER_UP_ITEM_PLAYER_PURSE,this.POWER_UP_ITEM_PLAYER_CASTLE_HP,this.POWER_UP_ITEM_CHARACTER_CD,this.POWER_UP_ITEM_DEFEAT_ENEMY_MONEY,this.POWER_UP_ITEM_BATTLE_FINISH_EXP,this.POWER_UP_ITEM_PLAYER_STAMINA,this.POWER_UP_ITEM_GOD}; }
        /// <summary>
        /// Runs parallel to POWER_UP_ITEMS(); for example, index 4 in both holds the PLAYER_PURSE
        /// name and its info text.
        /// </summary>
        public string[] POWER_UP_ITEMS_INFO() { return new string[]{this.POWER_UP_ITEM_INFO_EX_SKILL_STR,this.POWER_UP_ITEM_INFO_EX_SKILL_DISTANCE,this.POWER_UP_ITEM_INFO_EX_SKILL_CD,this.POWER_UP_ITEM_INFO_ADD_MONEY_SPEED_UP,this.POWER_UP_ITEM_INFO_PLAYER_PURSE,this.POWER_UP_ITEM_INFO_PLAYER_CASTLE_HP,this.POWER_UP_ITEM_INFO_CHARACTER_CD,this.POWER_UP_ITEM_INFO_DEFEAT_ENEMY_MONEY,this.POWER_UP_ITEM_INFO_BATTLE_FINISH_EXP,this.POWER_UP_ITEM_INFO_PLAYER_STAMINA,this.POWER_UP_ITEM_INFO_GOD}; }
        /// <summary>
        /// Returns eleven entries in list order, not grouped by key prefix: GAMEPLAY_LOSE sits at
        /// index 4, between GAMEPLAY_INFO_PAUSE and GAMEPLAY_ITEM_LIMIT.
        /// </summary>
        public string[] GAMEPLAY_INFO() { return new string[]{this.GAMEPLAY_INFO_WIN,this.GAMEPLAY_INFO_GET_CHARACTER,this.GAMEPLAY_INFO_IS_WATCH_VIDEO,this.GAMEPLAY_INFO_PAUSE,this.GAMEPLAY_LOSE,this.GAMEPLAY_ITEM_LIMIT,this.GAMEPLAY_ASK_TEAM_SETTING,this.GAMEPLAY_CHARACTER_LIMIT,this.GAMEPLAY_INFO_PAUSE_RESUME,this.GAMEPLAY_LEVELUP,this.GAMEPLAY_UNLOCK_NEW_CHAPTER}; }
        /// <summary>
        /// Returns thirteen entries, indexes 0 to 12, in declaration order.
        /// </summary>
        public string[] MAIN() { return new string[]{this.MAIN_MAP_RECOVER_POWER_INFO,this.MAIN_MAP_POWER_IS_FULL,this.MAIN_LOGIN_BONUS,this.MAIN_MAP_WATCH_VIDEO,this.MAIN_TEAM_CHARACTER_HELP,this.MAIN_GACHA_1,this.MAIN_GACHA_11,this.MAIN_GACHA_11_INFO,this.MAIN_GACHA_CHARACTER_LEVEL_UP,this.MAIN_GACHA_CHARACTER_CHANGE_EXP,this.MAIN_LEVEL_CHARACTER_INFO_SPACE,this.MAIN_SHOP_COIN,this.MAIN_SHOP_EXP}; }
        /// <summary>
        /// Returns ten entries: 0 is the purchase prompt, 1 the heading, 2 to 5 the titles and 6 to
        /// 9 the descriptions. A title at index t has its description at t + 4; for example, anger
        /// is at 2 and 6.
        /// </summary>
        public string[] BATTLE_GOD() { return new string[]{this.BATTLE_GOD_BUY_POWER,this.BATTLE_GOD_TITLE,this.BATTLE_GODS_ANGER_TITLE,this.BATTLE_GODS_BREATH_TITLE,this.BATTLE_GODS_HEALING_TITLE,this.BATTLE_GODS_TIME_TITLE,this.BATTLE_GODS_ANGER_INFO,this.BATTLE_GODS_BREATH_INFO,this.BATTLE_GODS_HEALING_INFO,this.BATTLE_GODS_TIME_INFO}; }
        /// <summary>
        /// Returns sixteen entries: battle tips at 0 to 6 and main-menu tips at 7 to 15, with
        /// TUTORIAL_MAIN_GACHA_TIP3 last at index 15.
        /// </summary>
        public string[] TUTORIAL() { return new string[]{this.TUTORIAL_BATTLE_WELCOME,this.TUTORIAL_BATTLE_MONEY_INCREASING,this.TUTORIAL_BATTLE_CREATE_NEW_SOLDIER,this.TUTORIAL_BATTLE_UPDATE_PURSE,this.TUTORIAL_BATTLE_PURSE_HAS_UPDATED,this.TUTORIAL_BATTLE_SHOOT_EX_GUN,this.TUTORIAL_BATTLE_FINGER_VIEW_CONTROL,this.TUTORIAL_MAIN_SHOP_OPEN,this.TUTORIAL_MAIN_TEAM_TIP,this.TUTORIAL_MAIN_DRAG_CHARACTER,this.TUTORIAL_MAIN_TO_CUSTOM,this.TUTORIAL_MAIN_ALLOW_USE_ITEMS,this.TUTORIAL_MAIN_STAGE_AND_POWER_TIP,this.TUTORIAL_MAIN_GACHA_TIP,this.TUTORIAL_MAIN_GACHA_TIP2,this.TUTORIAL_MAIN_GACHA_TIP3}; }
    }
}
