/// <summary>
/// Battle skills by their SaveManager skill key; each value equals GameDefinition.SkillLevelKey.
/// </summary>
public enum BUILDING_TYPE
{
    HOWITZER_IMPROVE_1 = 0,     // SPECIAL_ATTACK_POWER
    HOWITZER_IMPROVE_2 = 1,     // SPECIAL_ATTACK_RANGE
    HOWITZER = 2,               // SPECIAL_ATTACK_CHARGE
    DIYPLOMAT_IMPROVE_1 = 3,    // MONEY_CHARGE_SPEED
    POLICE = 4,                 // MONEY_MAX_SIZE
    CASTLE = 5,                 // PLAYER_CASTLE_HP
    ACADEMY = 6,                // CHARACTER_CD_REDUCE
    DIYPLOMAT_IMPROVE_2 = 7,    // DEFEAT_ENEMY_MONEY_RATE
    HOSPITAL = 8,               // BATTLE_EXP_RATE
}
