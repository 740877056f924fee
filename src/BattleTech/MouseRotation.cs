/*
 * Spins its object about the vertical axis while the user drags across its capsule collider, then
 * lets the spin coast to a stop. Update keeps the speed in curSpeed, in degrees per frame, and
 * starts a drag only when HitCapsuleCollider finds the collider under the pointer. When playAudio
 * is set, it reports start, stop, reverse and speed level to WwiseManager.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech
{
	public class MouseRotation : MonoBehaviour
	{
		private static class Constants
		{
			public static readonly float DefaultColliderCenterY = 10f;

			public static readonly float DefaultColliderRadius = 8f;

			public static readonly float DefaultColliderHeight = 20f;
		}

		public float horizontalSpeed = 0.5f;

		public float maxSpeed = 2f;

		public float speedDragPerSecond = 6f;

		public bool playAudio = true;

		private Transform thisTransform;

		private float curSpeed;

		private bool addingRotationSpeed;

		protected CapsuleCollider capsuleCollider;

		public CapsuleCollider CapsuleCollider
		{
			get
			{
				// Uses an existing capsule; without one it adds a capsule spanning heights 0 to 20
				// with radius 8.
				if (capsuleCollider == null)
				{
					capsuleCollider = GetComponent<CapsuleCollider>();
				}
				if (capsuleCollider == null)
				{
					capsuleCollider = base.gameObject.AddComponent<CapsuleCollider>();
					capsuleCollider.center = new Vector3(0f, Constants.DefaultColliderCenterY, 0f);
					capsuleCollider.radius = Constants.DefaultColliderRadius;
					capsuleCollider.height = Constants.DefaultColliderHeight;
				}
				return capsuleCollider;
			}
		}

		protected void Awake()
		{
			thisTransform = base.transform;
			if (CapsuleCollider == null)
			{
				UnityEngine.Debug.LogError("No capsule collider found for MechRotation script.");
			}
		}

		public void Update()
		{
			float speedMagnitude = Mathf.Abs(curSpeed);
			float previousSpeed = curSpeed;
			// The raycast runs only on the press frame, and a press over a UI element does not
			// start a drag.
			if (Input.GetMouseButtonDown(0) && HitCapsuleCollider() && EventSystem.current != null && !EventSystem.current.IsPointerOverGameObject())
			{
				addingRotationSpeed = true;
				if (playAudio)
				{
					WwiseManager.PostEvent(AudioEventList_ui.ui_sim_platform_start, WwiseManager.GlobalAudioObject, null, null);
				}
			}
			else if (Input.GetMouseButton(0) && addingRotationSpeed)
			{
				// Dragging right lowers the speed: with horizontalSpeed 0.5 and Mouse X 3,
				// curSpeed drops by 1.5 this frame.
				curSpeed += -horizontalSpeed * Input.GetAxis("Mouse X");
			}
			else if (speedMagnitude > 0f)
			{
				addingRotationSpeed = false;
				float drag = speedDragPerSecond * Time.deltaTime;
				// Once the remaining speed fits inside one frame of drag, it snaps to 0 and
				// returns before rotating.
				if (speedMagnitude <= drag)
				{
					if (playAudio && !Mathf.Approximately(speedMagnitude, 0f))
					{
						WwiseManager.PostEvent(AudioEventList_ui.ui_sim_platform_stop, WwiseManager.GlobalAudioObject, null, null);
					}
					curSpeed = 0f;
					return;
				}
				// Example: speed 1.5 and drag 6 × 0.02 = 0.12 leave 1.38, with the original sign
				// restored below.
				speedMagnitude -= drag;
				if (curSpeed < 0f)
				{
					curSpeed = speedMagnitude * -1f;
				}
				else
				{
					curSpeed = speedMagnitude;
				}
			}
			curSpeed = Mathf.Clamp(curSpeed, -maxSpeed, maxSpeed);
			if (playAudio)
			{
				// Speed 1 with maxSpeed 2 gives 50.
				float rotatePercent = Mathf.Abs(curSpeed) / Mathf.Abs(maxSpeed) * 100f;
				WwiseManager.SetRTPC(AudioRTPCList.bt_sim_platform_rotate, rotatePercent, WwiseManager.GlobalAudioObject);
				// Mathf.Sign counts 0 as positive, so a change from 0 to a negative speed also
				// posts reverse.
				if (Mathf.Sign(curSpeed) != Mathf.Sign(previousSpeed))
				{
					WwiseManager.PostEvent(AudioEventList_ui.ui_sim_platform_reverse, WwiseManager.GlobalAudioObject, null, null);
				}
			}
			thisTransform.Rotate(0f, curSpeed, 0f);
		}

		protected bool HitCapsuleCollider()
		{
			// Every hit within 100 units is checked, so nearer colliders in front do not block the
			// match.
			RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 100f);
			foreach (RaycastHit hit in hits)
			{
				if (hit.collider.Equals(CapsuleCollider))
				{
					return true;
				}
			}
			return false;
		}
	}
}
