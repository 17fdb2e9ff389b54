/*
 * Activates its GameObject and plays the DarkToLight or LightToDark animator state for a screen
 * transition. ChangeFrameCallBack runs an optional assigned action and is skipped when none is
 * set.
 */
using UnityEngine;

public class ChangeFrameMaskController : MonoBehaviour {

	public System.Action m_callBack;

	public Animator m_Animator;

	public void EnterBlack(){
		this.gameObject.SetActive (true);
	}

	public void DarkToLight(){
		this.gameObject.SetActive (true);
		m_Animator.Play ("DarkToLight");
	}

	public void LightToDark(){
		this.gameObject.SetActive (true);
		m_Animator.Play ("LightToDark");
	}

	public void ChangeFrameCallBack(){
		if (m_callBack != null) {
			m_callBack ();
		}
	}
}
