using UnityEngine;

/// <summary>
/// クリア条件を達成するか、しないかを決める
/// </summary>
public enum StageConditionCheck
{
    Any,//何でもいい、指定したコンディションの内、一つが達成すればいい
    /// <summary>
    /// All is 1 and Any is 0, so an unset field means Any.
    /// </summary>
    All//指定したの条件達成
}
