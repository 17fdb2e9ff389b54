using System;
using System.Collections.Generic;

/// <summary>
/// One stage file (Stages{chapter}/Stage_NNN). Both wave chains need at least one entry.
/// </summary>
[Serializable]
public class StageDatas
{
    public int EnemyTowerMaxHP;
    /// <summary>
    /// Towers stand at plus and minus this distance.
    /// </summary>
    public float TowerDistance;
    public List<StageData> NormalStageDatas;
    public List<StageData> BossStageDatas;
}
