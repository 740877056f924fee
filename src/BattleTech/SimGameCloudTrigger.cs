/*
 * An animator state behaviour that calls SetComplexClouds on the scene's SimGameSpaceController
 * each time its state is entered. The controller is found once and cached statically, and
 * OnDestroy drops the cache so the next lookup searches again.
 */
using UnityEngine;

namespace BattleTech
{
    public class SimGameCloudTrigger : StateMachineBehaviour
    {
        private static SimGameSpaceController _controller;
        private static SimGameSpaceController controller
        {
            get
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                // ReSharper disable once Unity.NoNullPropagation
                if (_controller == null)
                    _controller = FindObjectOfType<SimGameSpaceController>();

                return _controller;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            controller.SetComplexClouds();
        }

        void OnDestroy()
        {
            _controller = null;
        }
    }
}
