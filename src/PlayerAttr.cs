/// <summary>
/// Player-side character attributes: the getters cast the inherited m_BaseAttr to PlayerBaseAttr,
/// so SetPlayerAttr must have supplied one or the calls fail. ColdDownEndReset sets the remaining
/// end cooldown to attack frequency minus attack cooldown minus attack delay, e.g. 2.0 − 0.5 − 0.3
/// = 1.2.
/// </summary>
public class PlayerAttr : ICharacterAttr
{
    protected int m_PlayerLevel;

    public PlayerAttr()
    {

    }

    public void SetPlayerAttr(PlayerBaseAttr playerBaseAttr)
    {
        SetBaseAttr(playerBaseAttr);
    }

    public float GetDPS()
    {
        return ((PlayerBaseAttr)m_BaseAttr).GetDPS();
    }

    public float GetAttackFrequency ()
    {
        return ((PlayerBaseAttr)m_BaseAttr).GetAttackFrequency();
    }

    public float GetProductColdDown()
    {
        return ((PlayerBaseAttr)m_BaseAttr).GetProductColdDown();
    }

    public int GetLevelUpExp()
    {
        return ((PlayerBaseAttr)m_BaseAttr).GetLevelUpExp();
    }

    public override void ColdDownEndReset()
    {
        m_CurrentAttackEndColdDown = GetAttackFrequency() - GetAttackColdDown() - GetAttackDelay();
    }
}
