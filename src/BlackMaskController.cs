/*
 * Shows, hides or resets a black mask by setting the Animator integer ShowOrHide to 1, -1 or 0, or
 * fires the ShowAndHide trigger. InvokeCallback runs an optional assigned action.
 */
using UnityEngine;


public class BlackMaskController : MonoBehaviour
{
	public Animator _animator;
	public System.Action _callback;

	public void ShowBlackMask()
	{
		_animator.SetInteger ("ShowOrHide", 1);
	}

	public void HideBlackMask()
	{
		_animator.SetInteger ("ShowOrHide", -1);
	}

	public void ShowAndHideBlackMask()
	{
		_animator.SetInteger ("ShowOrHide", 0);
		_animator.SetTrigger ("ShowAndHide");
	}

	public void ResetBlackMask()
	{
		_animator.SetInteger ("ShowOrHide", 0);
	}

	public void InvokeCallback()
	{
		if (_callback != null) {
			_callback.Invoke ();
		}
	}
}
