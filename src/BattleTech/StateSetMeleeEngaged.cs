/*
 * Animator state behaviour that sets the MeleeEngaged float to 1 when its state is exited.
 */
using BattleTech;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech
{
	public class StateSetMeleeEngaged : StateMachineBehaviour
	{
		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.SetFloat("MeleeEngaged", 1f);
		}
	}
}
