/*
 * Serializable base stats of a player character, with the constructor copying every argument into
 * this class's fields and the inherited BaseAttr ones. Attack frequency and production cooldown
 * arrive as ints and are divided by DefineGame.FRAME on every read, so with FRAME 30 an
 * AttackFrequency of 45 reads as 1.5.
 */
using UnityEngine;

[System.Serializable]
public class PlayerBaseAttr : BaseAttr
{
    [SerializeField]
    private int m_CharcterLevel;

    [SerializeField]
    private int m_LevelUpExp;

    [SerializeField]
    private float m_AttackFrequency;

    [SerializeField]
    private float m_ProductColdDown;

    public PlayerBaseAttr(
        int CharacterID,
        int CharcterLevel,
        int LevelUpExp,
        int MaxHP,
        int Attack,
        int Kickback,
        float WalkSpeed,
        int AttackFrequency,
        float AttackRange,
        float AttackDelay,
        float AttackColdDown,
        int ProductColdDown
        )
    {
        m_CharacterID = CharacterID;
        m_CharcterLevel = CharcterLevel;
        m_LevelUpExp = LevelUpExp;
        m_MaxHP = MaxHP;
        m_Attack = Attack;
        m_Kickback = Kickback;
        m_WalkSpeed = WalkSpeed;
        m_AttackFrequency = AttackFrequency;
        m_AttackRange = AttackRange;
        m_AttackDelay = AttackDelay;
        m_AttackColdDown = AttackColdDown;
        m_ProductColdDown = ProductColdDown;
    }

    public int GetChararcterLevel()
    {
        return m_CharcterLevel;
    }

    public int GetLevelUpExp()
    {
        return m_LevelUpExp;
    }

    public float GetDPS()
    {
        // This is float division, so attack 30 over a frequency of 1.5 gives 20, and a zero
        // frequency yields infinity or NaN rather than an exception.
        return m_Attack / GetAttackFrequency();
    }

    public float GetAttackFrequency()
    {
        return m_AttackFrequency / DefineGame.FRAME;
    }

    public float GetProductColdDown()
    {
        return m_ProductColdDown / DefineGame.FRAME;
    }
}
