/*
 * On each state entry, writes 0 or, by chance, a random index into the animator integer named by
 * indexName.
 */
using UnityEngine;

namespace BattleTech
{
    public class StateRandom : StateMachineBehaviour
    {
        public string indexName;

        public int maxIndex;

        // Random chance of being fired
        [Range(0.0f, 1.0f)]
        public float chance = 0.1f;

        int lastState = 0;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            int newIndex = 0;

            // A nonzero last pick forces 0 here, so random picks never come twice in a row.
            if (lastState == 0 && UnityEngine.Random.Range(0.0f, 1.0f) < chance)
            {
                newIndex = UnityEngine.Random.Range(1, maxIndex+1);
            }

            lastState = newIndex;
            animator.SetInteger(indexName, newIndex);
        }
    }
}
