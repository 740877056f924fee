/*
 * Animates one missile of a launcher volley from the tube to impact along a Curvy spline, with
 * flight and explosion audio. Init copies settings from the parent launcher and jitters the speed.
 * Fire may build the launcher's shared indirect arc, starts Doppler audio and then runs
 * PlayPreFire. In PreFiring, Update slides the missile toward preFireEndPos; OnPreFireComplete
 * then calls PlayProjectile, which sets the flight time and builds a direct or indirect path. In
 * Firing, Update moves the missile along the spline by t, and at t of 1 PlayImpact spawns the
 * explosion and scorch and calls OnImpact before OnComplete runs.
 */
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
		// Each missile gets up to 10% more or less than the launcher speed; for example 100
		// becomes a value from 90 to 110, so a volley lands spread out in time.
		float speedJitter = this.projectileSpeed * 0.1f;
		speedJitter = UnityEngine.Random.Range(-speedJitter, speedJitter);
		this.projectileSpeed += speedJitter;
		// The spline component is added once and reused on later Init calls.
		if (this.spline == null)
		{
			this.spline = base.gameObject.AddComponent<CurvySpline>();
		}
	}

	public void Fire(WeaponHitInfo hitInfo, int hitIndex, int emitterIndex, bool isIndirect)
	{
		base.Fire(hitInfo, hitIndex, emitterIndex);
		this.isIndirect = isIndirect;
		// Pre-fire ends at the tube's starting transform, which is also where the flight path
		// begins.
		this.preFireEndPos = this.startingTransform.position;
		// The indirect arc is computed only while the launcher's cache is empty, and every missile
		// of that launcher shares it, each bending it onto its own endpoints.
		if (this.parentLauncher.cachedIndirectFireArc.Count == 0 && this.isIndirect)
		{
			this.parentLauncher.cachedIndirectFireArc.AddRange(WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.IndirectFireMaxPoints, WeaponRangeIndicators.Instance.IndirectFireMinArcHeight, this.preFireEndPos, this.endPos, UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.IndirectFireBuffer, WeaponRangeIndicators.Instance.IndirectFireMaxArcHeight, WeaponRangeIndicators.Instance.IndirectFireCheckFreq, false));
		}
		// Doppler audio is set up only when the attacker has a GameRep; the component is created
		// once and enabled again on each fire.
		if (this.weapon.parent.GameRep != null)
		{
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
		// Flight time is distance over speed, capped at 4, and rate is its inverse. For example,
		// 300 units at speed 100 gives 3 and a rate of about 0.33, while 600 units gives 6, capped
		// to 4, with a rate of 0.25. A speed of zero or less uses 1.
		float distance = Vector3.Distance(this.startPos, this.endPos);
		if (this.projectileSpeed > 0f)
		{
			this.duration = distance / this.projectileSpeed;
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
		// startPos is set back to preFireEndPos after the base call, so the flight start matches
		// the first spline point.
		this.startPos = this.preFireEndPos;
		if (this.isSRM)
		{
			WwiseManager.PostEvent<AudioEventList_srm>(AudioEventList_srm.srm_projectile_start, this.projectileAudioObject, null, null);
			// A launch whose hitIndex has reached numberOfShots plays the closing launch sound
			// instead of the regular one.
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
		// The explosion and scorch appear only when the shot hit something and an impact VFX base
		// name is set; the damage overlay, hiding the mesh and light, and OnImpact follow either
		// way.
		if (this.hitInfo.DidShotHitAnything(this.hitIndex) && !string.IsNullOrEmpty(this.impactVFXBase))
		{
			string suffix = "";
			bool isGroundImpact = false;
			string vfxNameModifier = string.Empty;
			AbstractActor abstractActor = this.Combat.FindActorByGUID(this.hitInfo.ShotTargetId(this.hitIndex));
			// An Invalid hit location marks a ground hit. The suffix comes from the terrain cell's
			// audio surface: both water types share one suffix and unlisted surfaces fall back to
			// dirt, and the cell also adds a name modifier. With no cell, suffix and modifier stay
			// empty.
			if (this.hitInfo.hitLocations[this.hitIndex] == (int)ArmorLocation.Invalid)
			{
				isGroundImpact = true;
				MapTerrainDataCell cellAt = this.weapon.parent.Combat.MapMetaData.GetCellAt(this.endPos);
				if (cellAt != null)
				{
					vfxNameModifier = cellAt.GetVFXNameModifier();
					switch (cellAt.GetAudioSurfaceType())
					{
					case AudioSwitch_surface_type.brush:
						suffix = "_brush";
						break;
					case AudioSwitch_surface_type.concrete:
						suffix = "_concrete";
						break;
					case AudioSwitch_surface_type.debris_glass:
						suffix = "_debris_glass";
						break;
					case AudioSwitch_surface_type.dirt:
						suffix = "_dirt";
						break;
					case AudioSwitch_surface_type.gravel:
						suffix = "_gravel";
						break;
					case AudioSwitch_surface_type.ice:
						suffix = "_ice";
						break;
					case AudioSwitch_surface_type.lava:
						suffix = "_lava";
						break;
					case AudioSwitch_surface_type.metal:
						suffix = "_metal";
						break;
					case AudioSwitch_surface_type.mud:
						suffix = "_mud";
						break;
					case AudioSwitch_surface_type.sand:
						suffix = "_sand";
						break;
					case AudioSwitch_surface_type.snow:
						suffix = "_snow";
						break;
					case AudioSwitch_surface_type.water_deep:
					case AudioSwitch_surface_type.water_shallow:
						suffix = "_water";
						break;
					case AudioSwitch_surface_type.wood:
						suffix = "_wood";
						break;
					default:
						suffix = "_dirt";
						break;
					}
				}
			}
			else if (abstractActor != null && this.hitInfo.ShotHitLocation(this.hitIndex) != (int)ArmorLocation.Invalid && this.weapon.DamagePerShotAdjusted(this.weapon.parent.occupiedDesignMask) > abstractActor.ArmorForLocation(this.hitInfo.ShotHitLocation(this.hitIndex)))
			{
				// A hit whose adjusted per-shot damage is greater than the armor left at that
				// location uses the crit explosion.
				suffix = "_crit";
			}
			else if (this.impactVFXVariations != null && this.impactVFXVariations.Length != 0)
			{
				// Otherwise a random variation is picked; the integer range excludes its upper
				// bound, so the index always falls inside the array.
				int variationIndex = UnityEngine.Random.Range(0, this.impactVFXVariations.Length);
				suffix = "_" + this.impactVFXVariations[variationIndex];
			}
			// The prefab name is the base, suffix and modifier run together; for example base X
			// with suffix _crit and no modifier gives X_crit.
			string explosionName = string.Format("{0}{1}{2}", this.impactVFXBase, suffix, vfxNameModifier);
			this.SpawnImpactExplosion(explosionName);
			if (isGroundImpact)
			{
				// Scorch size is 20 to 25, scaled by 0.75 for SRMs to 15 to 18.75, and it gets a
				// random facing in the horizontal plane.
				float scorchSize = UnityEngine.Random.Range(20f, 25f) * (this.isSRM ? 0.75f : 1f);
				Vector3 right = new Vector3(UnityEngine.Random.Range(0f, 1f), 0f, UnityEngine.Random.Range(0f, 1f));
				FootstepManager.Instance.AddScorch(this.endPos, right.normalized, new Vector3(scorchSize, scorchSize, scorchSize), false);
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
		// OnImpact runs last, after the visuals and audio.
		this.OnImpact(0f, 0f);
	}

	private void SpawnImpactExplosion(string explosionName)
	{
		GameObject explosion = this.weapon.parent.Combat.DataManager.PooledInstantiate(explosionName, BattleTechResourceType.Prefab, null, null, null);
		// A missing prefab is logged and skipped, so the impact still completes without an
		// explosion.
		if (explosion == null)
		{
			WeaponEffect.logger.LogError("Missile impact had an invalid explosion prefab : " + explosionName);
			return;
		}
		ParticleSystem particles = explosion.GetComponent<ParticleSystem>();
		BTLight impactLight = explosion.GetComponentInChildren<BTLight>(true);
		BTWindZone windZone = explosion.GetComponentInChildren<BTWindZone>(true);
		// The pooled system is stopped and cleared before it is moved to the impact point and
		// aimed back at the launch point, so no particles left over from a previous use show.
		particles.Stop(true);
		particles.Clear(true);
		particles.transform.position = this.endPos;
		particles.transform.LookAt(this.preFireEndPos);
		BTCustomRenderer.SetVFXMultiplier(particles);
		particles.Play(true);
		if (impactLight != null)
		{
			// The light starts at impactLightIntensity and fades to zero over half a second.
			impactLight.contributeVolumetrics = true;
			impactLight.volumetricsMultiplier = 1000f;
			impactLight.intensity = this.impactLightIntensity;
			impactLight.FadeIntensity(0f, 0.5f);
			impactLight.RefreshLightSettings(true);
		}
		if (windZone != null)
		{
			windZone.PlayAnimCurve();
		}
		AutoPoolObject autoPoolObject = explosion.GetComponent<AutoPoolObject>();
		if (autoPoolObject == null)
		{
			autoPoolObject = explosion.AddComponent<AutoPoolObject>();
		}
		autoPoolObject.Init(this.weapon.parent.Combat.DataManager, explosionName, particles);
		explosion.transform.rotation = UnityEngine.Random.rotationUniform;
		// Narc and Inferno have their own explosion sounds; other SRMs use the large one and all
		// remaining missiles the medium one.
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
		// In pre-fire the missile slides from startPos to preFireEndPos; LookAt is skipped once it
		// is exactly at the end point, where there would be no direction to face.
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
			// In flight, t becomes a distance along the spline's length, so equal steps of t cover
			// equal lengths of curve however the points are spaced; an empty spline is not
			// interpolated.
			if (this.t < 1f && this.spline.Count > 0)
			{
				float distance = this.spline.Length * this.t;
				this.currentPos = this.spline.InterpolateByDistance(distance);
				this.projectileTransform.position = this.currentPos;
				Quaternion orientationFast = this.spline.GetOrientationFast(this.t, false);
				this.projectileTransform.rotation = orientationFast;
			}
			// Reaching t of 1 triggers impact and completion in the same frame.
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
		// A curve strength below ArcMinForce or a frequency under 1 gives a straight two-segment
		// path; otherwise the segment count runs from 2 up to one less than the frequency, since
		// the integer range excludes its upper bound.
		float curveStrength = this.parentLauncher.missileCurveStrength;
		int segmentCount = UnityEngine.Random.Range(2, this.parentLauncher.missileCurveFrequency);
		if (curveStrength < this.ArcMinForce || this.parentLauncher.missileCurveFrequency < 1)
		{
			curveStrength = 0f;
			segmentCount = 2;
		}
		// SRMs that miss their chosen target wobble more: 5 to 12 extra strength and 3 to 8 extra
		// segments.
		if (this.isSRM && !this.hitInfo.DidShotHitChosenTarget(this.hitIndex))
		{
			curveStrength += UnityEngine.Random.Range(5f, 12f);
			segmentCount += UnityEngine.Random.Range(3, 9);
		}
		// With 4 segments, points holds 5 entries and the interior ones sit at 0.25, 0.5 and 0.75
		// of the way from start to end.
		float segmentFraction = 1f / segmentCount;
		Vector3 offset = Vector3.up;
		Vector3 travel = this.endPos - this.startPos;
		Vector3[] points = new Vector3[segmentCount + 1];
		points[0] = this.startPos;
		// Points pushed below the terrain are lifted to ground height, plus 25 units of clearance
		// for LRMs.
		float terrainClearance = this.isSRM ? 0f : 25f;
		for (int i = 1; i < segmentCount; i++)
		{
			Vector3 linePoint = Vector3.Lerp(this.startPos, this.endPos, segmentFraction * i);
			float offsetLength = UnityEngine.Random.Range(-curveStrength, curveStrength);
			offset = Vector3.up * offsetLength;
			// The offset is a random length up or down, turned by a random whole-degree angle
			// around the travel direction; a negative y is cut to 0, so points never sit below the
			// straight line.
			offset = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), travel) * offset;
			if (offset.y < 0f)
			{
				offset.y = 0f;
			}
			Vector3 point = linePoint + offset;
			float lerpedHeightAt = this.Combat.MapMetaData.GetLerpedHeightAt(point, false);
			if (point.y < lerpedHeightAt)
			{
				point.y = lerpedHeightAt + terrainClearance;
			}
			points[i] = point;
		}
		points[segmentCount] = this.endPos;
		this.spline.Interpolation = CurvyInterpolation.Bezier;
		this.spline.Clear();
		this.spline.Closed = false;
		this.spline.Add(points);
	}

	private void GenerateIndirectMissilePath()
	{
		if (this.parentLauncher.cachedIndirectFireArc.Count == 0)
		{
			this.parentLauncher.cachedIndirectFireArc.AddRange(WeaponRangeIndicators.GetPointsForArcDodgeBuildings(WeaponRangeIndicators.Instance.IndirectFireMaxPoints, WeaponRangeIndicators.Instance.IndirectFireMinArcHeight, this.startPos, this.endPos, UnityGameInstance.BattleTechGame.Combat.MapMetaData, WeaponRangeIndicators.Instance.IndirectFireBuffer, WeaponRangeIndicators.Instance.IndirectFireMaxArcHeight, WeaponRangeIndicators.Instance.IndirectFireCheckFreq, false));
		}
		float curveStrength = this.parentLauncher.missileCurveStrength;
		// Indirect paths use at least IndirectArcMinPoints points, whatever the curve frequency
		// gives.
		int pointCount = Mathf.Max(UnityEngine.Random.Range(2, this.parentLauncher.missileCurveFrequency), this.IndirectArcMinPoints);
		if (curveStrength < this.ArcMinForce)
		{
			curveStrength = 0f;
		}
		Vector3[] points = new Vector3[pointCount];
		points[0] = this.startPos;
		Vector3 offset = Vector3.up;
		this.spline.Interpolation = CurvyInterpolation.Bezier;
		this.spline.Clear();
		this.spline.Closed = false;
		Vector3 travel = this.endPos - this.startPos;
		// The cached arc may belong to other endpoints; startShift and endShift blend it onto this
		// missile's start and end. At fraction 0.25 a point moves by 75% of startShift and 25% of
		// endShift.
		Vector3 startShift = this.startPos - this.parentLauncher.cachedIndirectFireArc[0];
		Vector3 endShift = this.endPos - this.parentLauncher.cachedIndirectFireArc[this.parentLauncher.cachedIndirectFireArc.Count - 1];
		for (int i = 1; i < pointCount - 1; i++)
		{
			float fraction = i / (float)(pointCount - 1);
			// The cached arc is sampled at fraction. For example, with 10 cached points and
			// pointCount = 9, i = 3 gives 3.75, which lerps 0.75 of the way from arc[3] to arc[4]. Past the
			// last segment, the last cached point is used.
			int arcIndex = Mathf.FloorToInt(fraction * this.parentLauncher.cachedIndirectFireArc.Count);
			int nextArcIndex = arcIndex + 1;
			Vector3 point;
			if (nextArcIndex >= this.parentLauncher.cachedIndirectFireArc.Count)
			{
				point = this.parentLauncher.cachedIndirectFireArc[arcIndex];
			}
			else
			{
				point = Vector3.Lerp(this.parentLauncher.cachedIndirectFireArc[arcIndex], this.parentLauncher.cachedIndirectFireArc[nextArcIndex], fraction * this.parentLauncher.cachedIndirectFireArc.Count % 1f);
			}
			point += startShift * (1f - fraction);
			point += endShift * fraction;
			// Random wobble is added as in the direct path, but with no terrain check and no clamp
			// on negative y.
			float offsetLength = UnityEngine.Random.Range(-curveStrength, curveStrength);
			offset = Vector3.up * offsetLength;
			offset = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), travel) * offset;
			point += offset;
			points[i] = point;
		}
		// The first and last points are this missile's exact start and end; the cached arc shapes
		// only the points between them.
		points[pointCount - 1] = this.endPos;
		this.spline.Add(points);
	}

	protected override void OnPreFireComplete()
	{
		base.OnPreFireComplete();
		this.PlayProjectile();
	}

	protected override void OnImpact(float hitDamage = 0f, float structureDamage = 0f)
	{
		// The damage arguments are ignored in favour of the weapon's adjusted per-shot damage; the
		// trailing particles and Doppler stop at impact.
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
		// When the component is disabled, every sound on the projectile audio object is stopped
		// and the object unregistered.
		if (this.projectileAudioObject != null)
		{
			AkSoundEngine.StopAll(this.projectileAudioObject.gameObject);
			AkSoundEngine.UnregisterGameObj(this.projectileAudioObject.gameObject);
		}
	}

	public override void Reset()
	{
		// A missile still active when reset has its flight loop stopped first.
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

	/// <summary>
	/// Starting intensity of the impact light before it fades to zero.
	/// </summary>
	public float impactLightIntensity = 1000000f;

	private MissileLauncherEffect parentLauncher;

	public Transform tubeTransform;

	private bool isSRM;

	private bool isIndirect;

	private Vector3 preFireEndPos;

	private CurvySpline spline;

	public DopplerEffect doppler;

	/// <summary>
	/// Lower bound on spline points for indirect paths.
	/// </summary>
	public int IndirectArcMinPoints = 9;

	/// <summary>
	/// Curve strengths below this value produce no wobble.
	/// </summary>
	public float ArcMinForce = 0.1f;
}
