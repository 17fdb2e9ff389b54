/*
 * Serializable setting row with no fields of its own, keyed by user level.
 */
using UnityEngine;

[System.Serializable]
public class BattleMoneyIncreaseRateAttr:IGameSettingAttr {
	public BattleMoneyIncreaseRateAttr()
	{
	}
}
