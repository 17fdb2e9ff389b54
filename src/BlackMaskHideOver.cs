/*
 * When the animator leaves the attached state, resets ShowOrHide to 0.
 */
using UnityEngine;

public class BlackMaskHideOver : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetInteger ("ShowOrHide", 0);
	}
}
