using UnityEngine;

/// <summary>
/// Each HP check has an absolute form and a Rate form. Values are numbered by position.
/// </summary>
public enum StageConditionType
{
    Score,//得点
    Time,//時間
    EnemyTowerHP,//敵本拠地のHP
    EnemyTowerHPRate,//敵本拠地のHPの割合
    PlayerTowerHP,//プレイヤー本拠地のHP
    PlayerTowerHPRate,//プレイヤー本拠地のHPの割合
}
