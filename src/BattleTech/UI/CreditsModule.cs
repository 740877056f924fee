using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    /// <summary>
    /// Credits roll: the content scrolls up at a fixed speed; reaching the end, Escape or the
    /// close button runs exitAction once and returns the module to the pool.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfScrn_Credits-Screen")]
    public class CreditsModule : UIModule
    {
        public Action exitAction;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private float scrollSpeed = 0.02f;

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            // The roll starts at the top each time the credits open.
            if (this.scrollRect != null)
            {
                this.scrollRect.verticalNormalizedPosition = 1f;
            }
        }

        public override void OnVisibilityChange(bool lastVisibility)
        {
            base.OnVisibilityChange(lastVisibility);
            if (this.scrollRect != null)
            {
                this.scrollRect.verticalNormalizedPosition = 1f;
            }
        }

        protected override void Update()
        {
            base.Update();
            if (this.scrollRect == null)
            {
                return;
            }
            float position = this.scrollRect.verticalNormalizedPosition - this.scrollSpeed * Time.deltaTime;
            this.scrollRect.verticalNormalizedPosition = Mathf.Clamp01(position);
            if (position <= 0f)
            {
                this.dem.PublishMessage(new CreditsCompleteMessage());
                this.Exit();
            }
        }

        public void Exit()
        {
            Action action = this.exitAction;
            this.exitAction = null;
            if (action != null)
            {
                action();
            }
            this.Pool(false);
        }

        public override bool HandleEscapeKeypress()
        {
            this.Exit();
            return true;
        }

        public override void OnPooled()
        {
            this.exitAction = null;
            base.OnPooled();
        }
    }
}
