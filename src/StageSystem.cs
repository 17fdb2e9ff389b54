/*
 * Loads the current stage's data and runs two separate chains of stage handlers, one for normal
 * waves and one flagged as boss, advancing both on every Update. Each handler is built from a
 * StageData entry, with its conditions and a random or sequential enemy source, and is linked to
 * the next entry in list order. The system also counts kills and forwards time and tower HP from
 * GameManager, which gives the conditions, built with this instance, the values they test.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.Assertions;

/// <summary>
/// ゲームのステージを担当するクラス。
/// </summary>
public class StageSystem : IGameSystem
{
    int m_PlayerKilledCount;
    int m_EnemyKilledCount;

    // ステージハンドラー
    IStageHandler m_StageHandlerNormalCurrent;
    IStageHandler m_StageHandlerNormalRoot;

    IStageHandler m_StageHandlerBossCurrent;
    IStageHandler m_StageHandlerBossRoot;

    int m_EnemyTowerMaxHP;

    float m_TowerDistance;

    public StageSystem(GameManager gameManager) : base(gameManager)
    {
        Initianlize();
    }

    void Initianlize()
    {
        InitianlizeStageData();

        // Both chains start at their first handler, so InitianlizeStageData must have run before
        // this.
        m_StageHandlerNormalCurrent = m_StageHandlerNormalRoot;
        m_StageHandlerBossCurrent = m_StageHandlerBossRoot;
    }

    public override void Update()
    {
        StageNormalUpdate();
        StageBossUpdate();
    }

    /// <summary>
    /// Each frame the current handler updates. Once it reports finished, CheckStage picks what
    /// follows: if it returns the same handler, that handler is reset to run again, and any other
    /// handler takes its place. A null result leaves the chain idle, because the null check returns
    /// early from then on.
    /// </summary>
    void StageNormalUpdate()
    {
        if (m_StageHandlerNormalCurrent == null)
            return;

        m_StageHandlerNormalCurrent.StageHanleUpdate();
        if (!m_StageHandlerNormalCurrent.IsFinished())
            return;

        IStageHandler stageHandlerNext = m_StageHandlerNormalCurrent.CheckStage();
        if (stageHandlerNext == m_StageHandlerNormalCurrent)
        {
            m_StageHandlerNormalCurrent.Reset();
            return;
        }

        m_StageHandlerNormalCurrent = stageHandlerNext;
    }

    /// <summary>
    /// Same steps as StageNormalUpdate, applied to the boss chain, which advances on its own.
    /// </summary>
    void StageBossUpdate()
    {
        if (m_StageHandlerBossCurrent == null)
            return;

        m_StageHandlerBossCurrent.StageHanleUpdate();
        if (!m_StageHandlerBossCurrent.IsFinished())
            return;

        IStageHandler stageHandlerNext = m_StageHandlerBossCurrent.CheckStage();
        if (stageHandlerNext == m_StageHandlerBossCurrent)
        {
            m_StageHandlerBossCurrent.Reset();
            return;
        }

        m_StageHandlerBossCurrent = stageHandlerNext;
    }

    void InitianlizeStageData()
    {
        string storyName = SaveManager.GetCurrentStoryName();
        string chapterName = SaveManager.GetCurrentChapter().ToString();
        // The stage index is zero-based and padded to three digits, so index 0 loads Stage_001 and
        // index 11 loads Stage_012.
        string stageName = "Stage_" + (m_GameManager.GetStageIndex() + 1).ToString("000");

        // ステージ読み込み
        var stagedata = FactoryManager.GetAssetFactory().LoadStageData(storyName, chapterName, stageName);

        m_EnemyTowerMaxHP = stagedata.EnemyTowerMaxHP;
        m_TowerDistance = stagedata.TowerDistance;

        m_StageHandlerNormalRoot = SetStageHandler(stagedata.NormalStageDatas);
        m_StageHandlerBossRoot = SetStageHandler(stagedata.BossStageDatas, true);
    }

    IStageHandler SetStageHandler(List<StageData> stageData, bool isBossStage = false)
    {
        // An empty stageData list leaves this empty, and indexing [0] at the end then throws
        // ArgumentOutOfRangeException.
        List<IStageHandler> stageHandler = new List<IStageHandler>();
        for (int i = 0; i < stageData.Count; i++)
        {
            // 条件を取得
            List<IStageCondition> conditions = GetStageConditions(stageData[i]);

            // データタイプを取得
            IStageData data = new StageDataRandom(0, new List<StageEnemyData>(), 1);

            if (stageData[i].StageDataType == StageDataType.Random)
            {
                data = new StageDataRandom(stageData[i].ColdDownMax, stageData[i].StageEnemyDatas, stageData[i].LoopingTimes);
            }
            else if (stageData[i].StageDataType == StageDataType.Sequntial)
            {
                data = new StageDataSequntial(stageData[i].ColdDownMax, stageData[i].StageEnemyDatas, stageData[i].LoopingTimes);
            }

            if (isBossStage)
            {
                // The boss flag on the enemy source is the only difference between the two chains
                // built by this method.
                data.SetBossStage();
            }

            // ハンドラーを作成
            IStageHandler handler = new StageHandlerNormal(conditions, data, stageData[i].StageConditionCheck, stageData[i].NextStageDelay);

            // ハンドラーリストに追加
            stageHandler.Add(handler);
        }

        // 次のハンドラーをつなぐ
        for (int i = 0; i < stageHandler.Count - 1; i++)
        {
            // Each handler points to the next one in list order; this loop gives the last one no
            // next handler.
            stageHandler[i].SetNextStageHandler(stageHandler[i + 1]);
        }

        // 最初のハンドラー
        return stageHandler[0];
    }

    List<IStageCondition> GetStageConditions(StageData stageData)
    {
        List<IStageCondition> stageConditions = new List<IStageCondition>();
        for (int i = 0; i < stageData.StageConditions.Count; i++)
        {
            // Placeholder that each matched case overwrites; an unknown type hits continue and is
            // left out of the list.
            IStageCondition condition = new StageConditionTime(this, 0);
            StageConditionData condData = stageData.StageConditions[i];

            switch (condData.StageConditionType)
            {
                // HP and HP-rate types use the same class with the int or the float overload, so
                // rate conditions read StageConditionFloat.
                case StageConditionType.EnemyTowerHP: { condition = new StageConditionEnemyTower(this, condData.StageConditionInt); break; }
                case StageConditionType.EnemyTowerHPRate: { condition = new StageConditionEnemyTower(this, condData.StageConditionFloat); break; }
                case StageConditionType.PlayerTowerHP: { condition = new StageConditionPlayerTower(this, condData.StageConditionInt); break; }
                case StageConditionType.PlayerTowerHPRate: { condition = new StageConditionPlayerTower(this, condData.StageConditionFloat); break; }
                case StageConditionType.Score: { condition = new StageConditionScore(this, condData.StageConditionInt); break; }
                case StageConditionType.Time: { condition = new StageConditionTime(this, condData.StageConditionFloat); break; }

                default: continue;
            }
            stageConditions.Add(condition);
        }

        return stageConditions;
    }

    // -------------------------------------------------------------------------

    /// <summary>
    /// 味方のキルカウントを増やす
    /// </summary>
    public void AddPlayerKilledCount()
    {
        m_PlayerKilledCount += 1;
    }

    /// <summary>
    /// 敵のキルカウントを増やす
    /// </summary>
    public void AddEnemyKilledCount()
    {
        m_EnemyKilledCount += 1;
    }

    /// <summary>
    /// 味方のキルカウントを取得
    /// </summary>
    /// <returns></returns>
    public int GetPlayerKilledCount()
    {
        return m_PlayerKilledCount;
    }

    /// <summary>
    /// 敵のキルカウントを取得
    /// </summary>
    public int GetEnemyKilledCount()
    {
        return m_EnemyKilledCount;
    }

    public float GetPlayingTime()
    {
        return m_GameManager.GetPlayingTime();
    }

    public int GetPlayerTowerHP()
    {
        return m_GameManager.GetPlayerTowerHP();
    }

    public int GetPlayerTowerMaxHP()
    {
        return m_GameManager.GetPlayerTowerMaxHP();
    }

    public int GetEnemyTowerHP()
    {
        return m_GameManager.GetEnemyTowerHP();
    }

    public int GetEnemyTowerMaxHP()
    {
        // Taken from the loaded stage data, whereas the other HP getters ask GameManager.
        return m_EnemyTowerMaxHP;
    }

    public float GetTowerDistance()
    {
        return m_TowerDistance;
    }
}
