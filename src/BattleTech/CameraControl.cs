using System.Collections.Generic;
using ZENVORIA;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech
{
    /// <summary>
    /// The combat camera. While a camera sequence is active on the stack, the camera takes that
    /// sequence's pose every frame. Otherwise the player controls it: it looks down at a focal point
    /// on the ground from CurrentHeight, at the default angle, and can glide to a ground position.
    /// The Show*Cam methods build the sequences that other sequences attach with SetCamera.
    /// </summary>
    public class CameraControl : SceneSingletonBehavior<CameraControl>
    {
        public enum CameraState
        {
            PlayerControlled,
            Sequence,
            DebugControlled,
        }

        public static readonly ILog cameraLogger = Logger.GetLogger("CombatLog.Camera", LogLevel.Warning);

        /// <summary>While set, another behaviour (the debug fly camera) moves the camera and this one keeps off.</summary>
        public bool DEBUG_TakeCompleteControl;

        public bool IsInTutorialMode { get; set; }

        public bool IsPanToNewContactSuppressed { get; set; }

        /// <summary>Screen visibility of the combat view: 0 black, 1 fully shown. Camera sequences fade it.</summary>
        public float Fade { get; set; } = 1f;

        /// <summary>Height of the camera above its focal point while the player controls it.</summary>
        public float CurrentHeight { get; private set; } = 150f;

        private Camera mainCamera;
        private Vector3 focalPoint;
        private float yaw;
        private Vector3? movingToGroundPos;
        private float moveLerp;
        private bool initialized;
        private Vector3 rotateMouseStart;
        private float rotateYawStart;
        private readonly List<ICombatant> targets = new List<ICombatant>();
        private float shakeStrength;
        private float shakeDuration;
        private float shakeTimeLeft;
        private Vector3 shakeOffset;

        private CombatGameState Combat
        {
            get { return UnityGameInstance.BattleTechGame != null ? UnityGameInstance.BattleTechGame.Combat : null; }
        }

        private CombatCameraConstantsDef Constants
        {
            get { return Combat.Constants.CameraConstants; }
        }

        public CameraState State
        {
            get
            {
                if (DEBUG_TakeCompleteControl)
                {
                    return CameraState.DebugControlled;
                }
                return GetCameraSequence() != null ? CameraState.Sequence : CameraState.PlayerControlled;
            }
        }

        public float FOV
        {
            get { Camera cam = GetMainCamera(); return cam != null ? cam.fieldOfView : 60f; }
            set { Camera cam = GetMainCamera(); if (cam != null) cam.fieldOfView = value; }
        }

        public Vector3 CameraPos
        {
            get { return transform.position; }
        }

        public Quaternion CameraRot
        {
            get { return transform.rotation; }
        }

        public float MinTerrainHeight
        {
            get { return Constants.MinHeightAboveTerrain; }
        }

        public float MaxTerrainHeight
        {
            get { return Constants.MaxHeightAboveTerrain; }
        }

        public IList<ICombatant> Targets
        {
            get { return targets; }
        }

        /// <summary>Where the mouse points on the ground: the view ray met with the terrain height.</summary>
        public Vector3 ScreenToGroundPosition
        {
            get
            {
                Camera cam = GetMainCamera();
                if (cam == null)
                {
                    return focalPoint;
                }
                Ray ray = cam.ScreenPointToRay(Input.mousePosition);
                // Meets the ray with the ground height found at the last hit, a few times over, so
                // the point settles on the terrain under the ray.
                float groundY = GroundHeight(focalPoint);
                Vector3 hit = focalPoint;
                for (int i = 0; i < 4; i++)
                {
                    if (Mathf.Abs(ray.direction.y) < 0.0001f)
                    {
                        break;
                    }
                    float t = (groundY - ray.origin.y) / ray.direction.y;
                    if (t < 0f)
                    {
                        break;
                    }
                    hit = ray.origin + ray.direction * t;
                    groundY = GroundHeight(hit);
                }
                hit.y = GroundHeight(hit);
                return hit;
            }
        }

        public Camera GetMainCamera()
        {
            if (mainCamera == null)
            {
                mainCamera = GetComponentInChildren<Camera>();
                if (mainCamera == null)
                {
                    mainCamera = Camera.main;
                }
            }
            return mainCamera;
        }

        /// <summary>The camera sequence now driving the camera, or null when the player has it.</summary>
        public CameraSequence GetCameraSequence()
        {
            CombatGameState combat = Combat;
            return combat != null && combat.StackManager != null ? combat.StackManager.GetCameraSequence() : null;
        }

        public Vector3 WorldToScreenPoint(Vector3 worldPos)
        {
            Camera cam = GetMainCamera();
            return cam != null ? cam.WorldToScreenPoint(worldPos) : Vector3.zero;
        }

        public bool IsBehindCamera(Vector3 worldPos)
        {
            return Vector3.Dot(worldPos - transform.position, transform.forward) < 0f;
        }

        public bool IsOnScreen(Vector3 worldPos)
        {
            if (IsBehindCamera(worldPos))
            {
                return false;
            }
            Vector3 screen = WorldToScreenPoint(worldPos);
            return screen.x >= 0f && screen.x <= Screen.width && screen.y >= 0f && screen.y <= Screen.height;
        }

        /// <summary>Ground height at pos. True when pos is at least the minimum camera height above it.</summary>
        public bool CheckMinHeight(Vector3 pos, out float minHeight)
        {
            minHeight = GroundHeight(pos);
            return pos.y >= minHeight + (Combat != null ? Constants.MinHeightAboveTerrain : 0f);
        }

        public float GetCameraDelayForMessageNature(FloatieMessage.MessageNature nature)
        {
            CombatCameraConstantsDef cc = Constants;
            switch (nature)
            {
                case FloatieMessage.MessageNature.Death:
                    return cc.CamDelayDeath;
                case FloatieMessage.MessageNature.Fall:
                    return cc.CamDelayFall;
                case FloatieMessage.MessageNature.LocationDestroyed:
                    return cc.CamDelayLocationDestroyed;
                case FloatieMessage.MessageNature.CriticalHit:
                    return cc.CamDelayCriticalHit;
                case FloatieMessage.MessageNature.ComponentDestroyed:
                    return cc.CamDelayComponentDestroyed;
                case FloatieMessage.MessageNature.PilotInjury:
                    return cc.CamDelayPilotInjured;
                case FloatieMessage.MessageNature.Inspiration:
                    return cc.CamDelayPilotInspired;
                default:
                    return cc.CamDelayMiscInfo;
            }
        }

        #region player control

        /// <summary>Glides the focal point to pos; lerp is the share of the way covered each tenth of a second.</summary>
        public void SetMovingToGroundPos(Vector3 pos, float lerp)
        {
            if (State == CameraState.PlayerControlled)
            {
                ForceMovingToGroundPos(pos, lerp);
            }
        }

        /// <summary>As SetMovingToGroundPos, also while a sequence holds the camera; the glide starts once it ends.</summary>
        public void ForceMovingToGroundPos(Vector3 pos, float lerp)
        {
            movingToGroundPos = pos;
            moveLerp = Mathf.Clamp01(lerp);
        }

        /// <summary>
        /// Frames the local player's units from the default height, at the start of a battle; that ends the encounter's
        /// intro.
        /// </summary>
        public void InitialCameraZoom()
        {
            CombatGameState combat = Combat;
            if (combat == null || combat.LocalPlayerTeam == null)
            {
                return;
            }
            Vector3 center = Vector3.zero;
            int count = 0;
            foreach (AbstractActor unit in combat.LocalPlayerTeam.units)
            {
                if (!unit.IsDead)
                {
                    center += unit.CurrentPosition;
                    count++;
                }
            }
            if (count > 0)
            {
                CurrentHeight = Mathf.Lerp(MinTerrainHeight, MaxTerrainHeight, 0.5f);
                focalPoint = center / count;
                movingToGroundPos = null;
                ApplyPlayerPose();
            }
            combat.MessageCenter.PublishMessage(new EncounterIntroCompleteMessage());
        }

        public void ProcessMiddleClick(Vector3 worldPos)
        {
            SetMovingToGroundPos(worldPos, 0.95f);
        }

        /// <summary>Starts a turn of the camera round its focal point; ProcessRightHold continues it.</summary>
        public void ProcessRightClick(Vector3 worldPos)
        {
            rotateMouseStart = Input.mousePosition;
            rotateYawStart = yaw;
        }

        public void ProcessRightHold()
        {
            if (State != CameraState.PlayerControlled || Combat == null)
            {
                return;
            }
            float dx = Input.mousePosition.x - rotateMouseStart.x;
            yaw = rotateYawStart + dx / Mathf.Max(1, Screen.width) * Constants.RotationSpeed;
        }

        public void SetTarget(ICombatant target, bool moveToTarget)
        {
            targets.Clear();
            if (target != null)
            {
                targets.Add(target);
                if (moveToTarget)
                {
                    SetMovingToGroundPos(target.CurrentPosition, 0.95f);
                }
            }
        }

        public void SetTargets(List<ICombatant> newTargets)
        {
            targets.Clear();
            if (newTargets != null)
            {
                targets.AddRange(newTargets);
            }
        }

        public void ClearTargets()
        {
            targets.Clear();
        }

        /// <summary>Shakes the camera; the strength falls off with the camera's distance from the source.</summary>
        public void AddCameraShake(float strength, float duration, Vector3 sourcePos)
        {
            float distance = Vector3.Distance(transform.position, sourcePos);
            float scaled = strength / (1f + distance / 100f);
            if (scaled * Mathf.Max(duration, 0f) >= shakeStrength * shakeTimeLeft)
            {
                shakeStrength = scaled;
                shakeDuration = Mathf.Max(duration, 0.01f);
                shakeTimeLeft = shakeDuration;
            }
        }

        #endregion

        #region camera sequences

        public CameraSequence ShowFocalCamAtHeight(Vector3 focalPosition, float height, float distance, float time)
        {
            return MakeSequence(null, FocalPose(focalPosition, height, distance, FlatForward()), time, CameraMovementType.Default, false);
        }

        /// <summary>Looks at the point from a random side, between the two distances.</summary>
        public CameraSequence ShowRandomizedFocalCam(Vector3 focalPosition, float minDistance, float maxDistance, float time)
        {
            float distance = Random.Range(minDistance, maxDistance);
            Vector3 direction = Quaternion.Euler(0f, Random.Range(-60f, 60f), 0f) * FlatForward();
            return MakeSequence(null, FocalPose(focalPosition, distance * 0.5f, distance, direction), time, CameraMovementType.Default, false);
        }

        public CameraSequence ShowSensorLockCam(ICombatant target, float time)
        {
            return MakeSequence(target, TargetPose(target), time, CameraMovementType.Default, false);
        }

        public CameraSequence ShowDeathCam(ICombatant target, bool skippable)
        {
            return MakeSequence(target, TargetPose(target), Constants.TargetCamTime, CameraMovementType.Default, skippable);
        }

        /// <summary>Frames a move from start to end, beginning once the tracked sequence is on top of the stack.</summary>
        public CameraSequence ShowMovementCam(Vector3 start, Vector3 end, IStackSequence trackedSequence)
        {
            CombatCameraConstantsDef cc = Constants;
            float distance = Mathf.Max(Vector3.Distance(start, end) * cc.FramingZoomMultiplier, cc.MinDistToFocalPoint);
            Vector3 direction = end - start;
            direction.y = 0f;
            List<PositionAndRotation> waypoints = new List<PositionAndRotation>
            {
                FocalPose((start + end) * 0.5f, Mathf.Max(CurrentHeight, distance * 0.5f), distance, direction.sqrMagnitude > 0.01f ? direction.normalized : FlatForward())
            };
            return new CameraSequence(null, Combat, waypoints, cc.MovementCamTime, CameraMovementType.SlowStart, false, false, trackedSequence, Combat.StackManager);
        }

        /// <summary>Follows the actor over the ground while it moves to finalPos; sprints are followed more tightly.</summary>
        public CameraSequence ShowGroundCamForMovement(AbstractActor actor, Vector3 finalPos, bool isDisplacement = false, bool isSprinting = false, ICombatant meleeTarget = null)
        {
            CombatCameraConstantsDef cc = Constants;
            float minDist = cc.FollowCamIdealHeight * cc.FollowCamMinDistMult;
            float maxDist = cc.FollowCamIdealHeight * cc.FollowCamMaxDistMult;
            if (meleeTarget != null)
            {
                maxDist = Mathf.Max(minDist, Mathf.Min(maxDist, Vector3.Distance(actor.CurrentPosition, meleeTarget.CurrentPosition) + minDist));
            }
            float timeFactor = isSprinting || isDisplacement ? cc.FollowCamTime * 0.5f : cc.FollowCamTime;
            PositionAndRotation start = new PositionAndRotation(transform.position, transform.rotation, FOV);
            return new FollowActorCameraSequence(actor, start, cc.FollowCamGroundMin, cc.FollowCamIdealHeight, minDist, maxDist, timeFactor);
        }

        public CameraSequence ShowGroundCamForSelfMovement(AbstractActor actor)
        {
            return ShowGroundCamForMovement(actor, actor.CurrentPosition);
        }

        /// <summary>Looks across the line between attacker and target from the side.</summary>
        public CameraSequence ShowMeleeCam(Vector3 attackerPos, Vector3 targetPos, float heightMultiplier = 1f, float timeMultiplier = 1f)
        {
            CombatCameraConstantsDef cc = Constants;
            Vector3 line = targetPos - attackerPos;
            line.y = 0f;
            Vector3 side = line.sqrMagnitude > 0.01f ? Vector3.Cross(Vector3.up, line.normalized) : -FlatForward();
            float distance = Mathf.Max(line.magnitude * cc.FramingZoomMultiplier, cc.MinDistToFocalPoint);
            PositionAndRotation pose = FocalPose((attackerPos + targetPos) * 0.5f, cc.MeleeAttackCamMinHeight * heightMultiplier, distance, -side);
            return MakeSequence(null, pose, cc.ShowAttackCamTime * timeMultiplier, CameraMovementType.Default, false);
        }

        /// <summary>Frames all the points; a focalDistance above 0 sets the distance instead of the spread.</summary>
        public CameraSequence ShowMultiplePositionsCam(List<Vector3> positions, float time, bool skippable, float focalDistance = -1f)
        {
            CombatCameraConstantsDef cc = Constants;
            Vector3 center = Vector3.zero;
            foreach (Vector3 p in positions)
            {
                center += p;
            }
            center /= Mathf.Max(1, positions.Count);
            float radius = 0f;
            foreach (Vector3 p in positions)
            {
                radius = Mathf.Max(radius, Vector3.Distance(center, p));
            }
            float distance = focalDistance > 0f ? focalDistance : Mathf.Max(radius * 2f * cc.FramingZoomMultiplier, cc.MinDistToFocalPoint);
            return MakeSequence(null, FocalPose(center, distance * 0.5f, distance, FlatForward()), time, CameraMovementType.Default, skippable);
        }

        private CameraSequence MakeSequence(ICombatant target, PositionAndRotation pose, float time, CameraMovementType moveType, bool skippable)
        {
            List<PositionAndRotation> waypoints = new List<PositionAndRotation> { pose };
            return new CameraSequence(target, Combat, waypoints, Mathf.Max(time, 0.01f), moveType, skippable);
        }

        /// <summary>Camera at distance behind the focal point along direction, height above it (kept over the ground), looking at it.</summary>
        private PositionAndRotation FocalPose(Vector3 focal, float height, float distance, Vector3 direction)
        {
            Vector3 camPos = focal - direction.normalized * distance + Vector3.up * height;
            float ground;
            CheckMinHeight(camPos, out ground);
            camPos.y = Mathf.Max(camPos.y, ground + Constants.MinHeightAboveTerrain);
            Vector3 look = focal - camPos;
            return new PositionAndRotation(camPos, look.sqrMagnitude > 0.0001f ? Quaternion.LookRotation(look) : transform.rotation, Combat.Constants);
        }

        /// <summary>Behind, beside and above the target as the target-camera multipliers say, seen from the current view direction.</summary>
        private PositionAndRotation TargetPose(ICombatant target)
        {
            CombatCameraConstantsDef cc = Constants;
            Vector3 forward = FlatForward();
            Vector3 right = Vector3.Cross(Vector3.up, forward);
            Vector3 focal = target.CurrentPosition;
            Vector3 camPos = focal - forward * cc.TargetCamPosMultiplierBack + right * cc.TargetCamPosMultiplierSide;
            Vector3 offset = camPos - focal;
            return FocalPose(focal, cc.TargetCamPosMultiplierHeight, offset.magnitude, -offset);
        }

        private Vector3 FlatForward()
        {
            Vector3 forward = transform.forward;
            forward.y = 0f;
            return forward.sqrMagnitude > 0.0001f ? forward.normalized : Vector3.forward;
        }

        #endregion

        private float GroundHeight(Vector3 pos)
        {
            CombatGameState combat = Combat;
            return combat != null && combat.MapMetaData != null ? combat.MapMetaData.GetLerpedHeightAt(pos) : 0f;
        }

        /// <summary>Takes the saved pose after a load, or else keeps the scene's pose; the focal point lies ahead of it.</summary>
        private void Initialize(CombatGameState combat)
        {
            initialized = true;
            if (combat.WasFromSave)
            {
                transform.position = combat.CombatCamPos;
                transform.rotation = combat.CombatCamRot;
            }
            yaw = transform.rotation.eulerAngles.y;
            float pitch = Mathf.Max(Constants.DefaultAngle, 1f);
            CurrentHeight = Mathf.Clamp(transform.position.y - GroundHeight(transform.position), MinTerrainHeight, Mathf.Max(MinTerrainHeight, MaxTerrainHeight));
            focalPoint = transform.position + FlatForward() * (CurrentHeight / Mathf.Tan(pitch * Mathf.Deg2Rad));
            focalPoint.y = GroundHeight(focalPoint);
        }

        private void ApplyPlayerPose()
        {
            float pitch = Mathf.Clamp(Constants.DefaultAngle, Mathf.Max(Constants.MinAngle, 1f), Mathf.Max(Constants.MaxAngle, 1f));
            Quaternion rotation = Quaternion.Euler(pitch, yaw, 0f);
            float distance = CurrentHeight / Mathf.Sin(pitch * Mathf.Deg2Rad);
            transform.rotation = rotation;
            transform.position = focalPoint - rotation * Vector3.forward * distance;
        }

        private void LateUpdate()
        {
            CombatGameState combat = Combat;
            if (combat == null || DEBUG_TakeCompleteControl)
            {
                return;
            }
            if (!initialized)
            {
                Initialize(combat);
            }
            transform.position -= shakeOffset;
            CameraSequence sequence = GetCameraSequence();
            if (sequence != null)
            {
                transform.position = sequence.Position;
                transform.rotation = sequence.Rotation;
                FOV = sequence.FOV;
                yaw = transform.rotation.eulerAngles.y;
            }
            else
            {
                if (movingToGroundPos.HasValue)
                {
                    float t = 1f - Mathf.Pow(1f - moveLerp, Time.deltaTime * 10f);
                    focalPoint = Vector3.Lerp(focalPoint, movingToGroundPos.Value, t);
                    if (Vector3.Distance(focalPoint, movingToGroundPos.Value) < 0.1f)
                    {
                        focalPoint = movingToGroundPos.Value;
                        movingToGroundPos = null;
                    }
                }
                ApplyPlayerPose();
            }
            shakeOffset = Vector3.zero;
            if (shakeTimeLeft > 0f)
            {
                shakeTimeLeft -= Time.deltaTime;
                shakeOffset = Random.insideUnitSphere * shakeStrength * Mathf.Clamp01(shakeTimeLeft / shakeDuration);
                transform.position += shakeOffset;
            }
        }
    }
}
