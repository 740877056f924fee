/*
 * Drives a secondary overhead camera that follows the main camera, can zoom, and can be shown at
 * three screen sizes, swapping places with the main view at full size. Start binds the target and
 * the viewports, Update places the camera by mode, and the pre- and post-render hooks turn fog off
 * only while this camera draws.
 */
using System;
using UnityEngine;

namespace ZENVORIA.DebugDraw
{
    public class DebugCameraControl : MonoBehaviour
    {
        public GameObject target;

		public DebugCameraMode mode;

		public DebugCameraSize size;

		private bool revertFogState = false;

		private Rect fullViewport;

		private Rect cornerViewport;

		private Rect tinyViewport;

		private float offsetHeight = 124f;

		private float offsetBack = 8f;

		private void Start()
		{
			target = Camera.main.gameObject;
			revertFogState = RenderSettings.fog;
			fullViewport = new Rect(0f, 0f, 1f, 1f);
			cornerViewport = new Rect(0f, 0f, 0.5f, 0.5f);
			tinyViewport = new Rect(0f, 0f, 0.25f, 0.25f);
		}

		private void Update()
		{
			// Default mode: the camera looks straight down, with the top of its image pointing
			// along the target's horizontal facing. For a target at the origin facing +z, it sits
			// at (0, 124, 8), ahead of the target.
			if (mode == default(DebugCameraMode))
			{
				Vector3 forward = target.transform.forward;
				forward.y = 0f;
				forward.Normalize();
				Quaternion rotation = transform.rotation;
				rotation.SetLookRotation(-Vector3.up, forward);
				transform.position = target.transform.position + offsetHeight * Vector3.up + offsetBack * forward;
				transform.rotation = rotation;
			}
			else if (mode == DebugCameraMode.SKYLOCK)
			{
				// SKYLOCK moves the camera with the target but leaves its rotation unchanged.
				transform.position = target.transform.position + offsetHeight * Vector3.up;
			}
		}

		private void OnPreRender()
		{
			// The fog state is captured just before this camera renders, so any change made to it
			// elsewhere is what gets restored afterward.
			revertFogState = RenderSettings.fog;
			RenderSettings.fog = false;
		}

		private void OnPostRender()
		{
			RenderSettings.fog = revertFogState;
		}

		public void Zoom(float diff)
		{
			// Height never drops below 1, and the clip planes keep an 18-unit band around it. For
			// example, 124 + 10 gives height 134, near plane 116 and far plane 152.
			offsetHeight = Mathf.Max(1f, offsetHeight + diff);
			GetComponent<Camera>().nearClipPlane = Mathf.Max(1f, offsetHeight - 18f);
			GetComponent<Camera>().farClipPlane = offsetHeight + 18f;
		}

		private void CycleSize()
		{
			int sizeCount = Enum.GetValues(typeof(DebugCameraSize)).Length;
			int next = (int)size;
			// Wraps from the last value back to 0, which treats the enum values as 0 to count-1.
			next = next == sizeCount - 1 ? 0 : next + 1;
			SetCameraSize((DebugCameraSize)next);
		}

		private void SetCameraSize(DebugCameraSize size)
		{
			this.size = size;
			// The camera renders for every size except the enum's default value.
			GetComponent<Camera>().enabled = size != default(DebugCameraSize);
			// At FULL the views swap: the main camera shrinks to the tiny corner and draws on top,
			// while this camera fills the screen beneath it.
			if (size == DebugCameraSize.FULL)
			{
				Camera.main.rect = tinyViewport;
				Camera.main.depth = 1f;
				GetComponent<Camera>().depth = 0f;
			}
			if (size != DebugCameraSize.FULL)
			{
				Camera.main.rect = fullViewport;
				Camera.main.depth = 0f;
				GetComponent<Camera>().depth = 1f;
			}
			switch (size)
			{
				case DebugCameraSize.TINY:
					GetComponent<Camera>().rect = tinyViewport;
					break;
				case DebugCameraSize.CORNER:
					GetComponent<Camera>().rect = cornerViewport;
					break;
				case DebugCameraSize.FULL:
					GetComponent<Camera>().rect = fullViewport;
					break;
			}
		}
	}
}
