/*
 * Drives the local team's morale or fury bar in the combat HUD. Init must run first: it caches the
 * morale maximum, tints elements for fury or resolve, fills the tooltip and subscribes to morale,
 * encounter-begin and activation messages; OnCombatGameDestroyed undoes the subscriptions. A
 * morale change sets a new target width and restarts an eased animation, which Update advances
 * every frame. While the player is confirming a morale-spending action, Update also shrinks the
 * bar by that cost and pulses an overlay at the unspent width. The tween button reflects whether
 * morale is full, animating or idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using BattleTech;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Logging;

namespace BattleTech.UI
{
    public class CombatHUDMoraleBar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private static readonly ILog uiLogger = ZENVORIA.Logging.Logger.GetLogger("UI", LogLevel.Warning);

        private CombatGameState Combat;
        private CombatHUD HUD;

        private CombatHUDFloatieStack FloatieToaster { get; set; }

        public RectTransform moraleBar;

        public float moraleBarMaxWidth = 100f;
        public float moraleBarLerpTime = 1f;
        /// <summary>
        /// Starts far above moraleBarLerpTime, so no animation runs until RefreshMoraleBarTarget
        /// resets it to 0.
        /// </summary>
        private float moraleBarTimeLerping = 9999.9f;
        /// <summary>
        /// The start and end widths of the SmoothStep animation run in UpdateMoraleBar.
        /// </summary>
        private float moraleBarPreviousWidth;
        private float moraleBarTargetWidth;

        public RectTransform moralePrediction;
        private Graphic moralePredictGraphic;

        public HBSDOTweenButton moraleTweens;

        /// <summary>
        /// The last morale value handled. It starts at 0, so the forced refresh at encounter begin
        /// shows the full morale as the delta; for example, a morale of 25 shows a +25 floatie.
        /// </summary>
        private int moralePrevious;

        public LocalizableText HoverText;
        /// <summary>
        /// Percent mode truncates: current 37 with max 50 gives 74%, and otherwise the text is
        /// "37/50". The result fills the slot of the localized FURY or RESOLVE label.
        /// </summary>
        private string GetMoraleDescription(int current, int max)
        {
            string simpleDescription;
            if(this.Combat.ActiveContract.ContractTypeValue.UsesFury)
                simpleDescription = Localize.Strings.T("FURY {0}");
            else
                simpleDescription = Localize.Strings.T("RESOLVE {0}");

            string currentMorale;
            if (showMoraleAsPercent)
            {
                currentMorale = string.Format("{0}%", (int)((float)current / max * 100f));
            }
            else
            {
                currentMorale = string.Format("{0}/{1}", current, max);
            }

            return string.Format(simpleDescription, currentMorale);
        }

        /// <summary>
        /// The format gives an explicit sign: 5 becomes "+5" and -3 becomes "-3" before the
        /// localized label.
        /// </summary>
        private string MoraleGainDescription { 
            get {
                if (this.Combat.ActiveContract.ContractTypeValue.UsesFury)
                    return Localize.Strings.T("{0:+#;-#} FURY");
                else
                    return Localize.Strings.T("{0:+#;-#} RESOLVE");
            }
        }

        [TooltipAttribute("If true, shown as percent; if false, shown as x/total")]
        public bool showMoraleAsPercent;

        public Graphic[] colorizedElements;
        public UIColor moraleColor;
        public UIColor furyColor;

        public GameObject furyIcon;
        public GameObject moraleIcon;

        /// <summary>
        /// Read once in Init from the active morale def. It is the divisor for every width
        /// calculation below.
        /// </summary>
        int maxMorale;
        
        public void Init(CombatGameState Combat, CombatHUD HUD)
        {
            this.Combat = Combat;
            this.HUD = HUD;

            // true includes inactive children, so the floatie stack is found even while it is
            // hidden.
            this.FloatieToaster = this.GetComponentInChildren<CombatHUDFloatieStack>(true);
            this.FloatieToaster.Init(Combat, HUD);

            moralePredictGraphic = moralePrediction.GetComponent<Graphic>();

            MoraleConstantsDef moraleDef = Combat.Constants.GetActiveMoraleDef(Combat);
            maxMorale = moraleDef.MoraleMax;

            bool isFury = Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury;
            this.ColorizeElements(isFury);

            RefreshTooltip();

            SubscribeMessages(true);
        }

        /// <summary>
        /// One method both adds and removes the handlers, so the subscribe and unsubscribe sets
        /// always match.
        /// </summary>
        private void SubscribeMessages(bool subscribe)
        {
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnMoraleChanged, new ReceiveMessageCenterMessage(OnMoraleChanged), subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnEncounterBegin, new ReceiveMessageCenterMessage(OnEncounterBegin), subscribe);
            Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(OnActivationComplete), subscribe);
        }

        private void ColorizeElements(bool isFury)
        {
            Color c = isFury ? UIManager.Instance.UIColorRefs.GetUIColor(furyColor) : UIManager.Instance.UIColorRefs.GetUIColor(moraleColor);
            for (int i = 0; i < colorizedElements.Length; i++)
            {
                UIHelpers.SetImageColor(colorizedElements[i], c);
            }

            // Exactly one of the two icons ends up active.
            furyIcon.SetActive(isFury);
            moraleIcon.SetActive(!isFury);
        }

        public void OnCombatGameDestroyed()
        {
            SubscribeMessages(false);
        }

        void Update()
        {
            this.UpdateMoraleBar();
        }

        void OnEncounterBegin(MessageCenterMessage message)
        {
            RefreshMoraleBarTarget(true);
            this.RefreshTooltip();
        }

        void OnMoraleChanged(MessageCenterMessage message)
        {
            EncounterObjectMessage encounterMessage = message as EncounterObjectMessage;
            // Morale changes for other teams are ignored.
            if (encounterMessage.affectedObjectGuid == this.Combat.LocalPlayerTeamGuid)
            {
                RefreshMoraleBarTarget(false);
            }
        }

        private void OnActivationComplete(MessageCenterMessage message)
        {
            // The tooltip is not refreshed after activations in multiplayer contracts.
            if (!this.Combat.EncounterLayerData.SupportedContractTypeValue.IsMultiplayer)
            {
                this.RefreshTooltip();
            }
        }

        /// <summary>
        /// Fury contracts get fixed text. The resolve description is filled with four values: the
        /// baseline gain, the sim-game baseline, the unit baseline and the biggest morale modifier.
        /// </summary>
        public void RefreshTooltip()
        {
            CombatHUDSidePanelHoverElement tooltipDisplay = this.GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
            if (tooltipDisplay != null)
            {
                if (Combat.EncounterLayerData.SupportedContractTypeValue.UsesFury)
                {
                    tooltipDisplay.Title = new Localize.Text(Combat.Constants.CombatUIConstants.FuryBarDescription.Name);
                    tooltipDisplay.Description = new Localize.Text(Combat.Constants.CombatUIConstants.FuryBarDescription.Details);
                }
                else
                {
                    MoraleConstantsDef m = Combat.Constants.GetActiveMoraleDef(Combat);
                    tooltipDisplay.Title = new Localize.Text(Combat.Constants.CombatUIConstants.MoraleBarDescription.Name);
                    tooltipDisplay.Description = new Localize.Text(Combat.Constants.CombatUIConstants.MoraleBarDescription.Details, Combat.LocalPlayerTeam.BaselineMoraleGain, Combat.LocalPlayerTeam.CollectSimGameBaseline(m), Combat.LocalPlayerTeam.CollectUnitBaseline(m), Combat.LocalPlayerTeam.CollectBiggestMoraleMod(m));
                }
            }
        }

        /// <summary>
        /// Example: maxMorale 100, moraleBarMaxWidth 100 and morale 40 give a target width of 40.
        /// The start width is read from the bar's current rect, so a change during an animation
        /// continues from where the bar is drawn.
        /// </summary>
        public void RefreshMoraleBarTarget(bool forceRefresh)
        {
            int deltaMorale = this.Combat.LocalPlayerTeam.Morale - this.moralePrevious;

            if (deltaMorale != 0 || forceRefresh)
            {
                float newMorale = this.Combat.LocalPlayerTeam.Morale;
                if(moraleBar != null)
                {
                    this.moraleBarPreviousWidth = this.moraleBar.rect.width;
                    float moraleRatio = newMorale / this.maxMorale;

                    this.moraleBarTargetWidth = moraleBarMaxWidth * moraleRatio;

                    // At or above the maximum the timer is not reset, so UpdateMoraleBar sets the
                    // bar straight to the target width instead of animating.
                    if (newMorale >= this.maxMorale)
                    {
                        moraleTweens.SetState(ButtonState.Highlighted, true);
                    }
                    else
                    { 
                        // The animation only restarts when the width actually changes.
                        if (!Mathf.Approximately(moraleBarPreviousWidth, moraleBarTargetWidth))
                        {
                            this.moraleBarTimeLerping = 0.0f;
                            moraleTweens.SetState(ButtonState.Enabled, true);
                        }
                    }
                    // A zero or negative delta uses the Debuff style.
                    FloatieToaster.AddFloatie(new Localize.Text(MoraleGainDescription, deltaMorale), deltaMorale > 0 ? FloatieMessage.MessageNature.Buff : FloatieMessage.MessageNature.Debuff);
                    this.HoverText.SetText(GetMoraleDescription(this.Combat.LocalPlayerTeam.Morale, this.maxMorale));
                }
                else
                {
                    uiLogger.LogWarning("No morale bar in UI! new morale is " + newMorale);
                }
                // This is updated even without a bar, so the next delta is measured from this
                // value.
                this.moralePrevious = this.Combat.LocalPlayerTeam.Morale;
            }
        }

        /// <summary>
        /// Uses the last handled morale: Highlighted at or above the maximum, Unavailable
        /// otherwise.
        /// </summary>
        private void ResetTweens()
        {
            if (this.moralePrevious >= this.maxMorale)
            {
                moraleTweens.SetState(ButtonState.Highlighted);
            }
            else
            {
                moraleTweens.SetState(ButtonState.Unavailable);
            }
        }

        /// <summary>
        /// Per-frame working values reused by UpdateMoraleBar.
        /// </summary>
        float width;
        bool lerping;
        float timeFactor;
        float predictWidth;
        bool predicting;
        Color predictColor;
        /// <summary>
        /// width defaults to the target. While animating, timeFactor is elapsed time divided by
        /// moraleBarLerpTime, and SmoothStep eases between the widths. For example, previous 20,
        /// target 60 and factor 0.5 give 40. Once the factor reaches 1, the target is used.
        /// </summary>
        private void UpdateMoraleBar()
        {
            this.width = moraleBarTargetWidth;

            this.lerping = false;
            if (this.moraleBarTimeLerping < this.moraleBarLerpTime)
            {
                this.lerping = true;

                this.moraleBarTimeLerping += Time.deltaTime;
                if (this.moraleBar != null)
                {
                    this.timeFactor = this.moraleBarTimeLerping / this.moraleBarLerpTime;
                    if (this.timeFactor < 1.0f)
                    {
                        this.width = Mathf.SmoothStep(this.moraleBarPreviousWidth, this.moraleBarTargetWidth, this.timeFactor);
                    }
                    else
                    {
                        this.lerping = false;
                    }
                }
            }

            this.predictWidth = width;

            predicting = false;
            // A prediction is shown only in the ConfirmMorale and FireMorale selection states.
            if (this.HUD.SelectionHandler.ActiveState != null)
            {
                if (this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.ConfirmMorale)
                {
                    // update prediction
                    predictWidth -= ((float)this.HUD.SelectedActor.DefensivePushCost / this.maxMorale * moraleBarMaxWidth);
                    predictWidth = Mathf.Max(0f, predictWidth);

                    predicting = true;
                }
                else if(this.HUD.SelectionHandler.ActiveState.SelectionType == SelectionType.FireMorale)
                {
                    predictWidth -= ((float)this.HUD.SelectedActor.OffensivePushCost / this.maxMorale * moraleBarMaxWidth);
                    predictWidth = Mathf.Max(0f, predictWidth);

                    predicting = true;
                }
            }
            if(predicting)
            {
                if (!moralePrediction.gameObject.activeSelf)
                {
                    moralePrediction.gameObject.SetActive(true);
                }
                // pulse
                predictColor = moralePredictGraphic.color;
                // Alpha swings between 0.3 and 1.0 on unscaled real time, so the pulse continues
                // even if the game's time scale changes.
                predictColor.a = Mathf.Sin(Time.realtimeSinceStartup * 5f) * .35f + 0.65f;
                moralePredictGraphic.color = predictColor;

                // The overlay keeps the current width while the bar shrinks to the remainder, so
                // the exposed overlay shows the cost.
                moralePrediction.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
                moraleBar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, predictWidth);

                moraleTweens.SetState(ButtonState.Disabled);
            }
            else
            {
                if (moralePrediction.gameObject.activeSelf)
                {
                    moralePrediction.gameObject.SetActive(false);
                }
                this.moraleBar.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            }

            // ResetTweens runs every frame once the bar is neither animating nor predicting.
            if (!lerping && !predicting)
            {
                ResetTweens();
            }
        }

        public List<GameObject> OnHoverElements;
        /// <summary>
        /// Only objects that are inactive get activated, which avoids redundant SetActive calls;
        /// OnPointerExit mirrors this.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            for(int i = 0; i < OnHoverElements.Count; i++)
            {
                if (!OnHoverElements[i].activeSelf)
                {
                    OnHoverElements[i].SetActive(true);
                }
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            for (int i = 0; i < OnHoverElements.Count; i++)
            {
                if (OnHoverElements[i].activeSelf)
                {
                    OnHoverElements[i].SetActive(false);
                }
            }
        }
    }
}
