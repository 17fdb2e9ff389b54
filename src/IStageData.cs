/*
 * Base wave data holding a spawn cooldown, an enemy list and loop counters, which subclasses
 * advance each frame. CreateEnemy spawns through the GameManager singleton, resets the cooldown
 * and, on boss stages, announces the boss.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class IStageData
{
	protected float m_ColdDown;
	protected float m_ColdDownMax;
	protected List<StageEnemyData> m_StageEnemyDatas = new List<StageEnemyData>();
	protected bool m_IsAllBorn;
	protected bool m_IsLooping;
	protected bool m_IsBossStage;
	protected int m_LoopingTimes;
	protected int m_LoopingTimesCurrent;

	public IStageData(float ColdDownMax, List<StageEnemyData> StageEnemyDatas, int LoopingTimes = 1)
	{
		// The cooldown starts full, so the first enemy can spawn on the first eligible update.
		this.m_ColdDown = this.m_ColdDownMax = ColdDownMax;
		this.m_StageEnemyDatas = StageEnemyDatas;
		this.m_LoopingTimes = LoopingTimes;
	}

	public bool CheckLooping()
	{
		return m_IsLooping;
	}

	public void SetBossStage()
	{
		m_IsBossStage = true;
	}

	public abstract void StageUpdate();

	public abstract void Reset();

	public abstract bool IsFinished();

	public virtual void CreateEnemy(StageEnemyData enemy)
	{
		// Zeroing the cooldown here sets the gap that subclasses wait before the next spawn.
		m_ColdDown = 0;
		GameManager.Instance.CreateEnemy(enemy.EnemyCharacterID, enemy.EnemyPower);

		if(m_IsBossStage)
		{
			GameManager.Instance.WhenBossShow();
			CommonManager.m_AmbientSE.PlaySEAudio(AmbientSE.SE_AudioClip.BossArrival);
		}
	}
}
