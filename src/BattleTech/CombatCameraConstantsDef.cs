/*
 * Groups camera tuning values as public float fields in a plain struct with no methods. Since it
 * is a struct, assigning it copies every field, so a changed copy leaves the source untouched. Any
 * field left unset reads as 0.
 */
using BattleTech.Data;
using UnityEngine;

namespace BattleTech
{
	public struct CombatCameraConstantsDef
	{
		public float MoveSpeed;

		public float MaxSpeed;

		public float MoveFalloff;

		public float ZoomSpeed;

		public float RotationSpeed;

		public float RotationSpeedKeyboard;

		public float TargetRotLerpFactor;

		public float EdgePushSize;

		public float EdgeAutoZoomSize;

		public float MinDistToFocalPoint;

		public float MinHeightAboveTerrain;

		public float MaxHeightAboveTerrain;

		/// <summary>
		/// Nothing in the struct checks that MinAngle is at most MaxAngle, or that DefaultAngle
		/// lies between them; the same holds for the height pair and for the follow-distance
		/// multiplier pair.
		/// </summary>
		public float MinAngle;

		public float MaxAngle;

		public float DefaultAngle;

		public float DefaultFOV;

		public float TutorialMoveTime;

		public float TimeBetweenTutorials;

		public float TutorialRotateTime;

		public float TargetCamPosMultiplierSide;

		public float TargetCamPosMultiplierBack;

		public float TargetCamPosMultiplierHeight;

		public float TargetCamTime;

		public float RestorePlayerCamTime;

		public float MovementCamTime;

		public float ShowAttackCamTime;

		public float DefaultBuildingHeight;

		public float ShakyCamTime;

		public float ShakyCamOffset;

		public float ShakyMoveCamHeightMultiplier;

		public float FollowCamGroundMin;

		public float FollowCamIdealHeight;

		public float FollowCamMinDistMult;

		public float FollowCamMaxDistMult;

		public float FollowCamTime;

		public float FollowCamDelayTime;

		public float CutAngleTolerance;

		public float GroundCamFallbackHeight;

		public float UrbanGroundCamFallbackHeight;

		public float FramingSafeMultiplier;

		public float FramingZoomMultiplier;

		public float FrameRightMultiplier;

		public float FrameUpMultiplier;

		public float TimeToShowNewBlips;

		public float MeleeAttackCamMinHeight;

		public float CamDelayDeath;

		public float CamDelayBuildingDeath;

		public float CamDelayFall;

		public float CamDelayLocationDestroyed;

		public float CamDelayCriticalHit;

		public float CamDelayComponentDestroyed;

		public float CamDelayPilotInjured;

		public float CamDelayPilotInspired;

		public float CamDelayMiscInfo;

		public float CamMultiplierSlowMove;
	}
}
