/*
 * Keeps the lists of player and enemy characters, drives their per-frame updates, and resolves
 * combat between them along the x axis. Attack calls pick targets from the opposing list by local
 * x distance, apply Damege, and report kills to GameManager. When no unit takes the hit, or on an
 * area hit, the attack goes on to the opposing tower if it is in range. Update runs every
 * character, then removes and destroys those that say they can be deleted, so units found by
 * attacks stay in the lists until that sweep. Game-wide actions such as god skills, pause,
 * continue and game end loop over one or both lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.Assertions;

/// <summary>
/// 敵、味方のクラスを持ち、ゲーム進行に合わせて更新を行うクラス。
/// </summary>
public sealed class CharacterSystem : IGameSystem
{
    List<ICharacter> m_Players = new List<ICharacter>();
    List<ICharacter> m_Enemies = new List<ICharacter>();

    bool m_IsBossShowed = false;

    /// <summary>
    /// AddPlayer and AddEnemy do not check these caps, so callers must ask GetPlayerCountLimit or
    /// GetEnemyCountLimit before adding.
    /// </summary>
    int m_PlayerCountLimit = 40;
    int m_EnemyCountLimit = 40;
    public CharacterSystem(GameManager gameManager) : base(gameManager)
    {
        Initialize();
    }

    /// <summary>
    /// Swaps in empty lists, so calling it again forgets every tracked character without destroying
    /// their game objects.
    /// </summary>
    public override void Initialize()
    {
        m_Players = new List<ICharacter>();
        m_Enemies = new List<ICharacter>();
    }

    public void AddPlayer(ICharacter player)
    {
        m_Players.Add(player);
    }

    public int GetPlayerCount()
    {
        return m_Players.Count;
    }

    /// <summary>
    /// True if any living enemy is on the low-x side within range, because dist is attacker x minus
    /// enemy x and must be positive and at most range. With the attacker at 10 and range 3, an
    /// enemy at 8 counts (dist 2), but one at 12 (dist -2) or at 10 (dist 0) does not.
    /// </summary>
    public bool CheckEnemyRange(Vector3 position, float range)
    {
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            if (m_Enemies[i].GetIsKilled())
            {
                continue;
            }

            float dist = position.x - m_Enemies[i].transform.localPosition.x;
            if (dist <= range && dist > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Units already killed are skipped. With Single, only the nearest unit within range is hit,
    /// and on equal distance the earlier list entry wins. For example, with range 2 and enemies 1.5
    /// and 0.5 away, only the one 0.5 away is hit. With any other type, every unit in range is hit.
    /// </summary>
    public void PlayerAttack(Vector3 position, float range, AttackType attackType, int attack)
    {
        List<ICharacter> attackTargets = new List<ICharacter>();
        // 9999 starts above any in-range distance below it, so the first qualifying unit becomes
        // the Single target.
        float minDist = 9999f;

        bool isTower = true;

        for (int i = 0; i < m_Enemies.Count; i++)
        {
            float dist = Mathf.Abs(m_Enemies[i].transform.localPosition.x - position.x);
            if (dist <= range && !m_Enemies[i].GetIsKilled())
            {
                if (attackType == AttackType.Single)
                {
                    if (dist < minDist)
                    {
                        minDist = dist;
                        // A fresh list holds only the nearest unit so far, so for Single,
                        // attackTargets has at most one entry after the loop.
                        attackTargets = new List<ICharacter>();
                        attackTargets.Add(m_Enemies[i]);
                    }
                }
                else
                {
                    attackTargets.Add(m_Enemies[i]);
                }
            }
        }

        if (attackTargets.Count > 0)
        {
            if (attackType == AttackType.Single)
            {
                // A Single hit lands on the unit only if it lies beyond the enemy tower on the
                // high-x side. Otherwise isTower stays true and the tower takes the blow if it is
                // in range. Example: attacker at 0, range 3, nearest enemy at 2, tower at 2.5.
                // Since 2 is not above 2.5, the enemy is untouched and the tower, 2.5 away, is
                // hit.
                if (attackTargets[0].transform.localPosition.x > m_GameManager.m_EnemyTower.GetPositionX())
                {
                    isTower = false;
                    // Dead units were skipped when targets were chosen, so the kill check below
                    // counts a unit only when this hit leaves it killed.
                    attackTargets[0].Damege(attack);

                    // キルされていたら
                    if (attackTargets[0].GetIsKilled())
                    {
                        // キルカウントを増やす
                        m_GameManager.AddEnemyKilledCount();
                    }
                }
            }
            else
            {
                // Area hits damage every target and leave isTower true, so the tower is also
                // struck below when it is within range.
                for (int i = 0; i < attackTargets.Count; i++)
                {
                    attackTargets[i].Damege(attack);

                    // キルされていたら
                    if (attackTargets[i].GetIsKilled())
                    {
                        // キルカウントを増やす
                        m_GameManager.AddEnemyKilledCount();
                    }
                }
            }
        }

        // Still true when no target was found, when the Single target was not beyond the tower, or
        // after any area hit.
        if (isTower)
        {
            if (Mathf.Abs(m_GameManager.m_EnemyTower.GetPositionX() - position.x) <= range)
            {
                AttackEnemyTower(attack);
            }
        }
    }

    public void SpecialAttack(Vector3 position, float range, int attack)
    {
        float leftX = position.x - range; // 左側のエフェクトの軸足
        // Position 10 and range 4 give leftX 6, so an enemy at 6 is hit and one at 5.9 is not.
        // There is no upper bound, and enemies reporting GetSpecialHitting are skipped until
        // ResetSpecialAttack clears every enemy's flag.
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            float enemyX = m_Enemies[i].transform.localPosition.x;
            if (enemyX >= leftX && !(m_Enemies[i].GetSpecialHitting()))
            {
                m_Enemies[i].Damege(attack, true);
            }
        }
    }

    public void ResetSpecialAttack()
    {
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            m_Enemies[i].ResetSpecialHitting();
        }
    }

    /// <summary>
    /// Moves every enemy to x = xPoint, keeping its local y, calls Reset on each, then refills the
    /// player tower's HP.
    /// </summary>
    public void GameContinue(float xPoint)
    {
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            Vector2 enePos = m_Enemies[i].transform.localPosition;
            enePos.x = xPoint;
            m_Enemies[i].transform.localPosition = enePos;
            m_Enemies[i].Reset();
        }

        m_GameManager.m_PlayerTower.FullHP();
    }

    void AttackEnemyTower(int value)
    {
        m_GameManager.m_EnemyTower.Damage(value); // 敵のHPを減らしてあげる

        // Both the sound and the game-over call are gated on GetIsEnd, so tower damage after the
        // game has ended only lowers HP.
        if (!m_GameManager.GetIsEnd())
        {
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.DamageCastle, m_GameManager.m_GameInfoUI.m_playerCastleAudioSource);
        }

        // Hpが0になっていたら
        if (!m_GameManager.GetIsEnd() && m_GameManager.m_EnemyTower.GetIsKilled())
        {
            m_GameManager.GameOver(true);
        }
    }

    public void AddEnemy(ICharacter enemy)
    {
        m_Enemies.Add(enemy);
    }

    public int GetEnemiesCount()
    {
        return m_Enemies.Count;
    }

    public bool CheckPlayerRange(Vector3 position, float range)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            if (m_Players[i].GetIsKilled())
            {
                continue;
            }

            // Mirror of CheckEnemyRange: dist is player x minus attacker x, so only living players
            // on the high-x side within range count.
            float dist = m_Players[i].transform.localPosition.x - position.x;
            if (dist <= range && dist > 0)
            {
                return true;
            }
        }

        return false;
    }

    public void EnemyAttack(Vector3 position, float range, AttackType attackType, int attack)
    {
        List<ICharacter> attackTargets = new List<ICharacter>();
        float minDist = 9999f;

        bool isTower = true;

        for (int i = 0; i < m_Players.Count; i++)
        {
            float dist = Mathf.Abs(m_Players[i].transform.localPosition.x - position.x);
            if (dist <= range && !m_Players[i].GetIsKilled())
            {
                if (attackType == AttackType.Single)
                {
                    if (dist < minDist)
                    {
                        minDist = dist;
                        attackTargets = new List<ICharacter>();
                        attackTargets.Add(m_Players[i]);
                    }
                }
                else
                {
                    attackTargets.Add(m_Players[i]);
                }
            }
        }

        if (attackTargets.Count > 0)
        {
            if (attackType == AttackType.Single)
            {
                // Mirror of PlayerAttack: a Single hit lands on the player only when it lies below
                // the player tower's x. Otherwise the player tower takes the blow if it is in
                // range.
                if (attackTargets[0].transform.localPosition.x < m_GameManager.m_PlayerTower.GetPositionX())
                {
                    isTower = false;
                    attackTargets[0].Damege(attack);

                    // キルされていたら
                    if (attackTargets[0].GetIsKilled())
                    {
                        // キルカウントを増やす
                        m_GameManager.AddPlayerKilledCount();
                    }
                }
            }
            else
            {
                for (int i = 0; i < attackTargets.Count; i++)
                {
                    attackTargets[i].Damege(attack);

                    // キルされていたら
                    if (attackTargets[i].GetIsKilled())
                    {
                        // キルカウントを増やす
                        m_GameManager.AddPlayerKilledCount();
                    }
                }
            }
        }

        if (isTower)
        {
            if (Mathf.Abs(m_GameManager.m_PlayerTower.GetPositionX() - position.x) <= range)
            {
                AttackPlayerTower(attack);
            }
        }
    }

    /// <summary>
    /// Must be run as a Unity coroutine through StartCoroutine. After delay seconds it notifies the
    /// players in the list at that moment, including any added during the wait.
    /// </summary>
    public IEnumerator WhenBossShow(float delay)
    {
        yield return new WaitForSeconds(delay);
        // ボスが出現したときに味方へ通知する
        for (int i = 0; i < (m_Players.Count); i++)
        {
            m_Players[i].WhenBossShow();
        }
    }

    void AttackPlayerTower(int value)
    {
        m_GameManager.m_PlayerTower.Damage(value);// プレーヤーのHPを減らしてあげる

        if (!m_GameManager.GetIsEnd())
        {
            CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.DamageCastle, m_GameManager.m_GameInfoUI.m_playerCastleAudioSource);
        }

        // As in AttackEnemyTower, GameOver runs only while GetIsEnd is false, here with false once
        // the player tower is killed.
        if (!m_GameManager.GetIsEnd() && m_GameManager.m_PlayerTower.GetIsKilled())
        {
            m_GameManager.GameOver(false);
        }
    }

    /// <summary>
    /// With isWin every enemy is killed, otherwise every player; the other list is left untouched.
    /// </summary>
    public void KillerCharacterAll(bool isWin)
    {
        if (isWin)
        {
            for (int i = 0; i < m_Enemies.Count; i++)
            {
                m_Enemies[i].KillCharacter();
            }
        }
        else
        {
            for (int i = 0; i < m_Players.Count; i++)
            {
                m_Players[i].KillCharacter();
            }
        }
    }

    /// <summary>
    /// True once the list reaches the cap of 40: 39 players gives false, 40 gives true.
    /// </summary>
    public bool GetPlayerCountLimit()
    {
        return m_Players.Count >= m_PlayerCountLimit;
    }

    public bool GetEnemyCountLimit()
    {
        return m_Enemies.Count >= m_EnemyCountLimit;
    }

    public override void Update()
    {
        // Deletable characters are collected first and removed after both loops, because removing
        // from a list while indexing forward would skip the next entry.
        List<ICharacter> removeCharacter = new List<ICharacter>();
        List<ICharacter> removeEnemy = new List<ICharacter>();

        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].CharacterUpdate();

            if (m_Players[i].GetCanBeDelete())
            {
                removeCharacter.Add(m_Players[i]);
            }
        }

        for (int i = 0; i < m_Enemies.Count; i++)
        {
            m_Enemies[i].CharacterUpdate();

            if (m_Enemies[i].GetCanBeDelete())
            {
                removeEnemy.Add(m_Enemies[i]);
            }
        }

		// 削除
        for (int i = 0; i < removeCharacter.Count; i++)
        {
            m_Players.Remove(removeCharacter[i]);
            // The character has already left the list, so no later loop this frame touches it; its
            // shadow goes before its game object.
            removeCharacter[i].RemoveShadow();

            UnityEngine.Object.Destroy(removeCharacter[i].gameObject);
        }

        for (int i = 0; i < removeEnemy.Count; i++)
        {
            m_Enemies.Remove(removeEnemy[i]);
            removeEnemy[i].RemoveShadow();

            UnityEngine.Object.Destroy(removeEnemy[i].gameObject);
        }
    }

    public void UpdateShadowPos()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].SetShadowPos();
        }

        for (int i = 0; i < m_Enemies.Count; i++)
        {
            m_Enemies[i].SetShadowPos();
        }
    }

    /// <summary>
    /// Hits every enemy regardless of distance or killed state and passes isForceKB as Damege's
    /// second argument. Unlike PlayerAttack, it reports no kill count.
    /// </summary>
    public void AttackAllEnemy(int attack, bool isForceKB = false)
    {
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            m_Enemies[i].Damege(attack, isForceKB);
        }
    }

    public void AttackAllPalyer(int attack)
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].Damege(attack);
        }
    }

    public void SneezeAllEnemy(float targetX)
    {
        for (int i = 0; i < m_Enemies.Count; i++)
        {
            // The second argument cycles 0, 1, 2 by list index, so enemies 0 to 4 get 0, 1, 2, 0,
            // 1.
            m_Enemies[i].SneezeEffect(targetX, ((float)(i % 3) * 1.0f));
        }
    }

    public void CureAllPlayerHP()
    {
        for (int i = 0; i < m_Players.Count; i++)
        {
            m_Players[i].FullHP();
        }
    }

    /// <summary>
    /// Uses foreach, so neither list may change while these calls run, or enumeration throws
    /// InvalidOperationException.
    /// </summary>
    public void Pause()
    {
        foreach (var player in m_Players)
        {
            player.Pause();
        }

        foreach (var enemy in m_Enemies)
        {
            enemy.Pause();
        }
    }

    public void Resume()
    {
        foreach (var player in m_Players)
        {
            player.Resume();
        }

        foreach (var enemy in m_Enemies)
        {
            enemy.Resume();
        }
    }
}
