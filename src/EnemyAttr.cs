/*
 * Enemy combat stats: the base numbers scaled by a power factor, plus the money reward.
 */
using UnityEngine;

public class EnemyAttr : ICharacterAttr
{
    protected float m_EnemyPower;

    public EnemyAttr()
    {

    }

    public void SetEnemyAttr(EnemyBaseAttr enemyBaseAttr)
    {
        SetBaseAttr(enemyBaseAttr);
    }

    public void SetEnemyPower(float enemyPower)
    {
        m_EnemyPower = enemyPower;
    }

    /// <summary>
    /// Truncated, so base 7 at power 1.5 gives 10. Before SetEnemyPower the power is 0, so this
    /// reads 0.
    /// </summary>
    public override int GetMaxHP()
    {
        return (int)(m_BaseAttr.GetMaxHP() * m_EnemyPower);
    }
    public override int GetAttack()
    {
        return (int)(m_BaseAttr.GetAttack() * m_EnemyPower);
    }

    public int GetMoney()
    {
        return ((EnemyBaseAttr)m_BaseAttr).GetMoney();
    }
}
