using UnityEngine;

namespace BattleTech
{
    /// <summary>Plays a weapon model's firing animation: sets triggerName on its Animator.</summary>
    public class VFXTriggerAnimation : MonoBehaviour
    {
        public Animator animator;
        public string triggerName = "Fire";

        public void PlayAnim()
        {
            Animator target = animator != null ? animator : GetComponentInChildren<Animator>();
            if (target != null)
            {
                target.SetTrigger(triggerName);
            }
        }
    }
}
