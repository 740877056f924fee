/*
 * Animator state behaviour that keeps the sim-game space view in step with animation states. On
 * entering or leaving a state it resets temporal effects on the mood controller and, for
 * non-looping states, on the space camera's post-processing; on exit it also tells
 * SimGameSpaceController the animation finished. The controller and post-processing lookups are
 * cached in static fields shared by every instance.
 */
using UnityEngine;

namespace BattleTech
{
    public class SimGameAnimationTrigger : StateMachineBehaviour
    {
        private static SimGameSpaceController _controller;

        private static SimGameSpaceController controller
        {
            get
            {
                // Searches the scene only when the cache is empty or its object has been
                // destroyed, since Unity objects compare equal to null once destroyed.
                if (_controller == null)
                {
                    _controller = FindObjectOfType<SimGameSpaceController>();
                }
                return _controller;
            }
        }

        private static UnityEngine.PostProcessing.PostProcessingBehaviour _spacePost;

        private static UnityEngine.PostProcessing.PostProcessingBehaviour spacePost
        {
            get
            {
                if (_spacePost == null && controller != null)
                {
                    _spacePost = controller.spaceCamera.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
                }
                return _spacePost;
            }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
        {
            if (BattleTech.Rendering.Mood.MoodController.HasInstance)
                BattleTech.Rendering.Mood.MoodController.Instance.ResetTemporalEffects();

            if (spacePost != null && !animatorStateInfo.loop)
            {
                spacePost.ResetTemporalEffects();
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Without a controller nothing else runs on exit, including the mood reset.
            if (controller == null)
            {
                return;
            }
            if (spacePost != null && !stateInfo.loop)
            {
                spacePost.ResetTemporalEffects();
            }
            controller.AnimComplete(animator, stateInfo);

            if (BattleTech.Rendering.Mood.MoodController.HasInstance)
                BattleTech.Rendering.Mood.MoodController.Instance.ResetTemporalEffects();
        }

        private void OnDestroy()
        {
            // Clears the shared caches so the next access searches the scene again.
            _controller = null;
            _spacePost = null;
        }
    }
}
