using UnityEngine;

namespace BattleTech 
{
    public class StateRandomBGActor : StateMachineBehaviour
    {
        public string indexName;
        public int maxIndex;

        [Range(0.0f, 1.0f)]
        public float chance = 0.1f;

        int lastState = 0;

        /// <summary>
        /// Unlike StateRandom, every entry sets a variant in 1..maxIndex with no chance roll and no
        /// 0 result.
        /// </summary>
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            int newIndex = 0;

            // we always want to set a new anim so we cant skip
            newIndex = UnityEngine.Random.Range(1, maxIndex+1);

            // Because the max is exclusive, maxIndex+1 makes maxIndex reachable.
            animator.SetInteger(indexName, newIndex);
        }
    }
}
