/*
 * Draws an arrow on the screen edge that points toward an objective target outside the camera
 * view, either a combatant or a beacon. One of the two Init overloads picks the target and mode.
 * Both then call InitComplete, which links the HUD's message center, sets the icon and color,
 * starts the indicator hidden and subscribes to hover messages until OnDestroy. Each frame Update
 * decides visibility and button state, then places the arrow where the line from screen center
 * toward the target's projected point meets the screen edge. Hover is shared through messages
 * keyed by the objective GUID, so every indicator for that objective highlights together. Clicking
 * pans the camera to the target.
 */
using BattleTech.Framework;
using ZENVORIA.Util;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_screenEdgeIndicator")]
    public class CombatHUDScreenEdgeIndicator : UIModule, IUIRefreshable, IPointerEnterHandler, IPointerExitHandler
    {
        private CombatHUD HUD;

        private MessageCenter messageCenter;

        private RectTransform rectTransform;

        public SVGImporter.SVGImage icon;

        public HBSDOTweenButton button;

        private AbstractActor actor;

        /// <summary>
        /// Stays NotSet until an Init overload runs; in that mode targetPosition falls back to
        /// Vector3.zero.
        /// </summary>
        private Mode mode;

        public ICombatant Combatant
        { get; private set; }

        public ObjectiveBeacon Beacon
        { get; private set; }

        public ObjectiveGameLogic Objective
        { get; private set; }

        public bool IsHovered
        { get; set; }

        /// <summary>
        /// Resolves the world position to track: the beacon's transform or the combatant's current
        /// position, depending on mode.
        /// </summary>
        private Vector3 targetPosition
        {
            get
            {
                switch (mode)
                {
                    case Mode.Beacon: return Beacon.transform.position;
                    case Mode.Combatant: return Combatant.CurrentPosition;
                }

                return Vector3.zero;
            }
        }

        /// <summary>
        /// Checks run in order and the first failing one hides the indicator.
        /// </summary>
        private bool ShouldBeVisible
        {
            get
            {
                //if the target desgination is onscreen, why bother drawing an indicator?
                if (CameraControl.Instance.IsOnScreen(targetPosition)) { return false; }

                // actor is null for combatants that are not AbstractActors, so for them only the
                // death check applies.
                if (mode == Mode.Combatant)
                {
                    //don't show dead combatants
                    if (Combatant.IsDead) { return false; }

                    //and don't show indicators for enemies the player cannot see
                    if (actor != null && HUD.Combat.LocalPlayerTeam.VisibilityToTarget(actor) == VisibilityLevel.None) { return false; }
                }

                //or destroyed/deactivated beacons
                if (mode == Mode.Beacon && !Beacon.gameObject.activeSelf) { return false; }

                //don't show anything when we're attacking
                if (HUD.Combat.StackManager.GetAnyAttackSequence() != null) { return false; }

                return true;
            }
        }

        protected override void Update()
        {
            base.Update();
            UpdateVisibility();

            // While Unavailable the projection math is skipped, so a hidden indicator keeps its
            // last placement.
            if (button.BaseState != ButtonState.Unavailable)
            {
                UpdatePosition();
            }
        }

        private void UpdateVisibility()
        {
            if (ShouldBeVisible)
            {
                // Hover matters only for a visible indicator: highlighted when hovered, otherwise
                // enabled.
                if(IsHovered)
                {
                    button.SetState(ButtonState.Highlighted);
                }
                else
                {
                    button.SetState(ButtonState.Enabled);
                }
            }
            else
            {
                button.SetState(ButtonState.Unavailable);
            }
        }

        private void UpdatePosition()
        {
            //adjust for pivot centering
            var halfWidth = icon.rectTransform.sizeDelta.x * 0.5f;
            // The half sizes push the icon inward from its edge anchor so the whole icon stays on
            // screen.
            var halfHeight = icon.rectTransform.sizeDelta.y * 0.5f;

            //camera math
            float screenCenterX = Screen.width * 0.5f;
            float screenCenterY = Screen.height * 0.5f;

            Vector3 screenPoint = CameraControl.Instance.WorldToScreenPoint(targetPosition);
            // Depth is dropped so the offset from screen center is a pure 2D vector.
            screenPoint.z = 0.0f;

            Vector3 centerScreen = new Vector3(screenCenterX, screenCenterY, 0.0f);
            Vector3 screenVec = screenPoint - centerScreen;

            // This is the slope of the screen diagonal, 540/960 = 0.5625 at 1920x1080. A steeper
            // offset leaves through the top or bottom edge, a shallower one through a side; for
            // example, (100, 200) has slope 2 and goes to the top or bottom.
            float screenRatio = screenCenterY / screenCenterX;

            //is target out of screen vertically or horizontally?
            if (Mathf.Abs(screenVec.y / screenVec.x) > screenRatio)
            {
                //flip vertically when the target is behind the camera
                if (screenVec.y > 0.0f && Vector3.Dot(targetPosition - CameraControl.Instance.transform.position, CameraControl.Instance.transform.forward) < 0)
                {
                    // Only upward offsets are flipped, so a target behind the camera is placed on
                    // the bottom edge.
                    screenVec.y *= -1;
                }

                //find the distance the arrow canvas position must be moved to touch the edge of the screen.
                float xTouchMultiplyer = Mathf.Abs(screenCenterY / screenVec.y);
                // Scaling makes |y| equal half the screen height; at 1920x1080, (100, 200) times
                // 540/200 = 2.7 gives (270, 540).
                screenVec *= xTouchMultiplyer;
                float normalScreenPositionXY = screenVec.x / (screenCenterX * 2.0f);
                // Converts x to a 0..1 anchor, for example 270/1920 + 0.5 ≈ 0.64.
                normalScreenPositionXY += 0.5f;

                if (screenVec.y > 0.0f)
                {
                    rectTransform.anchorMin = new Vector2(normalScreenPositionXY, 1.0f);
                    rectTransform.anchorMax = new Vector2(normalScreenPositionXY, 1.0f);
                    // On the top edge the arrow is rotated 180 degrees and offset down by half its
                    // height; on the bottom edge it has no rotation and is offset up.
                    rectTransform.rotation = Quaternion.Euler(0.0f, 0.0f, 180.0f);

                    rectTransform.anchoredPosition3D = new Vector3(0.0f, -halfHeight, 0.0f);
                }
                else
                {
                    if (normalScreenPositionXY < 0.5f)
                    {
                        // On the bottom edge the arrow is kept out of a central dead zone. With a
                        // ratio of 0.7, 0.45 becomes min(0.45, 0.3) = 0.3 and 0.6 becomes max(0.6,
                        // 0.7) = 0.7.
                        normalScreenPositionXY = Mathf.Min(normalScreenPositionXY, 1.0f - uiManager.UILookAndColorConstants.BottomScreenDeadZoneRatio);
                    }
                    else
                    {
                        normalScreenPositionXY = Mathf.Max(normalScreenPositionXY, uiManager.UILookAndColorConstants.BottomScreenDeadZoneRatio);
                    }

                    rectTransform.anchorMin = new Vector2(normalScreenPositionXY, 0.0f);
                    rectTransform.anchorMax = new Vector2(normalScreenPositionXY, 0.0f);
                    rectTransform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

                    rectTransform.anchoredPosition3D = new Vector3(0.0f, halfHeight, 0.0f);
                }
            }
            else
            {
                //find the distance the arrow canvas position must be moved to touch the edge of the screen.
                float yTouchMultiplyer = Mathf.Abs(screenCenterX / screenVec.x);
                // Side-edge case: |x| is scaled to half the width. (400, 100) at 1920x1080 becomes
                // (960, 240), and 240/1080 + 0.5 ≈ 0.72 is the vertical anchor.
                screenVec *= yTouchMultiplyer;
                float normalScreenPositionYX = screenVec.y / (screenCenterY * 2.0f);
                normalScreenPositionYX += 0.5f;

                if (screenVec.x > 0.0f)
                {
                    rectTransform.anchorMin = new Vector2(1.0f, normalScreenPositionYX);
                    rectTransform.anchorMax = new Vector2(1.0f, normalScreenPositionYX);
                    // The right edge uses a 90 degree rotation and the left edge 270, each offset
                    // inward by half the icon width.
                    rectTransform.rotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);

                    rectTransform.anchoredPosition3D = new Vector3(-halfWidth, 0.0f, 0.0f);
                }
                else
                {
                    rectTransform.anchorMin = new Vector2(0.0f, normalScreenPositionYX);
                    rectTransform.anchorMax = new Vector2(0.0f, normalScreenPositionYX);
                    rectTransform.rotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);

                    rectTransform.anchoredPosition3D = new Vector3(halfWidth, 0.0f, 0.0f);
                }
            }
        }

        public void OnClicked()
        {
            CameraControl.Instance.SetMovingToGroundPos(targetPosition, 0.95f);
        }

        public void Init(CombatHUD hud, ObjectiveGameLogic objective, ICombatant combatant, SVGImporter.SVGAsset icon)
        {
            Combatant = combatant;
            // A combatant that is not an AbstractActor leaves actor null, which skips the team
            // visibility check.
            actor = combatant as AbstractActor;
            mode = Mode.Combatant;

            InitComplete(hud, objective, icon);
        }

        public void Init(CombatHUD hud, ObjectiveGameLogic objective, ObjectiveBeacon beacon, SVGImporter.SVGAsset icon)
        {
            Beacon = beacon;
            mode = Mode.Beacon;

            InitComplete(hud, objective, icon);
        }

        private void InitComplete(CombatHUD hud, ObjectiveGameLogic objective, SVGImporter.SVGAsset icon)
        {
            HUD = hud;
            messageCenter = HUD.Combat.MessageCenter;
            this.Objective = objective;

            this.icon.vectorGraphics = icon;

            // UpdatePosition sets anchors on this, so the indicator must sit on a RectTransform.
            rectTransform = transform as RectTransform;

            RefreshColor();
            // Starts hidden; the first Update decides whether to show it.
            button.SetState(ButtonState.Unavailable, true);

            // OnDestroy removes both subscriptions.
            SubscribeMessages(true);
        }
        
        private void SubscribeMessages(bool subscribe)
        {
            messageCenter.Subscribe(MessageCenterMessageType.ObjectiveHoveredMessage, OnObjectiveHovered, subscribe);
            messageCenter.Subscribe(MessageCenterMessageType.ObjectiveUnHoveredMessage, OnObjectiveUnHovered, subscribe);
        }

        private void OnObjectiveHovered(MessageCenterMessage message)
        {
            if (Objective == null) return;

            var objectiveMessage = message as ObjectiveHoveredMessage;

            // Hover state changes only through these messages, so the publishing indicator and any
            // others with the same objective GUID all update together.
            if (objectiveMessage.affectedObjectGuid == Objective.GUID)
            {
                IsHovered = true;
            }
        }
        private void OnObjectiveUnHovered(MessageCenterMessage message)
        {
            if (Objective == null) return;

            var objectiveMessage = message as ObjectiveUnHoveredMessage;

            if (objectiveMessage.affectedObjectGuid == Objective.GUID)
            {
                IsHovered = false;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SubscribeMessages(false);
        }

        public void RefreshColor()
        {
            // The tint comes from the objective, so a beacon and a combatant tied to the same
            // objective show the same color.
            icon.color = ObjectiveBeacon.GetObjectiveColor(Objective);
        }

        public void RefreshUIColors()
        {
            RefreshColor();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Reads Objective.GUID, so it relies on Init having been given an objective.
            messageCenter.PublishMessage(new ObjectiveHoveredMessage(Objective.GUID));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            messageCenter.PublishMessage(new ObjectiveUnHoveredMessage(Objective.GUID));
        }

        private enum Mode
        {
            NotSet,
            Beacon,
            Combatant
        }
    }
}
