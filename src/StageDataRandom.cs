/*
 * Picks each spawn with probability proportional to its Rate, using a list of running rate totals
 * built from the enemy data. Each spawn waits for the cooldown and for room under the enemy count
 * limit. Reset does nothing.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Random wave: picks enemies by weight and always reports itself finished, so its handler's
/// conditions end it.
/// </summary>
public class StageDataRandom : IStageData
{
	protected List<StageEnemyData> m_StageEnemyDataRates= new List<StageEnemyData>();

	public StageDataRandom(float ColdDownMax, List<StageEnemyData> StageEnemyDatas, int LoopingTimes = 1)
		: base(ColdDownMax, StageEnemyDatas, LoopingTimes)
	{
		SetRateLifesCal();
	}

	void SetRateLifesCal()
	{
		m_StageEnemyDataRates = new List<StageEnemyData>();

		float rate = 0;
		if (m_StageEnemyDatas == null)
			return;

		for (int i = 0; i < m_StageEnemyDatas.Count; i++)
		{
			// Running totals: rates 1 and 3 become 1 and 4.
			rate += m_StageEnemyDatas[i].Rate;
			m_StageEnemyDataRates.Add(new StageEnemyData(m_StageEnemyDatas[i].EnemyCharacterID, m_StageEnemyDatas[i].EnemyPower, rate));
		}
	}

	public override bool IsFinished()
	{
		return true;
	}

	public override void StageUpdate()
	{
		if (m_StageEnemyDatas == null || m_StageEnemyDatas.Count == 0)
			return;

		m_ColdDown += Time.deltaTime;

		if (m_ColdDown < m_ColdDownMax)
			return;

		if (GameManager.Instance.GetEnemyCountLimit())
			return;

		// Rebuilds the totals if the enemy list's size changed since they were built.
		if (m_StageEnemyDataRates.Count != m_StageEnemyDatas.Count)
			SetRateLifesCal();

		// Seeding from a new Guid's hash gives every spawn a fresh generator.
		var random = new System.Random(Guid.NewGuid().GetHashCode());
		var randomRate = (float)random.NextDouble() * m_StageEnemyDataRates[m_StageEnemyDataRates.Count - 1].Rate;

		// Takes the smallest total at or above the roll. With totals 1 and 4, a roll of 2.5 picks
		// the second entry.
		var enemy = m_StageEnemyDataRates.Where(x => randomRate <= x.Rate).OrderBy(x => x.Rate).FirstOrDefault();

		CreateEnemy(enemy);
	}

	public override void Reset()
	{
		
	}
}
