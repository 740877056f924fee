/*
 * Breaks a destructible structure made of many rigidbody pieces. It collects the pieces once and
 * keeps them kinematic until struck, then knocks, collapses or hides them and fades them out with
 * a stipple shader effect. Setup runs from OnEnable or BakeDestructionAssets; both fill the
 * children array through UpdateSnapshots, and every later routine walks that array. Impact picks
 * pieces by distance and either jolts them with RotateRoutine or drops them through
 * CollapseBodies, while FullCollapse takes down every remaining piece in timed batches, or through
 * pooled particle bursts when fakeCollapse is set. Each path ends in FadeRoutine, which swaps in
 * stipple material copies from a static dictionary shared by all instances. Tuning values are
 * static, so UpdateDestructionConstants changes them for every instance at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhysicsExplodeChildren : MonoBehaviour
{
	/// <summary>
	/// Tuning values shared by every instance; these defaults hold until UpdateDestructionConstants
	/// copies values from the terrain's DestructionConstants.
	/// </summary>
	private static float childLifetime = 15f;
	private static float rotateMaxDegrees = 10f;
	/// <summary>
	/// Seconds the impact jolt in RotateRoutine takes; at 60 frames per second the default 0.05
	/// covers about three frames.
	/// </summary>
	private static float rotateDuration = .05f;
	/// <summary>
	/// Half-range of the random X and Z jitter FullCollapse adds to the force direction; 0.3 gives
	/// each axis a value between -0.3 and 0.3.
	/// </summary>
	private static float fullCollapseRotMult = .3f;
	private static float baseForce = 100f;
	private static float explodeOutBaseForce = 250f;
	/// <summary>
	/// With the defaults, a delayed fade waits 15 × 0.85 = 12.75 seconds and then fades over the
	/// 2.25 seconds left of childLifetime.
	/// </summary>
	private static float fadeDelayMult = .85f;
	private static float disableTimeBuffer = 15f;
	/// <summary>
	/// Upper bound for impact force magnitudes and for the outward force in CollapseBodies.
	/// </summary>
	private static float maxForceMagnitude = 7500f;

	/// <summary>
	/// Maps each original material to its stipple-fade copy. GetPhysicsMaterial and
	/// GetStippleMaterial both fill it, so whichever sees a material first decides which copy later
	/// calls get. ClearStaticData destroys the copies.
	/// </summary>
	public static Dictionary<Material, Material> materialDictInstance = new Dictionary<Material, Material>();
	public static Shader _noInstanceShader;

	/// <summary>
	/// Looked up by name on first use and cached; if the lookup returns null it is retried on the
	/// next access.
	/// </summary>
	public static Shader noInstanceShader
	{
		get
		{
			if (_noInstanceShader == null)
			{
				_noInstanceShader = Shader.Find("BattleTech Standard Noinstance");
			}
			return _noInstanceShader;
		}
	}

	public bool fakeCollapse;
	public bool customCollapse;
	public ParticleSystem[] customVFX;
	public Transform buildingMover;
	public ParticleSystem impactFX;
	/// <summary>
	/// Explosion radius used for each piece in FullCollapseRoutine.
	/// </summary>
	public float radius;

	/// <summary>
	/// Only materials whose shader name matches the string checked here get a copy, switched to the
	/// no-instance shader with the stipple keyword on; anything else, null included, is returned
	/// unchanged.
	/// </summary>
	private Material GetPhysicsMaterial(Material oldMat)
	{
		if (oldMat != null && oldMat.shader != null && oldMat.shader.name == "BattleTech Standard")
		{
			Material newMat;
			if (!materialDictInstance.TryGetValue(oldMat, out newMat))
			{
				newMat = new Material(oldMat);
				newMat.shader = noInstanceShader;
				newMat.EnableKeyword("_STIPPLE_FADE");
				materialDictInstance.Add(oldMat, newMat);
			}
			return newMat;
		}
		else
		{
			return oldMat;
		}
	}

	/// <summary>
	/// Unlike GetPhysicsMaterial this keeps the original shader and only enables the stipple
	/// keyword. The material must not be null, because a null dictionary key throws.
	/// </summary>
	private Material GetStippleMaterial(Material oldMat)
	{
		Material newMat;
		if (!materialDictInstance.TryGetValue(oldMat, out newMat))
		{
			newMat = new Material(oldMat);
			newMat.EnableKeyword("_STIPPLE_FADE");
			materialDictInstance.Add(oldMat, newMat);
		}
		return newMat;
	}

	private static DestructionConstants _destructionConstantsComponent;
	/// <summary>
	/// Found lazily on the active terrain; it stays null, and is looked up again on the next
	/// access, while there is no active terrain or the terrain lacks the component.
	/// </summary>
	public static DestructionConstants destructionConstantsComponent
	{
		get
		{
			if (_destructionConstantsComponent == null && Terrain.activeTerrain != null)
			{
				_destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();
			}
			return _destructionConstantsComponent;
		}
	}

	/// <summary>
	/// Set by FullCollapse; once true, CollapseBodies ignores further partial collapses.
	/// </summary>
	public bool fullCollapseStarted;
	public List<PhysicsExplodeChild> fullCollapseSnapshots;
	public bool registered;
	public bool sceneInstancesBaked;
	public bool assetSetupRun;
	public bool snapshotsUpdated;
	/// <summary>
	/// Pieces collected by UpdateSnapshots; every impact, collapse and fade routine indexes this
	/// array.
	/// </summary>
	public PhysicsExplodeChild[] children;
	public DestructibleObject destructible; // parent that contains this component
	public bool useMeshColliders;

	/// <summary>
	/// Finds all child explody parts and generates snapshots of data to duplicate it closer to runtime.
	/// Makes all child Rigidbody components kinematic and puts them to sleep.
	/// </summary>
	public void UpdateSnapshots(bool forceUpdate = false)
	{
		// An earlier run makes this return at once unless forced, so OnEnable's setup happens once
		// while BakeDestructionAssets can still rebuild the array. GetComponentsInChildren without
		// includeInactive sees only active objects, including a Rigidbody on this object itself,
		// and pieces whose Initialize returns false are left out of children.
		if (snapshotsUpdated && !forceUpdate)
		{
			return;
		}
		snapshotsUpdated = true;

		Rigidbody[] childRigidbodies = GetComponentsInChildren<Rigidbody>();
		List<PhysicsExplodeChild> newChildren = new List<PhysicsExplodeChild>();
		PhysicsExplodeChild newChild;
		
		for (int i = 0; i < childRigidbodies.Length; i++)
		{
			childRigidbodies[i].isKinematic = true;
			childRigidbodies[i].Sleep();
			newChild = childRigidbodies[i].gameObject.GetComponent<PhysicsExplodeChild>();
			if (newChild == null)
			{
				newChild = childRigidbodies[i].gameObject.AddComponent<PhysicsExplodeChild>();
			}
			if (newChild.Initialize())
			{
				newChildren.Add(newChild);
			}
		}
		children = newChildren.ToArray();
	}

	/// <summary>
	/// Registers this component to the static component on the terrain so discovery becomes immediate and doesn't require FindObjectsOfType<>()
	/// </summary>
	private void RegisterPhysExplodeChildren()
	{
		Terrain terrain = Terrain.activeTerrain;
		// Nothing is registered, and registered stays false, while no active terrain carries
		// DestructionConstants.
		if (destructionConstantsComponent != null)
		{
			destructionConstantsComponent.physExplodeChildren.Add(this);
			registered = true;
		}
	}

	/// <summary>
	/// Updates snapshots and marks the asset setup as run.
	/// </summary>
	private void AssetSetup(bool bake = false)
	{
		// Passing bake as forceUpdate lets a bake rebuild snapshots that are already up to date.
		UpdateSnapshots(bake);
		assetSetupRun = true;
	}

	/// <summary>
	/// The values copied come from the terrain component's constants, which overwrite the argument;
	/// when no component is found the method returns and the static tuning values keep what they
	/// had.
	/// </summary>
	public static void UpdateDestructionConstants(DestructionConstants.DestructionConstantValues constants)
	{
		if (destructionConstantsComponent != null)
		{
			constants = destructionConstantsComponent.constants;
		}
		else
		{
			return;
		}

		childLifetime = constants.physExplodeChildLifetime;
		rotateDuration = constants.physExplodeRotateDuration;
		rotateMaxDegrees = constants.physExplodeRotateMaxDegrees;
		fullCollapseRotMult = constants.physExplodeFullCollapseRotMult;
		baseForce = constants.physExplodeBaseForce;
		explodeOutBaseForce = constants.physExplodeExplodeOutBaseForce;
		fadeDelayMult = constants.physExplodeFadeDelayMult;
		disableTimeBuffer = constants.physExplodeDisableTimeBuffer;
		maxForceMagnitude = constants.physExplodeMaxForceMagnitude;
	}

	/// <summary>
	/// Creates static versions of the child pieces and combines them for static batching.
	/// </summary>
	public void SetupPhysicsStaticChildren()
	{
		// Each child builds its own static copy under this transform; children returning null are
		// skipped, and the rest are combined with this object as the static batching root.
		List<GameObject> sourceObjects = new List<GameObject>();
		for (int i = 0; i < this.children.Length; i++)
		{
			GameObject newChild = this.children[i].CreateStaticChild(transform);
			if (newChild != null)
			{
				sourceObjects.Add(newChild);
			}
		}
		StaticBatchingUtility.Combine(sourceObjects.ToArray(), gameObject);
	}

	/// <summary>
	/// Takes the destructible child pieces that were instantiated and co-mingles their transform / rigidbody data with serialized data for destruction.
	/// </summary>
	private void OnEnable()
	{
		// Setup runs at most once per instance, and not at all when BakeDestructionAssets already
		// ran for the scene instance.
		if (assetSetupRun)
		{
			return;
		}
		if (!sceneInstancesBaked)
		{
			AssetSetup();
			if (!registered)
			{
				RegisterPhysExplodeChildren();
			}
			for (int i = children.Length-1; i >= 0; i--)
			{
				children[i].rsRigidbody.gameObject.SetActive(true);
				// Pieces lighter than 25 mass units become collapsable, so Impact drops them,
				// while heavier ones only get the rotation jolt; a mass of 10 collapses, a mass of
				// 40 only tilts.
				if (children[i].rsRigidbody.mass < 25f)
				{
					children[i].rsCollapsable = true;
				}
			}
			SetRenderProbeSettings(false);
		}
	}

	/// <summary>
	/// Renderers whose object name contains "split" sample light probes from this object's
	/// transform, and those whose bounds diagonal is under 0.25 stop casting shadows.
	/// </summary>
	private void SetRenderProbeSettings(bool bake)
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer mr in renderers)
		{
			if (mr.gameObject.name.Contains("split"))
			{
				mr.probeAnchor = gameObject.transform;
				if (mr.bounds.size.magnitude < .25f)
				{
					mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
			}
		}
	}

	/// <summary>
	/// Forces a fresh snapshot and marks the scene instances as baked, which makes later OnEnable
	/// calls skip their own setup.
	/// </summary>
	public void BakeDestructionAssets()
	{
		AssetSetup(bake: true);
		RegisterPhysExplodeChildren();
		for (int i = children.Length - 1; i >= 0; i--)
		{
			children[i].rsRigidbody.gameObject.SetActive(true);
			if (children[i].rsRigidbody.mass < 25f)
			{
				children[i].rsCollapsable = true;
			}
		}
		SetRenderProbeSettings(true);
		sceneInstancesBaked = true;
	}

	/// <summary>
	/// Destroys every cached material copy and resets the lazy statics so they are looked up again.
	/// </summary>
	public static void ClearStaticData()
	{
		if (materialDictInstance != null)
		{
			foreach (KeyValuePair<Material, Material> kvp in materialDictInstance)
			{
				GameObject.DestroyImmediate(kvp.Value);
			}
			materialDictInstance.Clear();
		}
		_destructionConstantsComponent = null;
		_noInstanceShader = null;
	}

	/// <summary>
	/// Returns the union of all renderer bounds, starting from the first; an empty array gives a
	/// default Bounds of zero size at the origin.
	/// </summary>
	public static Bounds CalculateBounds(Renderer[] renderers)
	{
		Bounds bounds = new Bounds();
		if (renderers.Length == 1)
		{
			bounds = renderers[0].bounds;
		}
		else
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				if (i == 0)
				{
					bounds = renderers[i].bounds;
				}
				else
				{
					bounds.Encapsulate(renderers[i].bounds);
				}
			}
		}
		return bounds;
	}

	/// <summary>
	/// An uncollapsed piece is hit when the clamped force divided by its squared distance, with the
	/// divisor floored at 1, is at least 1. With force 100, a piece 5 units away gives 100 / 25 = 4
	/// and is hit, one 12 units away gives 100 / 144 and is not, and anything within 1 unit takes
	/// the full force.
	/// </summary>
	public void Impact(Vector3 contactPoint, Vector3 impactForce, float forceMagnitude)
	{
		List<PhysicsExplodeChild> refreshedBodies = new List<PhysicsExplodeChild>();
		List<PhysicsExplodeChild> collapsingBodies = new List<PhysicsExplodeChild>();

		// clamp max amount of force to avoid exploding.
		forceMagnitude = Mathf.Min(forceMagnitude, maxForceMagnitude);

		float magnitudeRemaining = forceMagnitude;
		for (int i = children.Length - 1; i >= 0; i--)
		{
			if (!children[i].rsCollapsed)
			{
				float distanceFromHit = Vector3.Distance(contactPoint, children[i].rsTransform.position);
				if (magnitudeRemaining / Mathf.Max(1f, distanceFromHit * distanceFromHit) >= 1f)
				{
					// Any piece in range loses its static batched copy, even when its own object
					// is inactive.
					children[i].DisableStaticChild();

					// Active collapsable pieces get zero health and fall; active heavier pieces
					// only get a short random rotation.
					if (children[i].rsCollapsable)
					{
						if (children[i].rsRigidbody.gameObject.activeSelf)
						{
							children[i].rsHealth = 0f;
							collapsingBodies.Add(children[i]);
						}
					}
					else
					{
						if (children[i].rsRigidbody.gameObject.activeSelf)
						{
							refreshedBodies.Add(children[i]);
						}
					}
				}
			}
		}
		if (refreshedBodies.Count > 0)
		{
			StartCoroutine(RotateRoutine(refreshedBodies));
		}
		if (collapsingBodies.Count > 0)
		{
			CollapseBodies(collapsingBodies, contactPoint, impactForce, forceMagnitude);
		}
	}

	/// <summary>
	/// Does nothing after FullCollapse has started. The outward force is the impact magnitude times
	/// baseForce, capped: magnitude 50 gives 5000, while magnitude 100 would give 10000 and is cut
	/// to 7500 with the defaults.
	/// </summary>
	public void CollapseBodies(List<PhysicsExplodeChild> collapsingBodies, Vector3 contactPoint, Vector3 impactForce, float forceMagnitude)
	{
		if (fullCollapseStarted)
		{
			return;
		}

		float forceOutwards = Mathf.Min(maxForceMagnitude, forceMagnitude * baseForce);

		for (int i = collapsingBodies.Count - 1; i >= 0; i--)
		{
			PhysicsExplodeChild child = collapsingBodies[i];

			// Only pieces still kinematic are switched to physics; pieces in terrain go to the
			// NoCollision layer, others to VFXPhysicsActive.
			if (child.rsRigidbody.isKinematic)
			{
				if (!child.rsIsInTerrain)
				{
					child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
				}
				else
				{
					child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("NoCollision");
				}

				child.rsRigidbody.isKinematic = false;
				child.rsRigidbody.Sleep();

				// if piece is a flimsy, pass to dobj
				if (child.isFlimsyObject && child.destructibleObj != null)
				{
					DestructibleObject dObj = child.destructibleObj;
					dObj.CollapseDependentFlimsies(forceMagnitude);
					if (dObj.isCollapsed)
					{
						// This skips the rsCollapsed assignment below, so the piece is not marked
						// collapsed here.
						continue;
					}
					else
					{
						dObj.SimpleFlimsyCollapse(contactPoint, forceMagnitude, Vector3.Distance(child.rsPosition, contactPoint), 0f);
					}
				}
				else
				{
					child.rsRigidbody.AddExplosionForce(forceOutwards, contactPoint, Vector3.Distance(child.rsPosition, contactPoint));
				}
			}

			child.rsCollapsed = true;
		}

		// Collapsed pieces fade after the delay FadeRoutine computes for a non-immediate start.
		StartCoroutine(FadeRoutine(collapsingBodies.ToArray(), startImmediately: false));
	}

	/// <summary>
	/// Hides pieces with particle bursts instead of physics. The burst count is a tenth of the
	/// pieces, clamped to 5..200: 30 pieces give 3, raised to 5, and 3000 give 300, cut to 200.
	/// Indices are random and may repeat, so fewer distinct pieces than bursts can be hidden.
	/// </summary>
	private IEnumerator FakeCollapse(Vector3 forceDirection, float forceMagnitude, bool explode)
	{
		PhysicsExplodeChild child = null;

		int particleCount = Mathf.FloorToInt(this.children.Length) / 10;
		particleCount = Mathf.Clamp(particleCount, 5, 200);
		float waitTime = 0f;
		float t = 0f;
		int randomIndex = 0;

		DestructionConstants.DestructionPooledParticle particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;

		if (destructible != null)
		{
			// Burst size follows the structure's size; unset and unlisted sizes keep the medium
			// burst.
			switch (destructible.structSize)
			{
				case DestructibleObject.DestructibleSize.small:
					{
						particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstSmall;
						break;
					}
				case DestructibleObject.DestructibleSize.medium:
					{
						particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;
						break;
					}
				case DestructibleObject.DestructibleSize.large:
					{
						particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstLarge;
						break;
					}
				case DestructibleObject.DestructibleSize.huge:
					{
						particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstHuge;
						break;
					}
				case DestructibleObject.DestructibleSize.unset:
					{
						particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;
						break;
					}
				default:
					{
						break;
					}
			}

			if (PhysicsExplodeChildren.destructionConstantsComponent != null)
			{
				for (int i = 0; i < particleCount; i++)
				{
					randomIndex = UnityEngine.Random.Range(0, this.children.Length);
					PhysicsExplodeChildren.destructionConstantsComponent.PlayPooledDestructionVFX(particleSize, this.children[randomIndex].transform.position, null);
					this.children[randomIndex].gameObject.SetActive(false);
					this.children[randomIndex].rsCollapsed = true;
					// Each burst is followed by a random pause of 0.01 to 0.1 seconds, counted in
					// frame time.
					waitTime = UnityEngine.Random.Range(0.01f, 0.1f);
					t = 0f;
					while (t < waitTime)
					{
						t += Time.deltaTime;
						yield return null;
					}
				}
			}
		}

		// Pieces no burst has hidden are marked collapsed here and faded at once over one second.
		List<PhysicsExplodeChild> remainingChildren = new List<PhysicsExplodeChild>();
		for (int j = 0; j < this.children.Length; j++)
		{
			child = this.children[j];
			if (!(child == null))
			{
				if (!child.rsCollapsed)
				{
					child.rsCollapsed = true;
					remainingChildren.Add(child);
				}
			}
		}

		if (this.destructible != null)
		{
			this.destructible.PlayDestructibleAudio(this.destructible.transform.position);
		}

		StartCoroutine(FadeRoutine(remainingChildren.ToArray(), startImmediately: true, altFadeTime: 1f));
	}

	/// <summary>
	/// Marks the full collapse and enables this object and its parents, since StartCoroutine needs
	/// an active object. It then takes the fake path or hands every uncollapsed piece to
	/// FullCollapseRoutine.
	/// </summary>
	public void FullCollapse(Vector3 forceDirection, float forceMagnitude, bool explode = false)
	{
		fullCollapseStarted = true;

		DestructibleObject.EnableThisAndAllParentGameObjects(this.transform);

		if (fakeCollapse)
		{
			StartCoroutine(FakeCollapse(forceDirection, forceMagnitude, explode));
			return;
		}

		List<Vector3> randomForces = new List<Vector3>();
		List<PhysicsExplodeChild> collapsingChildren = new List<PhysicsExplodeChild>();

		PhysicsExplodeChild child = null;
		for (int i = 0; i < this.children.Length; i++)
		{
			child = this.children[i];
			if (!child.rsCollapsed)
			{
				child.DisableStaticChild();
				// A piece's own DestructibleObject is marked collapsed and the component disabled.
				if (child.destructibleObj != null)
				{
					child.destructibleObj.isCollapsed = true;
					child.destructibleObj.enabled = false;
				}
				// Large pieces skip the layer change and random force here; FullCollapseRoutine
				// first tries to replace them with a particle burst.
				if (child.isLargePiece)
				{
					collapsingChildren.Add(child);
				}
				else
				{
					if (!child.rsIsInTerrain)
					{
						child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
					}
					else
					{
						child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("NoCollision");
					}

					Vector3 randomImpactForce = new Vector3((UnityEngine.Random.value * 2f - 1f) * fullCollapseRotMult, 0, (UnityEngine.Random.value * 2f - 1f) * fullCollapseRotMult);
					randomImpactForce += forceDirection;
					randomForces.Add(randomImpactForce);

					collapsingChildren.Add(child);
				}
			}
		}

		// Sorted by rising height; FullCollapseRoutine walks the array from the end, so the
		// highest pieces are released first.
		collapsingChildren.Sort((x, y) => x.rsPosition.y.CompareTo(y.rsPosition.y));

		if (destructible != null)
		{
			destructible.PlayDestructibleAudio(destructible.transform.position);
		}

		StartCoroutine(FullCollapseRoutine(collapsingChildren.ToArray(), randomForces.ToArray(), forceDirection, forceMagnitude, explode));
	}

	private IEnumerator RotateRoutine(List<PhysicsExplodeChild> impactedBodies)
	{
		Quaternion[] starts = new Quaternion[impactedBodies.Count];
		Quaternion[] ends = new Quaternion[impactedBodies.Count];
		for (int i = impactedBodies.Count - 1; i >= 0; i--)
		{
			starts[i] = impactedBodies[i].rsTransform.rotation;
			ends[i] = Quaternion.RotateTowards(starts[i], starts[i] * new Quaternion(UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f), rotateMaxDegrees);
		}
		float t = 0f;
		while (t < rotateDuration)
		{
			for (int i = impactedBodies.Count - 1; i >= 0; i--)
			{
				impactedBodies[i].rsTransform.rotation = Quaternion.Slerp(starts[i], ends[i], Mathf.Clamp01(t / rotateDuration));
			}
			t += Time.deltaTime;
			yield return null;
		}
	}

	private DestructionConstants.DestructionPooledParticle DetermineVFXType(PhysicsExplodeChild.PieceSize pieceSize)
	{
		DestructionConstants.DestructionPooledParticle particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;
		switch (pieceSize)
		{
			case PhysicsExplodeChild.PieceSize.small:
				{
					particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstSmall;
					break;
				}
			case PhysicsExplodeChild.PieceSize.medium:
				{
					particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;
					break;
				}
			case PhysicsExplodeChild.PieceSize.large:
				{
					particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstLarge;
					break;
				}
			default:
				{
					break;
				}
		}
		return particleSize;
	}

	/// <summary>
	/// A full collapse is spread over about this many seconds, pausing between batches of this many
	/// pieces.
	/// </summary>
	public static float fullCollapseTime = 3f;
	public static int fullCollapseBatchSize = 25;

	/// <summary>
	/// The outward force is the clamped magnitude times explodeOutBaseForce when exploding, or
	/// baseForce otherwise, then capped at 7500: magnitude 20 with explode gives 5000, magnitude 40
	/// gives 10000 and is capped.
	/// </summary>
	public IEnumerator FullCollapseRoutine(PhysicsExplodeChild[] impactedBodies, Vector3[] randomForces, Vector3 forceDirection, float forceMagnitude, bool explode)
	{
		Quaternion[] starts = new Quaternion[impactedBodies.Length];
		Quaternion[] ends = new Quaternion[impactedBodies.Length];

		forceMagnitude = Mathf.Min(forceMagnitude, maxForceMagnitude);
		float explodeOutForce;
		if (explode)
		{
			explodeOutForce = forceMagnitude * explodeOutBaseForce;
		}
		else
		{
			explodeOutForce = forceMagnitude * baseForce;
		}
		explodeOutForce = Mathf.Min(explodeOutForce, 7500f);

		// All explosion forces radiate from this object's own position rather than from a hit
		// point.
		Vector3 contactPoint = gameObject.transform.position;

		PhysicsExplodeChild child = null;

		float startTime = Time.timeSinceLevelLoad;
		int count = 0;

		int batchCounter = 0;
		// Integer division: 100 pieces give 100 / 25 = 4 batches and 0.75 seconds per pause. Under
		// 25 pieces the divisor is zero and the float result is infinite, but the batch counter
		// then never reaches the batch size, so no pause happens.
		float collapseIncrement = fullCollapseTime / (impactedBodies.Length / fullCollapseBatchSize);

		for (int i = impactedBodies.Length - 1; i >= 0; i--)
		{
			child = impactedBodies[i];
			// A large piece that gets a pooled burst is hidden and counted as collapsed; if the
			// burst does not play, the piece falls through to the physics path.
			if (child.isLargePiece && destructionConstantsComponent != null)
			{
				var particleSize = DestructionConstants.DestructionPooledParticle.concreteBurstMedium;

				particleSize = DetermineVFXType(child.pieceSize);

				if (destructionConstantsComponent.PlayPooledDestructionVFX(particleSize, child.gameObject.transform.position, child.rsMeshRenderer))
				{
					child.gameObject.SetActive(false);
					child.rsCollapsed = true;
					continue;
				}
			}

			if (!child.rsCollapsed)
			{
				// Pieces without a live, active rigidbody object are skipped and stay uncollapsed.
				if (child.rsRigidbody == null) continue;
				if (child.rsRigidbody.gameObject == null) continue;
				if (child.rsRigidbody.gameObject.Equals(null)) continue;
				if (!child.rsRigidbody.gameObject.activeSelf) continue;

				if (!child.rsIsInTerrain)
				{
					child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("VFXPhysicsActive");
				}
				else
				{
					child.rsRigidbody.gameObject.layer = LayerMask.NameToLayer("NoCollision");
				}

				child.rsRigidbody.isKinematic = false;

				child.rsCollapsed = true;
				// The random term moves the force by at most one unit. ForceMode.Acceleration
				// makes the result independent of the body's mass, and the negated force is passed
				// as the upwards modifier.
				float forceInPerp = Mathf.Max(0f, explodeOutForce + (UnityEngine.Random.value * 2f - 1f));
				child.rsRigidbody.AddExplosionForce(forceInPerp, contactPoint, radius, forceInPerp * -1f, ForceMode.Acceleration);

				starts[i] = child.rsTransform.rotation;
				var targetRot = new Quaternion(UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f, UnityEngine.Random.value - .5f);
				ends[i] = Quaternion.RotateTowards(starts[i], starts[i] * targetRot, rotateMaxDegrees);

				// Every 26th processed piece, after its force is applied, waits until count ×
				// collapseIncrement seconds have passed since the routine began; with 100 pieces
				// the pauses end at 0.75, 1.5 and 2.25 seconds.
				if (batchCounter == fullCollapseBatchSize)
				{
					batchCounter = 0;
					bool timerElapsed = false;
					float timerMark = collapseIncrement * ++count;
					while (!timerElapsed)
					{
						if (Time.timeSinceLevelLoad - startTime > timerMark)
						{
							timerElapsed = true;
						}
						yield return null;
					}
					yield return null;
				}
				else
				{
					batchCounter++;
				}
			}
		}

		// With default tuning the pieces wait 12.75 seconds and fade over 2.25; if childLifetime
		// is not 15, the fade lasts the full 15 seconds instead.
		StartCoroutine(FadeRoutine(impactedBodies, startImmediately: false, altFadeTime: 15f));
	}

	/// <summary>
	/// When altFadeTime equals childLifetime the fade fills what is left of the lifetime after the
	/// delay; any other value is used directly as the fade length.
	/// </summary>
	public IEnumerator FadeRoutine(PhysicsExplodeChild[] fadingSnapshots, bool startImmediately = false, float altFadeTime = 15f, bool preventDisable = false)
	{
		float fadeDelay;
		if (startImmediately)
		{
			fadeDelay = 0f;
		}
		else
		{
			fadeDelay = childLifetime * fadeDelayMult;
		}
		float fadeTime;
		if (altFadeTime != childLifetime)
		{
			fadeTime = altFadeTime;
		}
		else
		{
			fadeTime = childLifetime - fadeDelay;
		}
		MaterialPropertyBlock mpb = new MaterialPropertyBlock();
		float[] childFadeTimes = new float[fadingSnapshots.Length];
		// Renderers on active pieces are turned on with _StippleFade set to 1 before the delay
		// starts.
		mpb.SetFloat("_StippleFade", 1f);
		int m;
		int n;
		for (m = fadingSnapshots.Length - 1; m >= 0; m--)
		{
			if (fadingSnapshots[m].rsRigidbody != null && fadingSnapshots[m].rsRenderers.Length != 0)
			{
				for (n = 0; n < fadingSnapshots[m].rsRenderers.Length; n++)
				{
					if (fadingSnapshots[m].rsRigidbody.gameObject.activeSelf)
					{
						fadingSnapshots[m].rsRenderers[n].enabled = true;
						fadingSnapshots[m].rsRenderers[n].SetPropertyBlock(mpb);
					}
				}
				// Each piece fades up to 0.3 seconds sooner than fadeTime, so pieces vanish at
				// staggered moments; pieces skipped here keep a fade time of zero.
				childFadeTimes[m] = fadeTime - (UnityEngine.Random.value * 0.30f);
			}
		}
		yield return new WaitForSeconds(fadeDelay);
		float t = 0f;
		while (t < fadeTime)
		{
			for (int i = fadingSnapshots.Length - 1; i >= 0; i--)
			{
				if (fadingSnapshots[i].rsRigidbody != null && fadingSnapshots[i].rsRigidbody.gameObject.activeSelf && fadingSnapshots[i].rsRenderers.Length != 0)
				{
					for (int j = 0; j < fadingSnapshots[i].rsRenderers.Length; j++)
					{
						// Materials lacking the stipple keyword are swapped for cached copies
						// through sharedMaterials, which avoids creating per-renderer material
						// instances; this runs for each renderer every frame.
						var mats = fadingSnapshots[i].rsRenderers[j].sharedMaterials;
						for (var k = 0; k < mats.Length; k++)
						{
							if (mats[k] != null)
							{
								if (!mats[k].IsKeywordEnabled("_STIPPLE_FADE"))
								{
									mats[k] = GetStippleMaterial(mats[k]);
								}
							}
						}
						fadingSnapshots[i].rsRenderers[j].sharedMaterials = mats;
						// Alpha drops linearly: with a piece fade time of 2 seconds, t = 0.5 gives
						// 0.75, and once it reaches zero the renderer is turned off instead.
						float alphaValue = 1f - (t / childFadeTimes[i]);
						if (alphaValue <= 0f)
						{
							fadingSnapshots[i].rsRenderers[j].enabled = false;
						}
						else
						{
							mpb.SetFloat("_StippleAlpha", alphaValue);
							fadingSnapshots[i].rsRenderers[j].SetPropertyBlock(mpb);
						}

					}
				}
			}
			yield return null;
			t += Time.deltaTime;
		}

		yield return new WaitForSeconds(2f);

		// force all pieces disabled in case.
		for (int i = fadingSnapshots.Length - 1; i >= 0; i--)
		{
			for (int j = 0; j < fadingSnapshots[i].rsRenderers.Length; j++)
			{
				fadingSnapshots[i].rsRenderers[j].enabled = false;
				fadingSnapshots[i].rsRenderers[j].gameObject.SetActive(false);
			}
		}

		// Callers passing preventDisable keep the root object active after the pieces are hidden.
		if (preventDisable) yield break;

		// The root is deactivated only when every piece in children is collapsed and t has reached
		// fadeTime plus disableTimeBuffer.
		bool checkChildrenActive = true;
		for (int i = children.Length - 1; i >= 0; i--)
		{
			if (!children[i].rsCollapsed)
			{
				checkChildrenActive = false;
				break;
			}
		}
		if (checkChildrenActive)
		{
			if (t > fadeTime + disableTimeBuffer || t == fadeTime + disableTimeBuffer) // give a bit extra time to make sure buffer overrides any disablement by destructible
			{
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Detaches this object to the scene root; Unity keeps its world position and rotation.
	/// </summary>
	public void Deparent()
	{
		transform.parent = null;
	}
}
