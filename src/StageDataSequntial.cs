/*
 * Spawns the enemy list in order, one enemy per cooldown, and marks the wave all born after the
 * last one. A null or empty list counts as finished at once. While all are born, every update
 * raises the loop counter and sets m_IsLooping if loops remain, and LoopingTimes 0 means endless.
 * Reset starts the list over.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageDataSequntial : IStageData
{
	int m_CreateIndex;

	public StageDataSequntial(float ColdDownMax, List<StageEnemyData> StageEnemyDatas, int LoopingTimes = 1)
		: base(ColdDownMax, StageEnemyDatas, LoopingTimes)
	{

	}

	public override bool IsFinished()
	{
		return m_IsAllBorn;
	}

	public override void Reset()
	{
		m_CreateIndex = 0;
		m_IsAllBorn = false;
		m_IsLooping = false;
	}

	public override void StageUpdate()
	{
		if(m_StageEnemyDatas == null || m_StageEnemyDatas.Count == 0)
		{
			m_IsAllBorn = true;
			return;
		}

		if(m_IsAllBorn)
		{
			// For example, with LoopingTimes 2, the first update after the last spawn moves the
			// counter from 0 to 1 and sets looping.
			if(m_LoopingTimes == 0 || m_LoopingTimesCurrent < m_LoopingTimes)
			{
				m_LoopingTimesCurrent++;

				if (m_LoopingTimes == 0 || m_LoopingTimesCurrent < m_LoopingTimes)
					m_IsLooping = true;
			}
		}

		if (IsFinished())
			return;

		m_ColdDown += Time.deltaTime;

		if (m_ColdDown < m_ColdDownMax)
			return;

		if (GameManager.Instance.GetEnemyCountLimit())
			return;

		// m_CreateIndex stays in range because all-born is set once it reaches Count, and then
		// this line is not reached until Reset.
		var enemy = m_StageEnemyDatas[m_CreateIndex];

		m_CreateIndex++;

		if (m_CreateIndex >= m_StageEnemyDatas.Count)
			m_IsAllBorn = true;

		CreateEnemy(enemy);
	}
}
