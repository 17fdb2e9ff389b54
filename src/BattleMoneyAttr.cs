/*
 * Serializable setting row with a level, a money cap and a level-up money value; AttrFactory
 * groups these by user level, then by level.
 */
using UnityEngine;

[System.Serializable]
public class BattleMoneyAttr:IGameSettingAttr {
	[SerializeField]
	private int m_Level;

	[SerializeField]
	private int m_MaxMoney;
	
	[SerializeField]
	private int m_LevelUpMoney;

	public int GetLevel() {
		return m_Level;
	}

	public int GetMaxMoney() {
		return m_MaxMoney;
	}

	public int GetLevelUpMoney() {
		return m_LevelUpMoney;
	}
}
