/*
 * Enemy character: SetEnemyAttr must supply its stats before ICharacter.Initialize, and it relies
 * on GameManager both to find a player within attack range and to apply its hits.
 */
using UnityEngine;
using DG.Tweening;

public class Enemy : ICharacter
{
    public Enemy()
    {
    }

    public void SetEnemyAttr(EnemyAttr enemyAttr, EnemyInfoAttr enemyInfoAttr)
    {
        m_CharacterAttr = enemyAttr;
        m_CharacterInfoAttr = enemyInfoAttr;

        m_CharacterType = CharacterType.Enemy;
    }

    protected override bool CheckAttackRange()
    {
        return GameManager.Instance.CheckPlayerRange(transform.localPosition, m_CharacterAttr.GetAttackRange());
    }

    protected override void Attack()
    {
        m_AttackEffect.SetTrigger("Attack");
        // The effect animation starts first, then GameManager resolves the hit from position,
        // range, attack type and power-scaled attack.
        GameManager.Instance.EnemyAttack(transform.localPosition,
            m_CharacterAttr.GetAttackRange(), m_CharacterInfoAttr.GetAttackType(),
            m_CharacterAttr.GetAttack());
    }
    public override void RemoveCharacter()
    {
        base.RemoveCharacter();
    }
}
