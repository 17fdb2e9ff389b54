/*
 * Holds level-keyed game setting records. The base type stores a user level and the experience
 * needed to level up. Each subclass adds its own values: a stamina cap, an enemy money rate,
 * special attack power with extra time, a special range, or a charge total time. All values are
 * serialized fields with read-only getters, so nothing here changes them after Unity loads them.
 */
using UnityEngine;

public class IGameSettingAttr {

    [SerializeField] protected int m_UserLevel;
    [SerializeField] protected int m_LevelUpExp;

    public int GetUserLevel() {
        return m_UserLevel;
    }
    public int GetLevelUpExp() {
        return m_LevelUpExp;
    }

}

[System.Serializable]
public class StaminaMaxAttr : IGameSettingAttr {

    [SerializeField] private int m_StaminaMax;
    public int GetStaminaMax() {
        return m_StaminaMax;
    }

}

[System.Serializable]
public class EnemyMoneyRateAttr : IGameSettingAttr {

    [SerializeField] private float m_MoneyRate;
    public float GetMoneyRate() {
        return m_MoneyRate;
    }

}

[System.Serializable]
public class SpecialAttackAttr : IGameSettingAttr {

    [SerializeField] private int m_Attack;
    [SerializeField] private float m_PlusTime;

    public int GetAttack() {
        return m_Attack;
    }

    public float GetPlusTime() {
        return m_PlusTime;
    }

}

[System.Serializable]
public class SpecialRangeAttr : IGameSettingAttr {

    [SerializeField] private float m_Range;
    public float GetRange() {
        return m_Range;
    }

}
[System.Serializable]
public class SpecialChargeAttr : IGameSettingAttr {

    [SerializeField] private float m_TotalTime;
    public float GetTotalTime() {
        return m_TotalTime;
    }

}
