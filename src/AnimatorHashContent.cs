/*
 * Caches Animator.StringToHash results by parameter name and computes each hash only on its first
 * request; Init must run first because the dictionary starts null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorHashContent : MonoBehaviour
{
	private Dictionary<string, int> m_AnimatorHash;

	public void Init()
	{
		m_AnimatorHash = new Dictionary<string, int>();
	}

	public int GetStringHash(string paramentName)
	{
		if (!m_AnimatorHash.ContainsKey(paramentName))
		{
			m_AnimatorHash.Add(paramentName, Animator.StringToHash(paramentName));
		}
		return m_AnimatorHash[paramentName];
	}
}
