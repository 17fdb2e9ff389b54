/*
 * Base for chained stage handlers. Each holds its wave data, its end conditions and a link to the
 * next handler, which CheckStage follows once the stage ends and its delay passes.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class IStageHandler
{
	protected StageConditionCheck m_StageConditionCheck;
	protected IStageData m_StageData;
	protected List<IStageCondition> m_StageConditions;
	protected IStageHandler m_NextStageHandler;
	protected bool m_IsFinished = false;
	protected float m_NextDelay;
	protected float m_NextDelayCurrent = 0;

	public void SetNextStageHandler(IStageHandler stageHandler)
	{
		m_NextStageHandler = stageHandler;
	}

	public abstract IStageHandler CheckStage();

	public abstract void StageHanleUpdate();

	public abstract void Reset();

	public abstract bool IsFinished();
}
