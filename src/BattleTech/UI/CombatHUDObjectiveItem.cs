/*
 * Drives one row of the combat HUD objective list. The row is bound to one objective: it shows the
 * title, the progress text and the hex graphic, places in-world beacons and per-target markers,
 * and after a status change plays a timed success or failure display and fade before hiding. The
 * full Init subscribes broadcast message-center handlers, each filtered by GUID, and these call
 * SetState. Update then advances the timed states every frame. Hover travels through the message
 * center in both directions: pointer enter, or hovering a target actor, publishes an
 * objective-hover message, which comes back to OnObjectiveHovered to set the highlight.
 * OnCombatGameDestroyed must be called to drop the subscriptions the full Init added.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using Localize;
using SVGImporter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Text = Localize.Text;

namespace BattleTech.UI
{
    /// <summary>
    /// All three pointer handlers are gated by useOnPointerFunctionality, which only the title-only
    /// Init can switch off.
    /// </summary>
    public class CombatHUDObjectiveItem : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// The state starts at None, the enum default, because nothing initialises it. Update only
        /// times Succeeded and Failed, moving each through its Fading state to Off. None and Shown
        /// have no timed exit.
        /// </summary>
        private enum ObjectiveState
        {
            None,
            Shown,
            Succeeded,
            SucceededFading,
            Failed,
            FailedFading,
            Off
        }

        /// <summary>
        /// Stays null after the title-only Init, and Update treats null as a signal to do nothing.
        /// </summary>
        public Framework.ObjectiveGameLogic Objective { get; private set; }

        /// <summary>
        /// Replaced wholesale in InitBeaconAndMarkers when the objective marks units. The
        /// actor-hover handlers search it to decide whether a hovered actor belongs to this
        /// objective.
        /// </summary>
        private List<ICombatant> objectiveTargets = new List<ICombatant>();
        /// <summary>
        /// Holds one mini marker per marked combatant. RefreshBeacons refreshes every entry, and
        /// CompleteBeaconAndMarkers returns every entry to the pool.
        /// </summary>
        private List<ObjectiveBeacon> inWorldMarkers = new List<ObjectiveBeacon>();
        private CombatGameState combat;
        private CombatHUD HUD;
        private DataManager dataManager;
        private MessageCenter messageCenter;
        private CombatHUDObjectivesList objectivesList;
        private CombatHUDObjectiveStatusNotify notify;

        public LocalizableText ObjectiveText;
        public LocalizableText ProgressText;
        public SVGImage HexOutline;
        public SVGImage ObjectiveCheckedPip;
        public SVGAsset ObjectiveFailedPip;

        /// <summary>
        /// Copied once in the full Init. The activation and status handlers compare incoming GUIDs
        /// against this copy, while the hover handlers read Objective.GUID directly.
        /// </summary>
        private string ObjectiveGUID;
        private ObjectiveBeacon inWorldBeacon;
        /// <summary>
        /// At most one per row. It is created the first time a non-local-team actor is marked.
        /// </summary>
        private ObjectiveBeacon inWorldSuperMarker;

        /// <summary>
        /// Seconds, compared against timeInCurrentState. With both success values at 2.5, a
        /// succeeded row stays solid for 2.5s, then fades for 2.5s before going Off at about 5s.
        /// </summary>
        public float DisplayTimeSucceeded = 2.5f;
        public float FadeTimeSucceeded = 2.5f;
        public float DisplayTimeFailed = 2.5f;
        public float FadeTimeFailed = 2.5f;

        /// <summary>
        /// Each *ColorsOrig array is index-matched to its fade array and captured at the end of the
        /// full Init, so the fade arrays must not change length afterwards.
        /// </summary>
        public Image[] ImagesToFade;
        private Color[] ImageColorsOrig;
        public SVGImage[] SVGsToFade;
        private Color[] SVGColorsOrig;
        public LocalizableText[] TextsToFade;
        private Color[] TextColorsOrig;
        /// <summary>
        /// Only the full Init assigns this field. SetHexGraphic reads it for both primary and
        /// secondary rows.
        /// </summary>
        private Color hexColorOrig;

        /// <summary>
        /// Only SetStatusColors assigns these. The fade methods tint SVGs and texts toward them, so
        /// they need to be set before a success or failure arrives.
        /// </summary>
        Color FailColor;
        Color SucceedColor;

        /// <summary>
        /// Written only through SetState, which also resets the timer.
        /// </summary>
        ObjectiveState state { get; set; }

        /// <summary>
        /// Accumulated from Time.deltaTime in Update and reset to 0 on each state change.
        /// </summary>
        float timeInCurrentState { get; set; }

        private bool isObjectiveHovered;
        /// <summary>
        /// Ignored while Objective is null or when the value is unchanged. Repeated hover messages
        /// therefore do not restart the highlight animation. The setter relies on highlightAnims
        /// having been found by the full Init.
        /// </summary>
        public bool IsObjectiveHovered {
            get { return isObjectiveHovered; }
            set {
                if (Objective != null && isObjectiveHovered != value) {
                    isObjectiveHovered = value;
                    if (isObjectiveHovered) {
                        highlightAnims.SetState(ButtonState.Highlighted);
                    }
                    else {
                        highlightAnims.SetState(ButtonState.Enabled);
                    }
                }
            }
        }
        /// <summary>
        /// Found in the full Init with includeInactive true, so a disabled child is still picked
        /// up.
        /// </summary>
        private HBSDOTweenButton highlightAnims;

        /// <summary>
        /// Makes the row a static label. References are cleared, so Update returns at once,
        /// SetState returns early because HUD is null, and the hover handlers publish nothing
        /// because messageCenter is null. Passing useOnPointer false turns off all pointer
        /// handling.
        /// </summary>
        public void Init(Text title, bool isPrimary, bool useOnPointer = true) {
            combat = null;
            HUD = null;
            dataManager = null;
            messageCenter = null;
            notify = null;
            Objective = null;

            this.SetTitleText(title);
            // A null text hides the progress line.
            this.SetProgressText(null);
            this.SetHexGraphic(isPrimary);
            useOnPointerFunctionality = useOnPointer;
        }


        /// <summary>
        /// Binds the row to a live objective. If combat is null, it falls back to the running
        /// game's combat. If HUD is null, no subscriptions or beacons are made and SetState stays
        /// inert, so the row only shows text.
        /// </summary>
        public void Init(CombatGameState combat, CombatHUD HUD, CombatHUDObjectivesList objectivesList, CombatHUDObjectiveStatusNotify notify, Framework.ObjectiveGameLogic objective)
        {
            this.combat = combat;
            if (combat == null)
            {
                // Assigns both the field and the parameter so the following DataManager and
                // MessageCenter reads use the fallback.
                this.combat = combat = UnityGameInstance.BattleTechGame.Combat;
            }
            this.HUD = HUD;
            this.dataManager = combat.DataManager;
            this.messageCenter = combat.MessageCenter;
            this.objectivesList = objectivesList;
            this.notify = notify;
            this.Objective = objective;
            this.ObjectiveGUID = objective.GUID;

            // Found before the base colour is read below and before text is set.
            highlightAnims = this.GetComponentInChildren<HBSDOTweenButton>(true);
            
            // The hex keeps the UI gold as its base colour, not whatever colour the outline had in
            // the prefab. SetObjectiveText tints the outline with it.
            hexColorOrig = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.gold;
            this.SetObjectiveText();
            // Only listed, unfinished objectives start visible with beacons. Others start inactive
            // and wait for OnObjectiveActivated to show them and create their beacons.
            if (objective.DisplayInObjectiveList && !objective.IsObjectiveFinished)
            {
                base.gameObject.SetActive(true);
                if (this.HUD != null)
                {
                    this.InitBeaconAndMarkers();
                }
            }
            else
            {
                base.gameObject.SetActive(false);
                if (this.HUD != null)
                {
                    // Subscribed only for rows that start hidden. The handler unsubscribes itself
                    // after its first match.
                    this.messageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage(this.OnObjectiveActivated));
                }
            }

            if (this.HUD != null)
            {
                // Every handler receives broadcasts for all objectives and must filter by GUID.
                // OnCombatGameDestroyed mirrors this list, so a new subscription here needs a
                // matching removal there.
                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage(this.OnObjectiveUpdated));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveFailed));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveSucceeded));
                // Turn activations, actor deaths and visibility changes all refresh every beacon
                // this row owns.
                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                
                this.messageCenter.AddSubscriber(MessageCenterMessageType.ObjectiveHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveHovered));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.ObjectiveUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveUnHovered));
                
                this.messageCenter.AddSubscriber(MessageCenterMessageType.ActorHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorHovered));
                this.messageCenter.AddSubscriber(MessageCenterMessageType.ActorUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorUnHovered));

                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(this.OnLanguageChanged));

                this.messageCenter.AddSubscriber(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(this.OnUnitSpawned));
            }

            // Captured after SetObjectiveText has applied the hex tint. Only the image fade uses
            // these colours; SVGs and texts fade toward the status colours. Zero-length arrays
            // simply skip their loops.
            ImageColorsOrig = new Color[ImagesToFade.Length];
            for (int i = 0; i < ImageColorsOrig.Length; i++)
            {
                ImageColorsOrig[i] = ImagesToFade[i].color;
            }
            SVGColorsOrig = new Color[SVGsToFade.Length];
            for (int i = 0; i < SVGColorsOrig.Length; i++)
            {
                SVGColorsOrig[i] = SVGsToFade[i].color;
            }
            TextColorsOrig = new Color[TextsToFade.Length];
            for (int i = 0; i < TextColorsOrig.Length; i++)
            {
                TextColorsOrig[i] = TextsToFade[i].color;
            }
        }

        /// <summary>
        /// Scans the objective's current targets for the spawned GUID and marks only the first
        /// match. It then refreshes every beacon, even when no target matched.
        /// </summary>
        private void OnUnitSpawned(MessageCenterMessage message) {
            UnitSpawnedMessage spawnedMessage = message as UnitSpawnedMessage;
            List<ICombatant> objTargets = this.Objective.GetTargetUnits();
            for (int i = 0; i < objTargets.Count; i++)
            {
                ICombatant actor = objTargets[i];
                if (actor.GUID == spawnedMessage.UnitSpawnedGuid) {
                    this.MarkCombatantWithBeacons(actor);
                    break;
                }
            }
            this.RefreshBeacons(null);
        }

        /// <summary>
        /// Must be called before a status change reaches the fade code, which reads these colours.
        /// </summary>
        public void SetStatusColors(Color succeeded, Color failed)
        {
            FailColor = failed;
            SucceedColor = succeeded;
        }

        /// <summary>
        /// Ignores its message argument, which is why Update and OnUnitSpawned call it with null.
        /// </summary>
        private void RefreshBeacons(MessageCenterMessage message)
        {
            if (this.inWorldBeacon != null)
            {
                this.inWorldBeacon.RefreshBeacon();
            }
            if (this.inWorldSuperMarker != null)
            {
                this.inWorldSuperMarker.RefreshBeacon();
            }
            for (int i = 0; i < this.inWorldMarkers.Count; i++)
            {
                this.inWorldMarkers[i].RefreshBeacon();
            }
        }

        /// <summary>
        /// Removes the same set of handlers that Init added, under the same HUD check. The new
        /// delegates compare equal to the added ones because delegate equality matches target and
        /// method.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            if (this.HUD != null)
            {
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage(this.OnObjectiveActivated));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage(this.OnObjectiveUpdated));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveFailed));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveSucceeded));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnActorDestroyed, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.RefreshBeacons));
                
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.ObjectiveHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveHovered));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.ObjectiveUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveUnHovered));
                
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.ActorHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorHovered));
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.ActorUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnActorUnHovered));

                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(this.OnLanguageChanged));

                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnUnitSpawned, new ReceiveMessageCenterMessage(this.OnUnitSpawned));
            }
        }

        /// <summary>
        /// Every row receives every objective-hover broadcast, and only the row whose objective
        /// GUID matches turns its highlight on.
        /// </summary>
        private void OnObjectiveHovered(MessageCenterMessage message) {
            ObjectiveHoveredMessage objMessage = message as ObjectiveHoveredMessage;
            if (objMessage.affectedObjectGuid == this.Objective.GUID) {
                IsObjectiveHovered = true;
            }
        }

        private void OnObjectiveUnHovered(MessageCenterMessage message) {
            ObjectiveUnHoveredMessage objMessage = message as ObjectiveUnHoveredMessage;
            if (objMessage.affectedObjectGuid == this.Objective.GUID) {
                IsObjectiveHovered = false;
            }
        }
        
        /// <summary>
        /// Turns a hover on one of this objective's target actors into an objective-hover
        /// broadcast. That broadcast comes back through OnObjectiveHovered to highlight this row.
        /// </summary>
        private void OnActorHovered(MessageCenterMessage message) {
            ActorHoveredMessage actorMessage = message as ActorHoveredMessage;
            if (objectiveTargets.Find(x => x.GUID == actorMessage.affectedObjectGuid) != null) {
                messageCenter.PublishMessage(new ObjectiveHoveredMessage(this.Objective.GUID));
            }
        }
        
        private void OnActorUnHovered(MessageCenterMessage message) {
            ActorUnHoveredMessage actorMessage = message as ActorUnHoveredMessage;
            if (objectiveTargets.Find(x => x.GUID == actorMessage.affectedObjectGuid) != null) {
                messageCenter.PublishMessage(new ObjectiveUnHoveredMessage(this.Objective.GUID));
            }
        }

        /// <summary>
        /// Re-resolves title and progress so they follow the new language.
        /// </summary>
        private void OnLanguageChanged(MessageCenterMessage message)
        {
            SetObjectiveText();
        }

        /// <summary>
        /// Runs every frame for a bound row. The first switch advances timed states, and the second
        /// applies the fade for whatever state results. On the frame a fade begins, the timer is 0,
        /// so alpha is 1.
        /// </summary>
        private void Update()
        {
            if (this.Objective == null)
            {
                return;
            }
            this.timeInCurrentState += Time.deltaTime;

            // Deactivating the GameObject stops Unity calling Update, so hidden or silently
            // completing rows stop ticking until something reactivates them.
            if (!this.Objective.DisplayInObjectiveList ||
                (this.Objective.IsCompletingSilently()))
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                // Visible rows refresh all their beacons every frame, in addition to the
                // message-driven refreshes.
                this.RefreshBeacons(null);
            }

            switch (this.state)
            {
                case ObjectiveState.Succeeded:
                    {
                        if (this.timeInCurrentState > this.DisplayTimeSucceeded)
                        {
                            this.SetState(ObjectiveState.SucceededFading);
                        }
                        break;
                    }
                case ObjectiveState.SucceededFading:
                    {
                        if (this.timeInCurrentState > this.FadeTimeSucceeded)
                        {
                            this.SetState(ObjectiveState.Off);
                        }
                        break;
                    }
                case ObjectiveState.Failed:
                    {
                        if (this.timeInCurrentState > this.DisplayTimeFailed)
                        {
                            this.SetState(ObjectiveState.FailedFading);
                        }
                        break;
                    }
                case ObjectiveState.FailedFading:
                    {
                        if (this.timeInCurrentState > FadeTimeFailed)
                        {
                            this.SetState(ObjectiveState.Off);
                        }
                        break;
                    }
            }

            switch (this.state)
            {
                case ObjectiveState.SucceededFading:
                    {
                        // This is the fraction of the fade elapsed. With FadeTimeSucceeded 2.5 at
                        // 1.25s, t is 0.5 and SmoothStep gives 0.5. SmoothStep clamps t, so alpha
                        // stays 0 past the end until the state moves to Off.
                        float timeIntoFade = this.timeInCurrentState / this.FadeTimeSucceeded;
                        this.SetAlphasSucceeded(Mathf.SmoothStep(1f, 0f, timeIntoFade));
                        break;
                    }
                case ObjectiveState.FailedFading:
                    {
                        float timeIntoFade = this.timeInCurrentState / this.FadeTimeFailed;
                        this.SetAlphasFailed(Mathf.SmoothStep(1f, 0f, timeIntoFade));
                        break;
                    }
            }
        }

        /// <summary>
        /// Images fade from their own captured colour to its transparent version. SVGs and texts
        /// are instead set to SucceedColor blended with a transparent copy. At alpha 0.5 they carry
        /// half of SucceedColor's alpha, and at 1 they show SucceedColor fully.
        /// </summary>
        private void SetAlphasSucceeded(float alpha)
        {
            Color noAlpha = SucceedColor;
            noAlpha.a = 0;

            for (int i = 0; i < ImagesToFade.Length; i++)
            {
                Color newColor = ImageColorsOrig[i];
                newColor.a = 0;
                ImagesToFade[i].color = Color.Lerp(newColor, ImageColorsOrig[i], alpha);
            }
            for (int i = 0; i < SVGsToFade.Length; i++)
            {
                SVGsToFade[i].color = Color.Lerp(noAlpha, SucceedColor, alpha); // we want to blend to fully colored as the objective completes
            }
            for (int i = 0; i < TextsToFade.Length; i++)
            {
                TextsToFade[i].color = Color.Lerp(noAlpha, SucceedColor, alpha); // we want to blend to fully colored as the objective completes
            }
        }

        /// <summary>
        /// Mirrors the success fade with FailColor. The Failed state itself does not call this with
        /// 1, so SVG and text tinting to FailColor first appears when FailedFading starts.
        /// </summary>
        private void SetAlphasFailed(float alpha)
        {
            Color noAlpha = FailColor;
            noAlpha.a = 0;

            for (int i = 0; i < ImagesToFade.Length; i++)
            {
                Color newColor = ImageColorsOrig[i];
                newColor.a = 0;
                ImagesToFade[i].color = Color.Lerp(newColor, ImageColorsOrig[i], alpha);
            }
            for (int i = 0; i < SVGsToFade.Length; i++)
            {
                SVGsToFade[i].color = Color.Lerp(noAlpha, FailColor, alpha);
            }
            for (int i = 0; i < TextsToFade.Length; i++)
            {
                TextsToFade[i].color = Color.Lerp(noAlpha, FailColor, alpha);
            }
        }

        /// <summary>
        /// Does nothing if the state is unchanged or there is no HUD. The timer reset and the list
        /// notification happen before the silent-completion check, so the list updates even when
        /// sound, visuals and beacon changes are skipped. In that case Update is what hides the
        /// row.
        /// </summary>
        private void SetState(ObjectiveState newState)
        {
            if (this.state == newState ||
                this.HUD == null)
            {
                return;
            }

            this.state = newState;
            this.timeInCurrentState = 0f;
            this.objectivesList.OnObjectiveUpdated();

            if (this.Objective.IsCompletingSilently())
            {
                return;
            }

            switch (newState)
            {
                // Visibility follows DisplayInObjectiveList, but beacons are created even for
                // unlisted objectives.
                case ObjectiveState.Shown:
                    {
                        base.gameObject.SetActive(this.Objective.DisplayInObjectiveList);
                        if (this.Objective.DisplayInObjectiveList)
                        {
                            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_objective_add);
                        }
                        this.InitBeaconAndMarkers();

                        break;
                    }
                // Every success effect, including beacon cleanup, is gated on the objective being
                // listed.
                case ObjectiveState.Succeeded:
                    {
                        if (this.Objective.DisplayInObjectiveList)
                        {
                            this.SetAlphasSucceeded(1f);
                            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_objective_done);
                            this.notify.Display();
                            this.CompleteBeaconAndMarkers();
                        }
                        break;
                    }
                case ObjectiveState.Failed:
                    {
                        // The failed pip is set whether or not the objective is listed. A later
                        // SetObjectiveText, for example from OnObjectiveUpdated or a language
                        // change, resets the pip through SetHexGraphic.
                        this.ObjectiveCheckedPip.vectorGraphics = this.ObjectiveFailedPip;
                        if (this.Objective.DisplayInObjectiveList)
                        {
                            this.HUD.PlayAudioEvent(AudioEventList_ui.ui_objective_fail);
                        }
                        // Beacons are cleaned up on failure regardless of listing. Only the sound
                        // is gated.
                        this.CompleteBeaconAndMarkers();
                        break;
                    }
                case ObjectiveState.Off:
                    {
                        // Hiding the row also stops its Update.
                        base.gameObject.SetActive(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Picks the prefab by whether the objective counts toward the primary contract.
        /// CompleteBeaconAndMarkers uses the same name as the pool key for the beacon and super
        /// marker it returns.
        /// </summary>
        private string BeaconName
        {
            get
            {
                if (!this.Objective.IsRequiredForPrimaryContractObjective)
                {
                    return CombatUXCreator.Instance.ObjectiveBeaconSecondaryName;
                }
                return CombatUXCreator.Instance.ObjectiveBeaconName;
            }
        }

        /// <summary>
        /// Called from the full Init for visible rows and from the Shown state. The beacon is taken
        /// from the pool. Marked targets come from the objective at call time, and their markers
        /// are appended to inWorldMarkers.
        /// </summary>
        private void InitBeaconAndMarkers()
        {
            if (this.Objective.useBeacon)
            {
                GameObject beaconObject = this.dataManager.PooledInstantiate(this.BeaconName, BattleTechResourceType.UIModulePrefabs, null, null, null);
                this.inWorldBeacon = beaconObject.GetComponent<ObjectiveBeacon>();
                this.inWorldBeacon.SetObjectiveBeacon(this.Objective, this.HUD);
            }
            if (this.Objective.markUnitsWith != ObjectiveMark.None)
            {
                this.objectiveTargets = this.Objective.GetTargetUnits();
                for (int i = 0; i < this.objectiveTargets.Count; i++)
                {
                    ICombatant actor = this.objectiveTargets[i];
                    MarkCombatantWithBeacons(actor);
                }
            }
        }

        /// <summary>
        /// Always adds a mini marker for the combatant. The first marked AbstractActor not on the
        /// local player's team also gets the single super marker. The return value is the last
        /// object instantiated: the super marker when one was created here, otherwise the mini
        /// marker.
        /// </summary>
        private GameObject MarkCombatantWithBeacons(ICombatant combatant) {
            GameObject markerObject = this.dataManager.PooledInstantiate(CombatUXCreator.Instance.MiniObjectiveBeaconName, BattleTechResourceType.UIModulePrefabs, null, null, null);
            ObjectiveBeacon inWorldMarker = markerObject.GetComponent<ObjectiveBeacon>();
            inWorldMarker.SetObjectiveMarker(this.Objective, combatant, this.HUD);
            this.inWorldMarkers.Add(inWorldMarker);

            if (this.inWorldSuperMarker == null &&
                combatant is AbstractActor &&
                combatant.team.GUID != combat.LocalPlayerTeamGuid)
            {
                markerObject = this.dataManager.PooledInstantiate(this.BeaconName, BattleTechResourceType.UIModulePrefabs, null, null, null);
                this.inWorldSuperMarker = markerObject.GetComponent<ObjectiveBeacon>();
                this.inWorldSuperMarker.SetObjectiveSuperMarker(this.Objective, this.HUD);
            }

            return markerObject;
        }

        /// <summary>
        /// Runs Cleanup on each beacon, then pools it under the same name it was spawned with. The
        /// fields and the marker list keep their references afterwards.
        /// </summary>
        private void CompleteBeaconAndMarkers()
        {
            if (this.inWorldBeacon != null)
            {
                this.inWorldBeacon.Cleanup();
                this.dataManager.PoolGameObject(this.BeaconName, this.inWorldBeacon.gameObject);
            }
            if (this.inWorldSuperMarker != null)
            {
                this.inWorldSuperMarker.Cleanup();
                this.dataManager.PoolGameObject(this.BeaconName, this.inWorldSuperMarker.gameObject);
            }
            for (int i = 0; i < this.inWorldMarkers.Count; i++)
            {
                this.inWorldMarkers[i].Cleanup();
                this.dataManager.PoolGameObject(CombatUXCreator.Instance.MiniObjectiveBeaconName, this.inWorldMarkers[i].gameObject);
            }
        }

        private void SetObjectiveText()
        {
            // The objective's title string is wrapped in a Text with no format arguments.
            this.SetTitleText(new Text(this.Objective.title, new object[0]));
            if (this.Objective.showProgress)
            {
                this.SetProgressText(this.Objective.GetProgressText());
            }
            else
            {
                this.SetProgressText(null);
            }
            // Primary-contract objectives get the primary hex look, and all others get the
            // secondary look.
            this.SetHexGraphic(this.Objective.IsRequiredForPrimaryContractObjective);
        }

        private void SetTitleText(Text title)
        {
            this.ObjectiveText.SetText(title);
        }

        /// <summary>
        /// A null or empty text hides the progress object. Otherwise the text is set and the object
        /// shown.
        /// </summary>
        private void SetProgressText(Text text)
        {
            if (!Text.IsNullOrEmpty(text))
            {
                this.ProgressText.SetText(text);
                this.ProgressText.gameObject.SetActive(true);
                return;
            }
            this.ProgressText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Primary rows tint the outline with hexColorOrig and use the primary icon. Secondary rows
        /// keep the same RGB with alpha 0, which hides the outline, and use the secondary icon.
        /// </summary>
        private void SetHexGraphic(bool isPrimary)
        {
            if (isPrimary)
            {
                UIHelpers.SetImageColor(this.HexOutline, hexColorOrig);
                this.ObjectiveCheckedPip.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveIconPrimary;
                return;
            }
            UIHelpers.SetImageColor(this.HexOutline, new Color(hexColorOrig.r, hexColorOrig.g, hexColorOrig.b, 0f));
            this.ObjectiveCheckedPip.vectorGraphics = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveIconSecondary;
        }

        /// <summary>
        /// On its first match it unsubscribes itself, so later activations are ignored. It
        /// refreshes the text, then enters Shown, which shows the row and creates its beacons.
        /// </summary>
        private void OnObjectiveActivated(MessageCenterMessage message)
        {
            ObjectiveActivated objectiveActivated = message as ObjectiveActivated;
            if (objectiveActivated.actingObjectGuid == this.ObjectiveGUID)
            {
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveActivated, new ReceiveMessageCenterMessage(this.OnObjectiveActivated));
                this.SetObjectiveText();
                this.SetState(ObjectiveState.Shown);
            }
        }

        /// <summary>
        /// Messages for other objectives are ignored. Text is refreshed only for listed objectives.
        /// </summary>
        public void OnObjectiveUpdated(MessageCenterMessage message)
        {
            ObjectiveUpdated objectiveUpdated = message as ObjectiveUpdated;
            if (objectiveUpdated.actingObjectGuid == this.ObjectiveGUID)
            {
                // An Active status forces the entry visible. Any other status leaves its active
                // state alone.
                if (!this.Objective.DisplayInObjectiveList)
                {
                    base.gameObject.SetActive(false);
                    return;
                }
                if (this.Objective.CurrentObjectiveStatus == ObjectiveStatus.Active)
                {
                    base.gameObject.SetActive(true);
                }
                this.SetObjectiveText();
            }
        }

        /// <summary>
        /// Unsubscribes after its first match. SetState also ignores a repeated Failed.
        /// </summary>
        public void OnObjectiveFailed(MessageCenterMessage message)
        {
            ObjectiveFailed objectiveFailed = message as ObjectiveFailed;
            if (objectiveFailed.ObjectiveGuid == this.ObjectiveGUID)
            {
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveFailed, new ReceiveMessageCenterMessage(this.OnObjectiveFailed));
                this.SetState(ObjectiveState.Failed);
            }
        }

        /// <summary>
        /// Unsubscribes after its first match, then starts the timed success display.
        /// </summary>
        public void OnObjectiveSucceeded(MessageCenterMessage message)
        {
            ObjectiveSucceeded objectiveSucceeded = message as ObjectiveSucceeded;
            if (objectiveSucceeded.ObjectiveGuid == this.ObjectiveGUID)
            {
                this.messageCenter.RemoveSubscriber(MessageCenterMessageType.OnObjectiveSucceeded, new ReceiveMessageCenterMessage(this.OnObjectiveSucceeded));
                this.SetState(ObjectiveState.Succeeded);
            }
        }

        /// <summary>
        /// A unit-marking objective moves the camera to the average unit position. If no average is
        /// available, the camera stays put, because the beacon branch is an else-if.
        /// </summary>
        public void OnClick()
        {
            if (this.Objective.markUnitsWith != ObjectiveMark.None)
            {
                Vector3? averageUnitPosition = this.Objective.GetAverageUnitPosition(true, false);
                if (averageUnitPosition.HasValue)
                {
                    CameraControl.Instance.SetMovingToGroundPos(averageUnitPosition.Value, 0.95f);
                    return;
                }
            }
            else if (this.Objective.useBeacon)
            {
                CameraControl.Instance.SetMovingToGroundPos(this.Objective.GetBeaconPosition(), 0.95f);
            }
        }

        /// <summary>
        /// Defaults to true. Only the title-only Init can change it.
        /// </summary>
        bool useOnPointerFunctionality = true;
        /// <summary>
        /// Only left clicks move the camera.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) {
            if (!useOnPointerFunctionality)
                return;

            if (eventData.button == PointerEventData.InputButton.Left)
            {
                this.OnClick();
            }
        }

        /// <summary>
        /// Rather than setting the highlight directly, this publishes a message, so the highlight
        /// goes through the same path as actor hover.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData) {
            if (!useOnPointerFunctionality)
                return;

            if (messageCenter != null) {
                messageCenter.PublishMessage(new ObjectiveHoveredMessage(this.Objective.GUID));
            }
        }
        /// <summary>
        /// Publishes the un-hover message for this objective, which clears the highlight through
        /// OnObjectiveUnHovered. Nothing is sent when messageCenter is null.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData) {
            if (!useOnPointerFunctionality)
                return;

            if (messageCenter != null) {
                messageCenter.PublishMessage(new ObjectiveUnHoveredMessage(this.Objective.GUID));
            }
        }
    }
}
