/*
 * Animator state behaviour that sets the IsDead bool to true each time its state is entered.
 */
using BattleTech;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech
{
	public class StateDead : StateMachineBehaviour
	{
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			animator.SetBool("IsDead", true);
		}
	}
}
