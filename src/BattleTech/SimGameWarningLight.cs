using BattleTech.Rendering;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F21 RID: 20257
	[ExecuteInEditMode]
	public class SimGameWarningLight : MonoBehaviour
	{
		// Token: 0x06003E3C RID: 15932 RVA: 0x0011C55C File Offset: 0x0011A95C
		public void SetBrightness(float brightness)
		{
			foreach (BTLight btlight in this.lights)
			{
				// Brightness is clamped to 0..1 by Mathf.Lerp. For example, 0.5 gives an intensity
				// of 750.
				btlight.intensity = Mathf.Lerp(0f, SimGameWarningLight.lightIntensity, brightness);
			}
			// The block is created once and reused for every later call.
			if (this.mpb == null)
			{
				this.mpb = new MaterialPropertyBlock();
			}
			// At brightness 0.5 each channel is 2, an HDR emission above 1.
			float intensity = Mathf.Lerp(0f, SimGameWarningLight.emissiveIntensity, brightness);
			this.mpb.SetColor("_EmissionColor", new Color(intensity, intensity, intensity));
			this.lightObject.SetPropertyBlock(this.mpb);
		}

		// Token: 0x06003E3D RID: 15933 RVA: 0x0011C5F1 File Offset: 0x0011A9F1
		public void Rotate(float amount)
		{
			base.transform.Rotate(0f, amount, 0f, Space.Self);
		}

		// Token: 0x06003E3E RID: 15934 RVA: 0x0011C610 File Offset: 0x0011AA10
		private void OnEnable()
		{
			if (this.lightObject == null)
			{
				this.lightObject = base.gameObject.GetComponent<Renderer>();
			}
			// Children are searched only when no lights were assigned.
			if (this.lights == null || this.lights.Length == 0)
			{
				this.lights = base.GetComponentsInChildren<BTLight>();
			}
		}

		// Token: 0x0400313F1 RID: 320497
		private static readonly float lightIntensity = 1500f;

		// Token: 0x0400313F2 RID: 320498
		private static readonly float emissiveIntensity = 4f;

		// Token: 0x0400313F3 RID: 320499
		public BTLight[] lights;

		// Token: 0x0400313F4 RID: 320500
		public Renderer lightObject;

		// Token: 0x0400313F5 RID: 320501
		private MaterialPropertyBlock mpb;
	}
}
