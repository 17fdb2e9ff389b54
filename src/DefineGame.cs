using UnityEngine;

/// <summary>
/// 引数指定とか使用しているので
/// enumに変更とかは忘れないように別途対応を
/// </summary>
public static class DefineGame
{
    /// <summary>
    /// 更新フレーム数
    /// </summary>
    public const float FRAME = 30f;

    /// <summary>
    /// 最小クールダウン
    /// </summary>
    public const float MIN_COOL_DOWN = 2;

    /// <summary>
    /// お金の所持数最大
    /// </summary>
    public const int MoneyLimitMax = 900000;

    /// <summary>
    /// 経験値の所持数最大
    /// </summary>
    public const int ExpLimitMax = 90000000;

    /// <summary>
    /// ガチャチケットの所持数最大
    /// </summary>
    public const int GachaTicketMax = 900;

    /// <summary>
    /// 倉庫の所持数最大
    /// </summary>
    public const int InventoryLimitMax = 9000;

    /// <summary>
    /// 経験値を報酬として獲得する目的のために
    /// 広告を連続時、表示する最大回数
    /// </summary>
    public const int SHOW_REWARDED_EXP_TARGET_COUNT = 3;

    /// <summary>
    /// 所持経験値の何割を追加するか
    /// </summary>
    public const float REWARDED_EXP_RATE = 0.3f;

    /// <summary>
    /// 所持スタミナの何割を追加するか
    /// </summary>
    public const float REWARDED_POWER_RATE = 0.2f;

    /// <summary>
    /// Hour step for the rewarded bonus. It is a float, unlike the int counts around it.
    /// </summary>
    public const float REWARDED_BONUS_TARGET_HOUR_STEP = 1f;

    /// <summary>
    /// Coin count granted for one rewarded bonus.
    /// </summary>
    public const int REWARDED_BONUS_COIN_COUNT = 10;

    /// <summary>
    /// Same value, 30, as GAME_CONTINUE_COST below. They are separate constants, so changing one
    /// leaves the other as it is.
    /// </summary>
    public const int GAME_RECOVER_POWER_COST = 30;

    /// <summary>
    /// エンドレスでコンティニュー
    /// </summary>
    public const int GAME_CONTINUE_COST = 30;

    /// <summary>
    /// 神の怒り
    /// </summary>
    public const int GOD_ANGER_COST = 20;

    /// <summary>
    /// 神の吐息
    /// </summary>
    public const int GOD_BREATH_COST = 10;

    /// <summary>
    /// 神の治癒
    /// </summary>
    public const int GOD_HEALING_COST = 5;

    /// <summary>
    /// 神の干渉
    /// </summary>
    public const int GOD_TIME_COST = 90;

    /// <summary>
    /// Fixed English display strings, not MLTexts keys, so they read the same in every language.
    /// </summary>
    public const string Main_Home = "HOME";
    public const string Main_Map = "WORLD MAP";
    public const string Main_Team = "TEAM";
    public const string Main_PowerUp = "LEVEL UP";
    public const string Main_Gacha = "GACHA";
    public const string Main_ShopItem = "SHOP";
    public const string ToExtra = "To Extra";
    public const string ToNormal = "Back";
    public const string BATTLE_START = "BATTLE START";
    public const string CHECK_POWER = "CHECKING POWER...";
    public const string TUTORIAL_END = "Tutorial End";
    /// <summary>
    /// Identifier-style strings, so anything matching by them needs the exact case-sensitive text.
    /// </summary>
    public const string BUTTON_BATTLE_START = "ButtonBattleStart";
    public const string ITEMS_GROUP = "ItemsGroup";

}
