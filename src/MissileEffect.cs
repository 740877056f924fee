using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleTech.Rendering;
using FluffyUnderware.Curvy;
using BattleTech.UI;
using Object = UnityEngine.Object;
using BattleTech;

[Serializable]
public class MissileEffect : WeaponEffect
{
	protected override int ImpactPrecacheCount
	{
		get
		{
			return 14;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void Init(Weapon weapon, MissileLauncherEffect parentLauncher)
	{
		this.weaponImpactType = parentLauncher.weaponImpactType;
		base.Init(weapon);
		this.parentLauncher = parentLauncher;
		this.isSRM = parentLauncher.isSRM;
		this.projectileSpeed = parentLauncher.projectileSpeed;
		// Each missile's speed is jittered by up to ±10% of the launcher speed. For example, 100
		// becomes 90 to 110.
		float num = this.projectileSpeed * 0.1f;
		num = UnityEngine.Random.Range(-num, num);
		this.projectileSpeed += num;
		// The spline component is added once and reused on later fires.
		if (this.spline == null)
		{
			this.spline = base.gameObject.AddComponent<CurvySpline>();
		}
	}

	public void Fire(WeaponHitInfo hitInfo, int hitIndex, int emitterIndex, bool isIndirect)
	{
		base.Fire(hitInfo, hitIndex, emitterIndex);
		this.isIndirect = isIndirect;
		this.preFireEndPos = this.startingTransform.position;
		// The indirect arc is computed once per launcher and cached. The first missile fills it
		// and later missiles reuse it. GenerateIndirectMissilePath repeats this check.
		if (this.parentLauncher.cachedIndirectFireArc.Count == 0 && this.isIndirect)
		{
			this.parentLauncher.cachedIndirectFireArc.AddRange(WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.IndirectFireMaxPoints, WeaponRangeIndicators.Instance.IndirectFireMinArcHeight, this.preFireEndPos, this.endPos, UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.IndirectFireBuffer, WeaponRangeIndicators.Instance.IndirectFireMaxArcHeight, WeaponRangeIndicators.Instance.IndirectFireCheckFreq, false));
		}
		if (this.weapon.parent.GameRep != null)
		{
			// The Doppler component is created once, only when the attacker has a game
			// representation, and is re-enabled on every fire.
			if (this.doppler == null)
			{
				this.doppler = base.gameObject.AddComponent<DopplerEffect>();
			}
			this.doppler.enabled = true;
			this.doppler.Init(this.projectileAudioObject, CameraControl.Instance.GetMainCamera().gameObject);
		}
		this.PlayPreFire();
	}

	protected override void PlayPreFire()
	{
		base.PlayPreFire();
	}

	protected override void PlayMuzzleFlash()
	{
		base.PlayMuzzleFlash();
	}

	protected override void PlayProjectile()
	{
		this.PlayMuzzleFlash();
		this.startPos = this.preFireEndPos;
		this.currentPos = this.startPos;
		// Flight time = distance / speed, capped at 4 s. For example, 300 m at 100 gives 3 s (rate
		// 0.333), and 600 m at 100 is capped to 4 s (rate 0.25). A non-positive speed gives 1 s.
		float num = Vector3.Distance(this.startPos, this.endPos);
		if (this.projectileSpeed > 0f)
		{
			this.duration = num / this.projectileSpeed;
		}
		else
		{
			this.duration = 1f;
		}
		if (this.duration > 4f)
		{
			this.duration = 4f;
		}
		this.rate = 1f / this.duration;
		if (this.isIndirect)
		{
			this.GenerateIndirectMissilePath();
		}
		else
		{
			this.GenerateMissilePath();
		}
		base.PlayProjectile();
		this.startPos = this.preFireEndPos;
		if (this.isSRM)
		{
			WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_projectile_start, this.projectileAudioObject, null, null);
			// The shot at or past numberOfShots posts the "last" launch sound instead of the
			// regular one.
			if (this.hitIndex >= this.hitInfo.numberOfShots)
			{
				WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_missile_launch_last, this.parentAudioObject, null, null);
				return;
			}
			WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_missile_launch, this.parentAudioObject, null, null);
			return;
		}
		else
		{
			WwiseManager.PostEvent<AudioEventList_lrm>(AudioEventList_lrm.lrm_projectile_start, this.projectileAudioObject, null, null);
			if (this.hitIndex >= this.hitInfo.numberOfShots)
			{
				WwiseManager.PostEvent<AudioEventList_lrm>(AudioEventList_lrm.lrm_missile_launch_last, this.parentAudioObject, null, null);
				return;
			}
			WwiseManager.PostEvent<AudioEventList_lrm>(AudioEventList_lrm.lrm_missile_launch, this.parentAudioObject, null, null);
			return;
		}
	}

	protected override void PlayImpact()
	{
		base.PlayImpactAudio();
		if (this.isSRM)
		{
			WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_projectile_stop, this.projectileAudioObject, null, null);
		}
		else
		{
			WwiseManager.PostEvent<AudioEventList_lrm>(AudioEventList_lrm.lrm_projectile_stop, this.projectileAudioObject, null, null);
		}
		if (this.hitInfo.DidShotHitAnything(this.hitIndex) && !string.IsNullOrEmpty(this.impactVFXBase))
		{
			string text = "";
			bool flag = false;
			string item = string.Empty;
			AbstractActor abstractActor = this.Combat.FindActorByGUID(this.hitInfo.ShotTargetId(this.hitIndex));
			// A hit location of 65536 is handled as a ground impact. The terrain cell's surface
			// picks the suffix: unknown surfaces fall back to "_dirt" and both water types share
			// "_water". If there is no cell, both suffix and modifier stay empty. The flag enables
			// the scorch mark below.
			if (this.hitInfo.hitLocations[this.hitIndex] == 65536)
			{
				flag = true;
				MapTerrainDataCell cellAt = this.weapon.parent.Combat.MapMetaData.GetCellAt(this.endPos);
				if (cellAt != null)
				{
					item = cellAt.GetVFXNameModifier();
					switch (cellAt.GetAudioSurfaceType())
					{
					case AudioSwitch_surface_type.brush:
						text = "_brush";
						break;
					case AudioSwitch_surface_type.concrete:
						text = "_concrete";
						break;
					case AudioSwitch_surface_type.debris_glass:
						text = "_debris_glass";
						break;
					case AudioSwitch_surface_type.dirt:
						text = "_dirt";
						break;
					case AudioSwitch_surface_type.gravel:
						text = "_gravel";
						break;
					case AudioSwitch_surface_type.ice:
						text = "_ice";
						break;
					case AudioSwitch_surface_type.lava:
						text = "_lava";
						break;
					case AudioSwitch_surface_type.metal:
						text = "_metal";
						break;
					case AudioSwitch_surface_type.mud:
						text = "_mud";
						break;
					case AudioSwitch_surface_type.sand:
						text = "_sand";
						break;
					case AudioSwitch_surface_type.snow:
						text = "_snow";
						break;
					case AudioSwitch_surface_type.water_deep:
					case AudioSwitch_surface_type.water_shallow:
						text = "_water";
						break;
					case AudioSwitch_surface_type.wood:
						text = "_wood";
						break;
					default:
						text = "_dirt";
						break;
					}
				}
			}
			else if (abstractActor != null && this.hitInfo.ShotHitLocation(this.hitIndex) != 65536 && this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask) > abstractActor.ArmorForLocation(this.hitInfo.ShotHitLocation(this.hitIndex)))
			{
				// "_crit" is used when per-shot damage exceeds the armor left at the hit location.
				// For example, 4 damage against 3 armor.
				text = "_crit";
			}
			else if (this.impactVFXVariations != null && this.impactVFXVariations.Length != 0)
			{
				// Otherwise a random variation is chosen. Random.Range with int bounds excludes
				// the maximum, so every index is valid.
				int num = UnityEngine.Random.Range(0, this.impactVFXVariations.Length);
				text = "_" + this.impactVFXVariations[num];
			}
			// The name is the base, then the surface or variation suffix, then the terrain
			// modifier. For example, base + "_dirt" + the cell's modifier.
			string explosionName = string.Format("{0}{1}{2}", this.impactVFXBase, text, item);
			this.SpawnImpactExplosion(explosionName);
			if (flag)
			{
				// Scorch size is 20 to 25, scaled by 0.75 for SRMs, which gives 15 to 18.75.
				float num2 = UnityEngine.Random.Range(20f, 25f) * (this.isSRM ? 0.75f : 1f);
				Vector3 right = new Vector3(UnityEngine.Random.Range(0f, 1f), 0f, UnityEngine.Random.Range(0f, 1f));
				FootstepManager.Instance.AddScorch(this.endPos, right.normalized, new Vector3(num2, num2, num2), false);
			}
		}
		this.PlayImpactDamageOverlay();
		if (this.projectileMeshObject != null)
		{
			this.projectileMeshObject.SetActive(false);
		}
		if (this.projectileLightObject != null)
		{
			this.projectileLightObject.SetActive(false);
		}
		this.OnImpact(0f, 0f);
	}

	private void SpawnImpactExplosion(string explosionName)
	{
		GameObject gameObject = this.weapon.parent.Combat.DataManager.PooledInstantiate(explosionName, BattleTechResourceType.Prefab, null, null, null);
		if (gameObject == null)
		{
			WeaponEffect.logger.LogError("Missile impact had an invalid explosion prefab : " + explosionName);
			return;
		}
		ParticleSystem component = gameObject.GetComponent<ParticleSystem>();
		BTLight componentInChildren = gameObject.GetComponentInChildren<BTLight>(true);
		BTWindZone componentInChildren2 = gameObject.GetComponentInChildren<BTWindZone>(true);
		// The instance comes from a pool, so it is stopped and cleared first to drop particles
		// left from its last use.
		component.Stop(true);
		component.Clear(true);
		component.transform.position = this.endPos;
		component.transform.LookAt(this.preFireEndPos);
		BTCustomRenderer.SetVFXMultiplier(component);
		component.Play(true);
		if (componentInChildren != null)
		{
			componentInChildren.contributeVolumetrics = true;
			componentInChildren.volumetricsMultiplier = 1000f;
			componentInChildren.intensity = this.impactLightIntensity;
			componentInChildren.FadeIntensity(0f, 0.5f);
			componentInChildren.RefreshLightSettings(true);
		}
		if (componentInChildren2 != null)
		{
			componentInChildren2.PlayAnimCurve();
		}
		// AutoPoolObject is added when absent and initialised with the prefab name so the instance
		// can go back to its pool.
		AutoPoolObject autoPoolObject = gameObject.GetComponent<AutoPoolObject>();
		if (autoPoolObject == null)
		{
			autoPoolObject = gameObject.AddComponent<AutoPoolObject>();
		}
		autoPoolObject.Init(this.weapon.parent.Combat.DataManager, explosionName, component);
		gameObject.transform.rotation = UnityEngine.Random.rotationUniform;
		// Narc and Inferno sounds take priority over the SRM/LRM explosion size.
		if (this.weapon.WeaponSubType == WeaponSubType.Narc)
		{
			WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_narc_missile, this.projectileAudioObject, null, null);
		}
		else if (this.weapon.WeaponSubType == WeaponSubType.SRMInferno)
		{
			WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_inferno_missile, this.projectileAudioObject, null, null);
		}
		else if (this.isSRM)
		{
			WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_large, this.projectileAudioObject, null, null);
		}
		else
		{
			WwiseManager.PostEvent<AudioEventList_explosion>(AudioEventList_explosion.explosion_medium, this.projectileAudioObject, null, null);
		}
		this.DestroyFlimsyObjects();
	}

	protected override void Update()
	{
		base.Update();
		// During pre-fire, the projectile is lerped from startPos to preFireEndPos.
		if (this.currentState == WeaponEffect.WeaponEffectState.PreFiring && this.t < 1f)
		{
			this.currentPos = Vector3.Lerp(this.startPos, this.preFireEndPos, this.t);
			this.projectileTransform.position = this.currentPos;
			if (this.currentPos != this.preFireEndPos)
			{
				this.projectileTransform.LookAt(this.preFireEndPos);
			}
		}
		if (this.currentState == WeaponEffect.WeaponEffectState.Firing)
		{
			// Position follows the fraction t of the spline's length, while rotation uses t as a
			// spline parameter. The Count check skips an empty spline.
			if (this.t < 1f && this.spline.Count > 0)
			{
				float distance = this.spline.Length * this.t;
				this.currentPos = this.spline.InterpolateByDistance(distance);
				this.projectileTransform.position = this.currentPos;
				Quaternion orientationFast = this.spline.GetOrientationFast(this.t, false);
				this.projectileTransform.rotation = orientationFast;
			}
			// Impact and completion happen in the same frame once t reaches 1.
			if (this.t >= 1f)
			{
				this.PlayImpact();
				this.OnComplete();
			}
		}
	}

	private void ApplyDoppler(GameObject audioListener)
	{
	}

	private void GenerateMissilePath()
	{
		float num = this.parentLauncher.missileCurveStrength;
		// Because the int maximum is exclusive, the segment count is 2 to frequency−1. The array
		// holds count+1 points, both ends included. For example, 4 segments place inner points at
		// 0.25, 0.5 and 0.75 of the path.
		int num2 = UnityEngine.Random.Range(2, this.parentLauncher.missileCurveFrequency);
		// With curve strength below ArcMinForce or a frequency under 1, the path is a plain
		// two-segment Bezier with no offset.
		if (num < this.ArcMinForce || this.parentLauncher.missileCurveFrequency < 1)
		{
			num = 0f;
			num2 = 2;
		}
		// SRMs that miss their chosen target wobble more: strength grows by 5 to 12 and the
		// segment count by 3 to 8.
		if (this.isSRM && !this.hitInfo.DidShotHitChosenTarget(this.hitIndex))
		{
			num += UnityEngine.Random.Range(5f, 12f);
			num2 += UnityEngine.Random.Range(3, 9);
		}
		float d = 1f / (float)num2;
		Vector3 vector2 = Vector3.up;
		Vector3 b = this.endPos - this.startPos;
		Vector3[] array = new Vector3[num2 + 1];
		array[0] = this.startPos;
		float num3 = this.isSRM ? 0f : 25f;
		for (int i = 1; i < num2; i++)
		{
			Vector3 a = Vector3.Lerp(this.startPos, this.endPos, d * (float)i);
			float d2 = UnityEngine.Random.Range(-num, num);
			vector2 = Vector3.up * d2;
			// The random offset is spun around the travel direction. Its downward part is clamped
			// to 0, so points are only pushed up or sideways.
			vector2 = Quaternion.AngleAxis((float)UnityEngine.Random.Range(0, 360), b) * vector2;
			if (vector2.y < 0f)
			{
				vector2.y = 0f;
			}
			Vector3 vector3 = a + vector2;
			float lerpedHeightAt = this.Combat.MapMetaData.GetLerpedHeightAt(vector3, false);
			// A point below the terrain is lifted to terrain height, plus 25 for LRMs.
			if (vector3.y < lerpedHeightAt)
			{
				vector3.y = lerpedHeightAt + num3;
			}
			array[i] = vector3;
		}
		array[num2] = this.endPos;
		this.spline.Interpolation = CurvyInterpolation.Bezier;
		this.spline.Clear();
		this.spline.Closed = false;
		this.spline.Add(array);
	}

	private void GenerateIndirectMissilePath()
	{
		if (this.parentLauncher.cachedIndirectFireArc.Count == 0)
		{
			this.parentLauncher.cachedIndirectFireArc.AddRange(WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.IndirectFireMaxPoints, WeaponRangeIndicators.Instance.IndirectFireMinArcHeight, this.startPos, this.endPos, UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.IndirectFireBuffer, WeaponRangeIndicators.Instance.IndirectFireMaxArcHeight, WeaponRangeIndicators.Instance.IndirectFireCheckFreq, false));
		}
		float num = this.parentLauncher.missileCurveStrength;
		// At least IndirectArcMinPoints points are used, ends included.
		int b = Mathf.Max(UnityEngine.Random.Range(2, this.parentLauncher.missileCurveFrequency), this.IndirectArcMinPoints);
		if (num < this.ArcMinForce)
		{
			num = 0f;
		}
		Vector3[] array = new Vector3[b];
		array[0] = this.startPos;
		Vector3 vector = Vector3.up;
		this.spline.Interpolation = CurvyInterpolation.Bezier;
		this.spline.Clear();
		this.spline.Closed = false;
		Vector3 b2 = this.endPos - this.startPos;
		Vector3 b3 = this.startPos - this.parentLauncher.cachedIndirectFireArc[0];
		Vector3 b4 = this.endPos - this.parentLauncher.cachedIndirectFireArc[this.parentLauncher.cachedIndirectFireArc.Count - 1];
		for (int i = 1; i < b - 1; i++)
		{
			float num2 = (float)i / (float)(b - 1);
			// The cached arc is sampled at fraction num2. For example, with 10 cached points and b
			// = 9, i = 3 gives 3.75, which lerps 0.75 of the way from arc[3] to arc[4]. Past the
			// last segment, the last cached point is used.
			int num3 = Mathf.FloorToInt(num2 * (float)this.parentLauncher.cachedIndirectFireArc.Count);
			int index = num3 + 1;
			Vector3 vector2;
			if (index >= this.parentLauncher.cachedIndirectFireArc.Count)
			{
				vector2 = this.parentLauncher.cachedIndirectFireArc[num3];
			}
			else
			{
				vector2 = Vector3.Lerp(this.parentLauncher.cachedIndirectFireArc[num3], this.parentLauncher.cachedIndirectFireArc[index], num2 * (float)this.parentLauncher.cachedIndirectFireArc.Count % 1f);
			}
			// The start and end offsets are blended so the cached arc is shifted to run from this
			// missile's own start to its own end.
			vector2 += b3 * (1f - num2);
			vector2 += b4 * num2;
			// Unlike the direct path, this offset is neither clamped upward nor kept above
			// terrain.
			float d = UnityEngine.Random.Range(-num, num);
			vector = Vector3.up * d;
			vector = Quaternion.AngleAxis((float)UnityEngine.Random.Range(0, 360), b2) * vector;
			vector2 += vector;
			array[i] = vector2;
		}
		array[b - 1] = this.endPos;
		this.spline.Add(array);
	}

	protected override void OnPreFireComplete()
	{
		base.OnPreFireComplete();
		this.PlayProjectile();
	}

	protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
	{
		// The passed-in damage is ignored in favour of per-shot damage under the attacker's design
		// mask.
		base.OnImpact(this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask), this.weapon.StructureDamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask));
		if (this.projectileParticles != null)
		{
			this.projectileParticles.Stop(true);
		}
		if (this.doppler != null)
		{
			this.doppler.enabled = false;
		}
	}

	protected override void OnComplete()
	{
		base.OnComplete();
	}

	public void OnDisable()
	{
		// Stops all sounds on the projectile audio object and unregisters it from Wwise.
		if (this.projectileAudioObject != null)
		{
			AkSoundEngine.StopAll(this.projectileAudioObject.gameObject);
			AkSoundEngine.UnregisterGameObj(this.projectileAudioObject.gameObject);
		}
	}

	public override void Reset()
	{
		// The flight loop sound is stopped only if the effect is still active.
		if (this.Active)
		{
			if (this.isSRM)
			{
				WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_projectile_stop, this.projectileAudioObject, null, null);
			}
			else
			{
				WwiseManager.PostEvent<AudioEventList_lrm>(AudioEventList_lrm.lrm_projectile_stop, this.projectileAudioObject, null, null);
			}
		}
		base.Reset();
	}

	public float impactLightIntensity = 1000000f;

	private MissileLauncherEffect parentLauncher;

	public Transform tubeTransform;

	private bool isSRM;

	private bool isIndirect;

	private Vector3 preFireEndPos;

	private CurvySpline spline;

	public DopplerEffect doppler;

	/// <summary>
	/// Lower bound on the number of indirect path points.
	/// </summary>
	public int IndirectArcMinPoints = 9;

	/// <summary>
	/// Curve strengths below this threshold are treated as 0.
	/// </summary>
	public float ArcMinForce = 0.1f;
}
