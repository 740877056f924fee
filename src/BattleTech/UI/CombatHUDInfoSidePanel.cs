/*
 * Runs a tooltip side panel as a three-state machine, Off, Showing and Shown, which Update
 * reevaluates every frame from flags that the public methods set. The flags are hover from a
 * source object, a one-frame force, a persistent force and an immediate force. Hover must wait
 * TimeToShow seconds of unscaled time in Showing before the panel appears, while the force flags
 * skip that delay. The panel tracks one source object at a time, and StopHovering and ResetToolTip
 * act only for that source.
 */
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_COM_infoSidePanel")]
    public class CombatHUDInfoSidePanel : UIModule
    {
        public LocalizableText Title;
        public LocalizableText Description;
        public LocalizableText WarningText;

        /// <summary>
        /// Cleared at the end of every Update, so ForceShowSingleFrame must be called each frame to
        /// keep the panel up.
        /// </summary>
        private bool shownForSingleFrame;

        [SerializeField]
        public float BumpUpY = 200f;
        /// <summary>
        /// Hover delay in seconds, measured with unscaled time, so it still advances when the time
        /// scale is 0.
        /// </summary>
        public float TimeToShow = 0.8f;
        public float TimeToHide;

        private Vector3 BumpedDownPos { get; set; }
        private Vector3 BumpedUpPos { get; set; }

        private MonoBehaviour sourceObject { get; set; }
        private InfoPanelState state { get; set; }
        private float timeInCurrentState { get; set; }
        private bool isHovered { get; set; }
        private bool forceShown { get; set; }
        private bool stayShown { get; set; }

        private enum InfoPanelState
        {
            None,
            Off,
            Showing,
            Shown,
        }

        public override void Init()
        {
            base.Init();
            setState(InfoPanelState.Off);
            // The bumped positions are taken from the local position at Init, so BumpUp raises the
            // panel BumpUpY above where it sat then.
            var pos = base.transform.localPosition;
            BumpedDownPos = pos;
            pos.y += BumpUpY;
            BumpedUpPos = pos;
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();
            this.SortBehavior = SortingBehavior.LockedTop;
        }

        public void BumpUp()
        {
            base.transform.localPosition = BumpedUpPos;
        }

        public void BumpDown()
        {
            base.transform.localPosition = BumpedDownPos;
        }

        protected override void Update()
        {
            // With dynamic input actions disabled, the panel is forced off and no flag is read or
            // cleared, shownForSingleFrame included.
            if (!BTInput.Instance.DynamicActions.Enabled)
            {
                setState(InfoPanelState.Off);
                return;
            }

            // A hovered source that has gone inactive counts as no longer hovered.
            if (isHovered && !sourceObject.gameObject.activeInHierarchy)
            {
                isHovered = false;
            }

            timeInCurrentState += Time.unscaledDeltaTime;

            switch (state)
            {
                case InfoPanelState.Off:
                    // Any force flag skips the Showing delay.
                    if (forceShown || shownForSingleFrame || stayShown)
                    {
                        setState(InfoPanelState.Shown);
                        break;
                    }

                    if (isHovered)
                    {
                        setState(InfoPanelState.Showing);
                        break;
                    }
                    break;
                case InfoPanelState.Showing:
                    // If something else is forcing this to stay shown, override any time stuff
                    if (forceShown || shownForSingleFrame)
                    {
                        setState(InfoPanelState.Shown);
                        break;
                    }

                    if (!isHovered || !sourceObject.gameObject.activeInHierarchy)
                    {
                        setState(InfoPanelState.Off);
                        break;
                    }

                    // With the default of 0.8, a source hovered for more than 0.8 seconds shows
                    // the panel.
                    if (timeInCurrentState > TimeToShow)
                    {
                        setState(InfoPanelState.Shown);
                        break;
                    }
                    break;
                case InfoPanelState.Shown:
                    // Shown stays up while the source is hovered and active, for a one-frame
                    // force, or while stayShown holds; forceShown was cleared on entry, so it
                    // cannot keep the panel up.
                    if (!(isHovered && sourceObject.gameObject.activeInHierarchy) && !shownForSingleFrame && !stayShown)
                    {
                        setState(InfoPanelState.Off);
                    }
                    break;
            }

            shownForSingleFrame = false;
        }

        public void ResetToolTip(MonoBehaviour sourceObject)
        {
            if (sourceObject == this.sourceObject)
            {
                setState(InfoPanelState.Off);
            }
        }

        public void SetNewToolTipHovering(Localize.Text title, Localize.Text description, Localize.Text warningText, MonoBehaviour sourceObject)
        {
            this.sourceObject = sourceObject;
            // Entering Off clears the force flags left by a previous tooltip; if the panel is
            // already Off, setState returns early and leaves them as they are.
            setState(InfoPanelState.Off);
            SetText(title, description, warningText);
            isHovered = true;
        }

        public void ForceShowSingleFrame(Localize.Text title, Localize.Text description, Localize.Text warningText, bool showAsWarning = false)
        {
            SetText(title, description, warningText, showAsWarning);
            shownForSingleFrame = true;
        }

        public void ForceShowPersistant(Localize.Text title, Localize.Text description, Localize.Text warningText, bool showAsWarning = false, MonoBehaviour source = null)
        {
            SetText(title, description, warningText, showAsWarning);
            if (source != null)
            {
                // A null source keeps the current one, so StopHovering for that earlier source can
                // still end the persistent display.
                sourceObject = source;
            }
            stayShown = true;
        }

        public void ForceHide()
        {
            // With every flag cleared, the next Update moves the panel to Off from either Showing
            // or Shown.
            forceShown = false;
            stayShown = false;
            shownForSingleFrame = false;
            isHovered = false;
        }

        private void SetText(Localize.Text title, Localize.Text description, Localize.Text warningText, bool showAsWarning = false)
        {
            Title.SetText(title);
            Description.SetText(description);
            SetTextColors(showAsWarning);

            // The warning line is hidden for null or empty text, and SetTextColors never changes
            // its color.
            if (Localize.Text.IsNullOrEmpty(warningText))
            {
                WarningText.gameObject.SetActive(false);
            }
            else
            {
                WarningText.SetText(warningText);
                WarningText.gameObject.SetActive(true);
            }
        }

        private void SetTextColors(bool showWarningColors)
        {
            Color colorToSet = showWarningColors ? uiManager.UIColorRefs.red : uiManager.UIColorRefs.white;
            // Colors are assigned only when they differ from the current ones.
            if (Title.color != colorToSet)
            {
                Title.color = colorToSet;
            }
            if (Description.color != colorToSet)
            {
                Description.color = colorToSet;
            }
        }

        public void StopHovering(MonoBehaviour sourceObject)
        {
            // Calls for any other source do nothing, so a call from a previous hover cannot close
            // the current tooltip.
            if (this.sourceObject == sourceObject)
            {
                isHovered = false;
                forceShown = false;
                stayShown = false;
            }
        }

        public void ShowImmediately()
        {
            // Shown clears forceShown on entry, so after that the panel stays up only through
            // hover or a later force.
            forceShown = true;
            stayShown = false;
        }

        private void setState(InfoPanelState newState)
        {
            // Setting the current state again does nothing and does not restart the timer.
            if (state == newState) { return; }
            state = newState;
            timeInCurrentState = 0;

            // Options that just hide us
            if (newState == InfoPanelState.Off || newState == InfoPanelState.Showing)
            {
                // Showing also hides the panel and drops both force flags, so the panel becomes
                // visible only once Shown is reached.
                Visible = false;
                forceShown = false;
                stayShown = false;
            }
            // options that just show us
            else if (newState == InfoPanelState.Shown)
            {
                Visible = true;
                forceShown = false;
            }
        }

    }
}
