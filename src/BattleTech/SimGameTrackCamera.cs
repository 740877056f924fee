using System;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F1C RID: 20252
	[ExecuteInEditMode]
	public class SimGameTrackCamera : MonoBehaviour
	{
		// Token: 0x17003ABF RID: 15039
		// (get) Token: 0x06003E23 RID: 15907 RVA: 0x0011C0EC File Offset: 0x0011A4EC
		private Transform thisTransform
		{
			get
			{
				if (this._thisTransform == null)
				{
					this._thisTransform = base.gameObject.transform;
				}
				return this._thisTransform;
			}
		}

		// Token: 0x06003E24 RID: 15908 RVA: 0x0011C11A File Offset: 0x0011A51A
		private void OnEnable()
		{
			// Looked up once per enable. If none is found, pause stays false and the camera never
			// slows.
			this.timePlayPause = UnityEngine.Object.FindObjectOfType<BattleTech.UI.SGTimePlayPause>();
		}

		// Token: 0x06003E25 RID: 15909 RVA: 0x0011C128 File Offset: 0x0011A528
		public void Randomize()
		{
			float angle = UnityEngine.Random.Range(0f, 360f);
			this.thisTransform.Rotate(this.axis, angle);
		}

		// Token: 0x06003E26 RID: 15910 RVA: 0x0011C154 File Offset: 0x0011A554
		private void LateUpdate()
		{
			if (this.tracked != null)
			{
				if (this.centerTarget)
				{
					this.thisTransform.LookAt(this.tracked, this.tracked.up);
				}
				else
				{
					this.thisTransform.position = this.tracked.position;
				}
			}
			// Rotation runs only in play mode, because the component also executes in edit mode
			// and would otherwise keep turning the scene in the editor.
			if (this.rotation && UnityEngine.Application.isPlaying)
			{
				bool pause = false;
				if (this.timePlayPause != null)
				{
					pause = !this.timePlayPause.TimeMoving;
				}
				// The multiplier moves 0.025 per frame toward 0.125 while paused and toward 1.5
				// while time runs, so going from 1.5 down to 0.125 takes 55 frames.
				if (pause && this.multiplier > 0.125f)
				{
					this.multiplier -= 0.025f;
				}
				else if (!pause && this.multiplier < 1.5f)
				{
					this.multiplier += 0.025f;
				}
				// The clamp catches the last step overshooting a bound.
				this.multiplier = Mathf.Clamp(this.multiplier, 0.125f, 1.5f);
				this.thisTransform.Rotate(this.axis, this.rotationSpeed * this.multiplier);
			}
		}

		// Token: 0x040313F5 RID: 320509
		public Vector3 axis = Vector3.up;

		// Token: 0x040313F6 RID: 320510
		public Transform tracked;

		// Token: 0x040313F7 RID: 320511
		public bool centerTarget;

		// Token: 0x040313F8 RID: 320512
		public bool rotation;

		// Token: 0x040313F9 RID: 320513
		private BattleTech.UI.SGTimePlayPause timePlayPause;

		// Token: 0x040313FA RID: 320514
		private float multiplier = 1f;

		// Token: 0x040313FB RID: 320515
		private Transform _thisTransform;

		// Token: 0x040313FC RID: 320516
		public float rotationSpeed;
	}
}
