using System;
using System.Collections.Generic;

/// <summary>
/// One wave step of a chain; its conditions decide when the next step takes over.
/// </summary>
[Serializable]
public class StageData
{
    public StageDataType StageDataType;
    public float ColdDownMax;
    public List<StageEnemyData> StageEnemyDatas;
    /// <summary>
    /// Sequntial: 0 loops forever.
    /// </summary>
    public int LoopingTimes;
    public StageConditionCheck StageConditionCheck;
    public float NextStageDelay;
    public List<StageConditionData> StageConditions;
}
