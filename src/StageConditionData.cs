using System;

/// <summary>
/// The Int field feeds the absolute conditions (score, tower HP), the Float field the rate and time
/// ones.
/// </summary>
[Serializable]
public class StageConditionData
{
    public StageConditionType StageConditionType;
    public int StageConditionInt;
    public float StageConditionFloat;
}
