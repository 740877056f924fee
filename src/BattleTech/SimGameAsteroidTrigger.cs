/*
 * Animator state behaviour that shows normal asteroids in the space view while its state plays and
 * small asteroids after the state exits, through a controller found once and cached in a static
 * field.
 */
using UnityEngine;

namespace BattleTech {
    public class SimGameAsteroidTrigger : StateMachineBehaviour {
        private static SimGameSpaceController _controller;

        private static SimGameSpaceController controller {
            get {
                if (_controller == null) {
                    _controller = FindObjectOfType<SimGameSpaceController>();
                }
                return _controller;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex) {
            controller.SetNormalAsteroids();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            controller.SetSmallAsteroids();
        }

        private void OnDestroy() {
            // Clears the shared cache so the next state looks the controller up again.
            _controller = null;
        }
    }
}
