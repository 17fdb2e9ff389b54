/*
 * Player-side character: PlayerBuilder assigns its attributes with SetPlayerAttr before
 * Initialize, and it checks for enemies in range and reports its hits through GameManager.
 */
using UnityEngine;

public class Player : ICharacter
{
    /// <summary>
    /// Stays -1 here; nothing sets it.
    /// </summary>
    private int m_Level = -1;

    public Player()
    {
    }

    public int GetLevel()
    {
        return m_Level;
    }

    public void SetPlayerAttr(PlayerAttr playerAttr, PlayerInfoAttr playerInfoAttr)
    {
        m_CharacterAttr = playerAttr;
        m_CharacterInfoAttr = playerInfoAttr;

        m_CharacterType = CharacterType.Player;
    }
    protected override bool CheckAttackRange()
    {
        return GameManager.Instance.CheckEnemyRange(transform.localPosition,
            m_CharacterAttr.GetAttackRange());
    }

    public override void WhenBossShow()
    {
        base.WhenBossShow();
        // A boss appearing forces a kickback hop even without damage.
        ChangeState(CharacterState.KickBack);
    }
    protected override void Attack()
    {
        // The effect animation is triggered before GameManager resolves the hit.
        m_AttackEffect.SetTrigger("Attack");
        GameManager.Instance.PlayerAttack(transform.localPosition,
            m_CharacterAttr.GetAttackRange(), m_CharacterInfoAttr.GetAttackType(),
            m_CharacterAttr.GetAttack());
    }


}
