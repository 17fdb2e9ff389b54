/*
 * Holds one character's changing battle state on top of a shared BaseAttr: current HP, four
 * countdown timers, the remaining hit count of an attack, and a list of HP thresholds that trigger
 * kickbacks. ICharacter ticks the timers with Time.deltaTime and resets them as it changes state.
 * Subclasses supply the base through SetBaseAttr and may override MaxHP, Attack and the
 * end-cooldown reset.
 */
using System.Collections.Generic;
using System.Linq;

public abstract class ICharacterAttr
{
    protected BaseAttr m_BaseAttr;
    protected int m_CurrentHP;
    protected float m_CurrentAttackColdDown;
    protected float m_CurrentAttackDelayColdDown;
    protected float m_CurrentAttackEndColdDown;
    protected float m_CurrentAttackDamageColdDown;
    protected float m_CurrentDamageTimes;
    protected List<int> m_KickBackScale;



    protected ICharacterAttr()
    {

    }

    protected void SetBaseAttr(BaseAttr baseAttr)
    {
        m_BaseAttr = baseAttr;
    }

    #region 各種冷卻時間
    /// <summary>
    /// Each timer counts down from its reset value and is ready at or below zero, staying ready
    /// until reset.
    /// </summary>
    public void ColdDownReduce(float value)
    {
        m_CurrentAttackColdDown -= value;
    }
    public void ColdDownReset()
    {
        m_CurrentAttackColdDown = GetAttackColdDown();
    }
    public bool ColdDownCheck()
    {
        return m_CurrentAttackColdDown <= 0f;
    }

    public void ColdDownDelayReduce(float value)
    {
        m_CurrentAttackDelayColdDown -= value;
    }
    public void ColdDownDelayReset()
    {
        m_CurrentAttackDelayColdDown = GetAttackDelay();
    }
    public bool ColdDownDelayCheck()
    {
        return m_CurrentAttackDelayColdDown <= 0f;
    }

    public void ColdDownEndReduce(float value)
    {
        m_CurrentAttackEndColdDown -= value;
    }
    public virtual void ColdDownEndReset()
    {
        m_CurrentAttackEndColdDown = 0;
    }
    public bool ColdDownEndCheck()
    {
        return m_CurrentAttackEndColdDown <= 0f;
    }

    public void ColdDownDamageReduce(float value)
    {
        m_CurrentAttackDamageColdDown -= value;
    }
    public void ColdDownDamageReset()
    {
        m_CurrentAttackDamageColdDown = GetAttackDamageColdDown();
    }
    public bool ColdDownDamageCheck()
    {
        return m_CurrentAttackDamageColdDown <= 0f;
    }

    #endregion

    public void DamageTimesDecrease()
    {
        m_CurrentDamageTimes--;
    }
    public void DamageTimesReset()
    {
        m_CurrentDamageTimes = GetAttackDamageTimes();
    }
    public bool DamageTimesCheck()
    {
        return m_CurrentDamageTimes <= 0f;
    }

    public int GetCurrentHP()
    {
        return m_CurrentHP;
    }
    public virtual int GetMaxHP()
    {
        return m_BaseAttr.GetMaxHP();
    }
    public void FullHP()
    {
        m_CurrentHP = GetMaxHP();
    }

    public int GetCharacterID()
    {
        return m_BaseAttr.GetCharacterID();
    }
    public virtual int GetAttack()
    {
        return m_BaseAttr.GetAttack();
    }

    public int GetKickback()
    {
        return m_BaseAttr.GetKickback();
    }
    public float GetWalkSpeed()
    {
        return m_BaseAttr.GetWalkSpeed();
    }
    public float GetAttackDelay()
    {
        return m_BaseAttr.GetAttackDelay();
    }
    public float GetAttackRange()
    {
        return m_BaseAttr.GetAttackRange();
    }
    public float GetAttackColdDown()
    {
        return m_BaseAttr.GetAttackColdDown();
    }

    public float GetAttackDamageColdDown()
    {
        return m_BaseAttr.GetAttackDamageColdDown();
    }
    public float GetAttackDamageTimes()
    {
        return m_BaseAttr.GetAttackDamageTimes();
    }

    #region for Debug
    public float GetCurrentAttackColdDown()
    {
        return m_CurrentAttackColdDown;
    }
    #endregion
    #region KickBack

    /// <summary>
    /// Called by ICharacter.Initialize; SetBaseAttr must already have run, since both steps read
    /// the base.
    /// </summary>
    public virtual void InitAttr()
    {
        FullHP();
        ResetKickBackScale();
    }


    private void KickBackScaleReset()
    {
        m_KickBackScale = new List<int>();
    }

    private void KickBackScaleAdd(int value)
    {
        m_KickBackScale.Add(value);
    }

    private bool KickBackScaleCheck(int value)
    {
        IEnumerable<int> query = m_KickBackScale.Where(x => (x >= value));
        return query.Any();
    }

    private void KickBackScaleRemove(int value)
    {
        IEnumerable<int> query = m_KickBackScale.Where(x => (x < value));
        // An empty result becomes null rather than an empty list, which GetNextKickBack treats as
        // no thresholds left.
        m_KickBackScale = query.Any() ? query.ToList() : null;
    }

    /// <summary>
    /// Returns the largest remaining threshold, the HP at or below which the next kickback fires,
    /// or 0 when none remain.
    /// </summary>
    public int GetNextKickBack()
    {
        if ((m_KickBackScale == null) || (m_KickBackScale.Count <= 0))
        {
            return 0;
        }
        int value = 0;

        for (int i = 0; i < m_KickBackScale.Count; ++i)
        {
            value = System.Math.Max(value, m_KickBackScale[i]);
        }
        return value;
    }
    public void ResetKickBackScale()
    {
        // Splits MaxHP into Kickback equal integer steps, so MaxHP 100 and Kickback 4 give
        // thresholds 0, 25, 50, 75. Kickback must be non-zero, since the division throws
        // otherwise.
        int offset = GetMaxHP() / GetKickback();

        KickBackScaleReset();

        for (int i = 0; i < GetKickback(); ++i)
        {
            KickBackScaleAdd(offset * i);
        }
    }

    public bool CheckKickBack()
    {
        // Removes every threshold at or above current HP. With 0, 25, 50, 75 and HP 60 it keeps 0,
        // 25, 50 and returns true; HP 55 next returns false.
        if (KickBackScaleCheck(m_CurrentHP))
        {
            KickBackScaleRemove(m_CurrentHP);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool LessHP(int value)
    {
        // There is no lower clamp, so HP can go negative.
        m_CurrentHP -= value;
        return m_CurrentHP <= 0;
    }

    #endregion
}
