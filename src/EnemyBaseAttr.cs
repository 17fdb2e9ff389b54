/*
 * Serializable enemy base stats: BaseAttr's numbers plus a money reward, which EnemyAttr.GetMoney
 * exposes and ICharacter credits when the enemy enters the Death state.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBaseAttr : BaseAttr
{
    [SerializeField]
    private int m_Money;

    public EnemyBaseAttr(int CharacterID, int MaxHP, int Attack, int Kickback,
        float WalkSpeed, float AttackRange, float AttackDelay, float AttackColdDown,
        int Money)
    {
        this.m_CharacterID = CharacterID;
        this.m_MaxHP = MaxHP;
        this.m_Attack = Attack;
        this.m_Kickback = Kickback;
        this.m_WalkSpeed = WalkSpeed;
        this.m_AttackRange = AttackRange;
        this.m_AttackDelay = AttackDelay;
        this.m_AttackColdDown = AttackColdDown;
        this.m_Money = Money;
    }
    public int GetMoney()
    {
        return m_Money;
    }
}
