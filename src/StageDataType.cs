using UnityEngine;

/// <summary>
/// Random is 0, so an unset StageDataType means unordered placement.
/// </summary>
public enum StageDataType
{
    /// <summary>
    /// エネミー、ボスを順番不特定な状況で配置したい時に使用する
    /// 例：デフォルト的の配置、ボス戦
    /// </summary>
    Random,

    /// <summary>
    /// エネミー、ボスを順番に沿って配置したい時に使用する
    /// 例：タワーディフェンスのルート
    /// </summary>
    Sequntial,
}
