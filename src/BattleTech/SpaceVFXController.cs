using System;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F29 RID: 20265
	public class SpaceVFXController : MonoBehaviour
	{
		// Token: 0x17003AC3 RID: 15043
		// (get) Token: 0x06003E5F RID: 15967 RVA: 0x0011CC57 File Offset: 0x0011B057
		private BattleTech.UI.SGTimePlayPause timePlayPause
		{
			get
			{
				if (this._timePlayPause == null)
				{
					this._timePlayPause = UnityEngine.Object.FindObjectOfType<BattleTech.UI.SGTimePlayPause>();
				}
				return this._timePlayPause;
			}
		}

		// Token: 0x17003AC4 RID: 15044
		// (get) Token: 0x06003E60 RID: 15968 RVA: 0x0011CC7E File Offset: 0x0011B07E
		private ParticleSystemRenderer innerRenderer
		{
			get
			{
				if (this._innerRenderer == null)
				{
					this._innerRenderer = this.inner.GetComponent<ParticleSystemRenderer>();
				}
				return this._innerRenderer;
			}
		}

		// Token: 0x17003AC5 RID: 15045
		// (get) Token: 0x06003E61 RID: 15969 RVA: 0x0011CCA0 File Offset: 0x0011B0A0
		private ParticleSystemRenderer outerRenderer
		{
			get
			{
				if (this._outerRenderer == null)
				{
					this._outerRenderer = this.outer.GetComponent<ParticleSystemRenderer>();
				}
				return this._outerRenderer;
			}
		}

		// Token: 0x06003E62 RID: 15970 RVA: 0x0011CCC4 File Offset: 0x0011B0C4
		private void LateUpdate()
		{
			bool pause = false;
			// With no SGTimePlayPause found, pause stays false and the effects run at full rate.
			if (this.timePlayPause != null)
			{
				pause = !this.timePlayPause.TimeMoving;
			}
			// The multiplier steps 0.025 per frame, so a full fade between 1 and 0 takes 40
			// frames.
			if (pause && this.multiplier > 0f)
			{
				this.multiplier -= 0.025f;
			}
			else if (!pause && this.multiplier < 1f)
			{
				this.multiplier += 0.025f;
			}
			this.multiplier = Mathf.Clamp(this.multiplier, 0f, 1f);
			// MainModule is a struct that writes through to its particle system, so setting these
			// copies takes effect.
			ParticleSystem.MainModule outerMain = this.outer.main;
			ParticleSystem.MainModule innerMain = this.inner.main;
			// At multiplier 0 the particles still simulate at 10% speed and never stop. At 0.5 the
			// speed is 0.55.
			outerMain.simulationSpeed = Mathf.Lerp(0.1f, 1f, this.multiplier);
			innerMain.simulationSpeed = Mathf.Lerp(0.1f, 1f, this.multiplier);
			// Streaks shorten while paused, outer from 1.5 and inner from 2 down to 0.1. At 0.5
			// the inner length is 1.05.
			this.outerRenderer.lengthScale = Mathf.Lerp(0.1f, 1.5f, this.multiplier);
			this.innerRenderer.lengthScale = Mathf.Lerp(0.1f, 2f, this.multiplier);
		}

		// Token: 0x0403140F RID: 320527
		public ParticleSystem outer;

		// Token: 0x04031410 RID: 320528
		public ParticleSystem inner;

		// Token: 0x04031411 RID: 320529
		private float multiplier = 1f;

		// Token: 0x04031412 RID: 320530
		private BattleTech.UI.SGTimePlayPause _timePlayPause;

		// Token: 0x04031413 RID: 320531
		private ParticleSystemRenderer _innerRenderer;

		// Token: 0x04031414 RID: 320532
		private ParticleSystemRenderer _outerRenderer;
	}
}
