/*
 * Shows one phase track icon for either a combat actor or a turn event, depending on which Init
 * overload runs; most members branch on whether Actor or TurnEvent is set. Init picks the graphic
 * and size, and each Update eases the icon toward TargetPositionObject. RefreshColor tints actor
 * icons by side and phase, OnPhaseEnd counts down a turn event's arrival, and a left click moves
 * the camera to an actor.
 */
using UnityEngine;
using ZENVORIA;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;
namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_IconTracker")]
    public class CombatHUDIconTracker : UIModule, IPointerClickHandler, IEventSystemHandler, IUIRefreshable
    {
        public GameObject TargetPositionObject;

        public SVGImporter.SVGImage Icon;

        /// <summary>
        /// Set to -1 by Hide.
        /// </summary>
        public int CurrentlyDisplayedPhase
        {
            get;
            set;
        }

        /// <summary>
        /// Phases left before a turn event arrives; it starts at the creating ability's
        /// ActivationETA.
        /// </summary>
        private int ArrivalCountdown
        {
            get;
            set;
        }
        public LocalizableText arrivalCountdownText;

        public AbstractActor Actor
        {
            get;
            set;
        }

        public string OwnerGUID
        {
            get
            {
                // The actor's GUID wins when both are set; when neither is set, the result is an
                // empty string.
                if (this.Actor != null)
                {
                    return this.Actor.GUID;
                }
                if (this.TurnEvent != null)
                {
                    return this.TurnEvent.GUID;
                }
                return string.Empty;
            }
        }

        private CombatGameState Combat
        {
            get;
            set;
        }

        private CombatHUD HUD
        {
            get;
            set;
        }

        public TurnEvent TurnEvent
        {
            get;
            set;
        }

        private HostilityMatrix HostilityMatrix
        {
            get
            {
                return this.Combat.HostilityMatrix;
            }
        }

        public bool ShouldShow
        {
            get
            {
                // Dead actors are hidden, and own or friendly teams are always shown; other actors
                // show only when the local team's visibility to them is above None. A turn event
                // shows until it completes, and an icon with neither is hidden.
                if (this.Actor != null)
                {
                    if (this.Actor.IsDead)
                    {
                        return false;
                    }
                    if (this.Actor.TeamId == this.Combat.LocalPlayerTeamGuid || this.Combat.HostilityMatrix.IsFriendly(this.Actor.TeamId, this.Combat.LocalPlayerTeamGuid))
                    {
                        return true;
                    }
                    if (this.Combat.LocalPlayerTeam.VisibilityToTarget(this.Actor) > VisibilityLevel.None)
                    {
                        return true;
                    }
                }
                else if (this.TurnEvent != null)
                {
                    return !this.TurnEvent.IsComplete;
                }
                return false;
            }
        }


        protected override void Update()
        {
            base.Update();
            // Covers 10% of the remaining distance each Update, so an icon 100 units away is 90
            // away after one frame and glides in rather than jumping.
            this.Icon.transform.position = Vector3.Lerp(this.Icon.transform.position, TargetPositionObject.transform.position, 0.1f);
        }

        public void Init(CombatHUD HUD, AbstractActor actor)
        {
            base.Init();
            this.Combat = HUD.Combat;
            this.HUD = HUD;
            this.Actor = actor;

            // Order matters: a team hostile to all gets that icon even if it is also the local
            // player's enemy, and a team that matches none of the checks gets the player icon.
            if (this.HostilityMatrix.IsTeamHostileToAll(actor.team))
            {
                this.Icon.vectorGraphics = uiManager.UILookAndColorConstants.PhaseIconHostileAll;
            }
            else if (this.HostilityMatrix.IsLocalPlayerEnemy(actor.team))
            {
                this.Icon.vectorGraphics = uiManager.UILookAndColorConstants.PhaseIconEnemy;
            }
            else if (this.HostilityMatrix.IsLocalPlayerNeutral(actor.team))
            {
                this.Icon.vectorGraphics = uiManager.UILookAndColorConstants.PhaseIconNeutral;
            }
            else if (this.HostilityMatrix.IsLocalPlayerFriendly(actor.team))
            {
                this.Icon.vectorGraphics = uiManager.UILookAndColorConstants.PhaseIconAlly;
            }
            else
            {
                this.Icon.vectorGraphics = uiManager.UILookAndColorConstants.PhaseIconPlayer;
            }

            // Set our new size
            Icon.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, uiManager.UILookAndColorConstants.PhaseIconSizeActor.x);
            Icon.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, uiManager.UILookAndColorConstants.PhaseIconSizeActor.y);
            // Actor icons have no countdown.
            arrivalCountdownText.gameObject.SetActive(false);
            this.InitComplete();
        }

        public void Init(CombatHUD HUD, TurnEvent turnEvent)
        {
            this.Combat = HUD.Combat;
            this.HUD = HUD;
            this.TurnEvent = turnEvent;

            // The graphic comes from the ability that created the event, and the turn event size
            // is used in place of the actor size.
            Icon.vectorGraphics = turnEvent.CreatedFromAbility.AbilityIcon;

            Icon.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, uiManager.UILookAndColorConstants.PhaseIconSizeTurnEvent.x);
            Icon.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, uiManager.UILookAndColorConstants.PhaseIconSizeTurnEvent.y);

            // With an ETA of 2 the text reads "2", and OnPhaseEnd then lowers it and finally hides
            // it.
            ArrivalCountdown = this.TurnEvent.CreatedFromAbility.ActivationETA;
            arrivalCountdownText.SetText(ArrivalCountdown.ToString());
            arrivalCountdownText.gameObject.SetActive(true);
            this.InitComplete();
        }

        private void InitComplete()
        {
            // Icons start visible only when the turn director is interleaved, and start hidden
            // otherwise.
            if (Combat.TurnDirector.IsInterleaved)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        public void RefreshColor()
        {
            // Turn event icons are skipped, so they keep whatever color they already have.
            if (this.Actor != null)
            {
                CombatHUDPhaseTrack.Temporality temporalityForPhase = CombatHUDPhaseTrack.GetTemporalityForPhase(this.Combat, this.Actor.Initiative);
                var iconColor = this.ActorIconColor;

                // Future phases fade by alpha, and past phases blend toward the past fill color.
                // In the current phase, actors that already activated blend, while the others get
                // the active alpha. Any other temporality leaves the side color unchanged.
                switch (temporalityForPhase)
                {
                    case CombatHUDPhaseTrack.Temporality.Future:
                        iconColor.a = uiManager.UILookAndColorConstants.PhaseIconFutureAlpha;
                        break;
                    case CombatHUDPhaseTrack.Temporality.Current:
                        if (this.Actor.HasActivatedThisRound)
                        {
                            iconColor = Color.Lerp(iconColor, uiManager.UILookAndColorConstants.PhasePastFill.color, uiManager.UILookAndColorConstants.PhaseIconCurrentInactiveLerp);
                        }
                        else
                        {
                            iconColor.a = uiManager.UILookAndColorConstants.PhaseIconCurrentActiveAlpha;
                        }
                        break;
                    case CombatHUDPhaseTrack.Temporality.Past:
                        iconColor = Color.Lerp(iconColor, uiManager.UILookAndColorConstants.PhasePastFill.color, uiManager.UILookAndColorConstants.PhaseIconPastLerp);
                        break;
                }

                this.Icon.color = iconColor;
            }
        }

        // Color based on player, enemy, ally, neutral similar to other actors
        private Color ActorIconColor
        {
            get
            {
                // Enemy and neutral checks come first. A team that is neither gets the friendly
                // color when it is the local player's own team, and the allied color otherwise.
                // Actor must be set.
                if (this.HostilityMatrix.IsLocalPlayerEnemy(Actor.team))
                {
                    return uiManager.UILookAndColorConstants.EnemyUI.color;
                }
                if (this.HostilityMatrix.IsLocalPlayerNeutral(Actor.team))
                {
                    return uiManager.UILookAndColorConstants.NeutralUI.color;
                }
                if (Actor.team.GUID == this.Combat.LocalPlayerTeamGuid)
                {
                    return uiManager.UILookAndColorConstants.FriendlyUI.color;
                }
                return uiManager.UILookAndColorConstants.AlliedUI.color;
            }
        }

        public void Hide()
        {
            this.TargetPositionObject.transform.SetParent(this.HUD.transform);
            base.gameObject.SetActive(false);
            this.CurrentlyDisplayedPhase = -1;
        }

        public void OnPhaseEnd()
        {
            if (this.TurnEvent != null)
            {
                // Actor icons ignore phase ends. With an ETA of 2, the first call shows "1" and
                // the second reaches 0 and hides the text; later calls keep lowering the count
                // while the text stays hidden.
                --ArrivalCountdown;
                if (ArrivalCountdown > 0)
                {
                    arrivalCountdownText.SetText(ArrivalCountdown.ToString());
                }
                else
                {
                    arrivalCountdownText.gameObject.SetActive(false);
                }
            }
        }

        // Move the camera to the unit whose icon was clicked
        public void OnPointerClick(PointerEventData eventData)
        {

            // main (left-click)
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                // Right and middle clicks do nothing, and so do clicks on turn event icons.
                if (this.Actor != null)
                {
                    CameraControl.Instance.SetMovingToGroundPos(this.Actor.CurrentPosition, 0.95f);
                }
            }
        }

        /// <summary>
        /// Refresh entry point for IUIRefreshable; it only recolors and leaves the graphic and size
        /// chosen in Init.
        /// </summary>
        public void RefreshUIColors()
        {
            this.RefreshColor();
        }
    }
}
