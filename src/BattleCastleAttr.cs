/*
 * Serializable setting row with the castle's maximum HP for one user level.
 */
using UnityEngine;

[System.Serializable]
public class BattleCastleAttr:IGameSettingAttr {
	[SerializeField]
	private int m_MaxHP;

	public int GetMaxHP() {
		return m_MaxHP;
	}
}
