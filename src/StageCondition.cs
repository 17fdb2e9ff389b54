/*
 * Four end tests that a stage handler polls. They check enemy tower HP at or below a threshold,
 * player tower HP at or below a threshold, kill count reaching a target, and playing time reaching
 * a limit. Each tower test takes either a fixed HP or a rate that is turned into HP once, at
 * construction.
 */
using UnityEngine;

public class StageConditionEnemyTower : IStageCondition
{
	int m_EnemyTowerHP;
	float m_EnemyTowerHPRate;

	public StageConditionEnemyTower(StageSystem stageSystem, int enemyTowerHP)
	{
		m_StageSystem = stageSystem;
		m_EnemyTowerHP = enemyTowerHP;
	}

	public StageConditionEnemyTower(StageSystem stageSystem, float enemyTowerHPRate)
	{
		m_StageSystem = stageSystem;
		m_EnemyTowerHPRate = enemyTowerHPRate;
		// For example, a max HP of 1000 and a rate of 0.3 give 300. The cast truncates any
		// fraction.
		m_EnemyTowerHP = (int)(m_StageSystem.GetEnemyTowerMaxHP() * m_EnemyTowerHPRate);
	}

	public override bool CheckCondition()
	{
		// The test is inclusive: HP exactly at the threshold counts as met.
		return m_StageSystem.GetEnemyTowerHP() <= m_EnemyTowerHP;
	}
}

public class StageConditionPlayerTower : IStageCondition
{
	int m_PlayerTowerHP;
	float m_PlayerTowerHPRate;

	public StageConditionPlayerTower(StageSystem stageSystem, int playerTowerHP)
	{
		m_StageSystem = stageSystem;
		m_PlayerTowerHP = playerTowerHP;
	}

	public StageConditionPlayerTower(StageSystem stageSystem, float playerTowerHPRate)
	{
		m_StageSystem = stageSystem;
		m_PlayerTowerHPRate = playerTowerHPRate;
		// This uses the player tower's HP at construction, not a maximum. For example, 800 HP at a
		// rate of 0.5 gives 400.
		m_PlayerTowerHP = (int)(m_StageSystem.GetPlayerTowerHP() * m_PlayerTowerHPRate);
	}

	public override bool CheckCondition()
	{
		return m_StageSystem.GetPlayerTowerHP() <= m_PlayerTowerHP;
	}
}

public class StageConditionScore : IStageCondition
{
	int m_EnemyKilledCount;

	public StageConditionScore(StageSystem stageSystem, int enemyKilledCount)
	{
		m_StageSystem = stageSystem;
		m_EnemyKilledCount = enemyKilledCount;
	}

	public override bool CheckCondition()
	{
		// The target is inclusive, and a target of 0 is met at once.
		return m_StageSystem.GetEnemyKilledCount() >= m_EnemyKilledCount;
	}
}

public class StageConditionTime : IStageCondition
{
	float m_PlayingTime;

	public StageConditionTime(StageSystem stageSystem, float playingTime)
	{
		m_StageSystem = stageSystem;
		m_PlayingTime = playingTime;
	}

	public override bool CheckCondition()
	{
		return m_StageSystem.GetPlayingTime() >= m_PlayingTime;
	}
}
