/*
 * Serializable setting row with a battle experience rate, keyed by user level.
 */
using UnityEngine;

[System.Serializable]
public class BattleExpRateAttr:IGameSettingAttr {
	[SerializeField]
	private float m_ExpRate;

	public float GetExpRate() {
		return m_ExpRate;
	}
}
