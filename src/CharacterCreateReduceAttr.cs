/*
 * Serializable setting row with a reduce time, looked up by user level.
 */
using UnityEngine;

[System.Serializable]
public class CharacterCreateReduceAttr:IGameSettingAttr {
	[SerializeField]
	private float m_ReduceTime;
	
	public float GetReduceTime() {
		return m_ReduceTime;
	}
}
