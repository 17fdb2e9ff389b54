/*
 * Runs one stage's wave data and decides when to move on. IsFinished checks the conditions with
 * Any or All and combines the result with the data's finish and loop flags. CheckStage moves to
 * the next handler once the stage is finished and the delay has passed. A looping stage stays
 * current instead, and Reset restarts it after the delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageHandlerNormal : IStageHandler
{
	public StageHandlerNormal(List<IStageCondition> stageConditions, IStageData stageData, StageConditionCheck stageConditionCheck, float NextStageDelay)
	{
		m_StageConditions = stageConditions;
		m_StageData = stageData;
		m_StageConditionCheck = stageConditionCheck;
		m_NextDelay = NextStageDelay;
	}

	public override IStageHandler CheckStage()
	{
		// The delay timer counts on every call, even before the stage ends.
		m_NextDelayCurrent += Time.deltaTime;

		// m_IsFinished is refreshed only by IsFinished, so this reads its last result. A handler
		// with no successor never hands over.
		if ((!m_IsFinished && !m_StageData.CheckLooping()) || m_NextStageHandler == null)
			return this;


			if (m_NextDelayCurrent < m_NextDelay)
			return this;

			if (m_StageData.CheckLooping())
			return this;

		// Recursing lets an already finished next handler pass straight on in the same call.
		return m_NextStageHandler.CheckStage();
	}

	private void CheckFinish()
	{
		switch (m_StageConditionCheck)
		{
			case StageConditionCheck.Any:
				m_IsFinished = m_StageConditions.Where(x => x.CheckCondition()).Any();
				break;
			case StageConditionCheck.All:
				var meetConditions = m_StageConditions.Where(x => x.CheckCondition());
				// All needs every condition met. An empty list never finishes under either mode,
				// because Any is false.
				m_IsFinished = meetConditions.Any() && meetConditions.Count() == m_StageConditions.Count;
				break;
		}

		// A final random-data stage is never finished by its conditions.
		if (m_NextStageHandler == null && m_StageData is StageDataRandom)
			m_IsFinished = false;
	}

	public override bool IsFinished()
	{
		CheckFinish();

		// && binds tighter than ||, so looping alone counts as finished. Met conditions still wait
		// on sequential data until all enemies are born.
		return m_IsFinished && m_StageData.IsFinished() || m_StageData.CheckLooping();
	}

	public override void StageHanleUpdate()
	{
		m_StageData.StageUpdate();
	}

	public override void Reset()
	{
		// Reset waits for the delay, then restarts the data and the timer only if the data is
		// looping.
		if (m_NextDelayCurrent < m_NextDelay)
			return;

		if(m_StageData.CheckLooping())
		{
			m_StageData.Reset();
			m_NextDelayCurrent = 0;
		}
	}
}
