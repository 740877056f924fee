/*
 * Plays a single radar pulse on a decal by ramping its _RadarPulse shader value from 0 toward 1
 * over pulseTime seconds, then setting it back to 0. Disabling the component stops the running
 * ramp.
 */
namespace BattleTech.UI
{
	using System.Collections;
	using BattleTech.Rendering;
	using UnityEngine;

	
	public class RadarPulse : MonoBehaviour
	{
		public BTUIDecal decal;
		
		public float pulseTime = 1f;
		
		private IEnumerator activeCoroutine;
		
		public void StartPulse()
		{
			if (this.decal == null)
			{
				
				Debug.LogError("Error - no decal on Radar Pulse!", base.gameObject);
				return;
			}
			
			// The enumerator is kept so that OnDisable can stop this exact coroutine.
			this.activeCoroutine = this.PulseRoutine(pulseTime);
			
			base.StartCoroutine(this.activeCoroutine);
		}
		
		private void OnDisable()
		{
			if (this.activeCoroutine != null)
			{
				
				base.StopCoroutine(this.activeCoroutine);
				
				this.activeCoroutine = null;
			}
		}
		
		/// <summary>
		/// With numSeconds 1, t=0.25 gives SmoothStep 0.15625 and t=0.5 gives 0.5. When numSeconds
		/// is 0 the loop never runs, and the value is set straight to 0.
		/// </summary>
		private IEnumerator PulseRoutine(float numSeconds)
		{
			float startTime = Time.time;
			float endTime = startTime + numSeconds;
			float startValue = 0f;
			float endValue = 1f;
			float rampValue = 0f;
			while (Time.time < endTime)
			{
				float t = (Time.time - startTime) / numSeconds;
				rampValue = Mathf.Max(0f, Mathf.SmoothStep(startValue, endValue, Mathf.Clamp01(t)));
				
				this.decal.DecalPropertyBlock.SetFloat(RadarPulse.Uniforms._RadarPulse, rampValue);
				yield return null;
			}
			
			this.decal.DecalPropertyBlock.SetFloat(RadarPulse.Uniforms._RadarPulse, 0f);

			this.activeCoroutine = null;
			yield break;
		}

		/// <summary>
		/// The shader property ID is looked up once and reused on every frame of the pulse.
		/// </summary>
		private static class Uniforms
		{
			
			internal static readonly int _RadarPulse = Shader.PropertyToID("_RadarPulse");
		}
	}
}
