/*
 * Holds one character's combat numbers in serialized fields and returns them through getters.
 * Subclasses fill the protected fields, and ICharacterAttr reads them through its base reference.
 * Values come back unchanged, except the three timing values, which are scaled when read.
 */
using UnityEngine;

public class BaseAttr
{
    [SerializeField]
    protected int m_CharacterID;
    [SerializeField]
    protected int m_MaxHP;
    [SerializeField]
    protected int m_Attack;
    [SerializeField]
    protected int m_Kickback;
    [SerializeField]
    protected float m_WalkSpeed;
    [SerializeField]
    protected float m_AttackRange;
    [SerializeField]
    protected float m_AttackDelay;
    [SerializeField]
    protected float m_AttackColdDown;
    [SerializeField]
    protected float m_AttackDamageColdDown;
    [SerializeField]
    protected int m_AttackDamageTimes;

    public BaseAttr()
    {

    }

    public int GetCharacterID()
    {
        return m_CharacterID;
    }
    public int GetMaxHP()
    {
        return m_MaxHP;
    }
    public int GetAttack()
    {
        return m_Attack;
    }
    public int GetKickback()
    {
        return m_Kickback;
    }
    public float GetWalkSpeed()
    {
        return m_WalkSpeed;
    }
    public float GetAttackDelay()
    {
        // Divided by DefineGame.FRAME on every read, as are the two cooldown getters below.
        // ICharacterAttr counts the result down by Time.deltaTime each frame.
        return m_AttackDelay / DefineGame.FRAME;
    }
    public float GetAttackRange()
    {
        return m_AttackRange;
    }
    public float GetAttackColdDown()
    {
        return m_AttackColdDown / DefineGame.FRAME;
    }

    public float GetAttackDamageColdDown()
    {
        return m_AttackDamageColdDown / DefineGame.FRAME;
    }
    public int GetAttackDamageTimes()
    {
        return m_AttackDamageTimes;
    }

}
