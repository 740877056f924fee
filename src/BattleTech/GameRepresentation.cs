/*
 * Ties a combatant to its scene object and turns pointer events into message-center messages.
 * Awake caches sibling components, and Init attaches the combatant and places the transform. Six
 * flag properties each call refreshHighlight, which picks one highlight type by fixed priority;
 * SetHighlightIntensity writes the matching intensity to the edge component only when that type
 * changes. Pooled particle effects are spawned here, and those that are not one-shot are tracked
 * by name so they can be paused, resumed or sent back to the pool. A wind zone blends while the
 * combatant moves, and most animation and effect hooks are empty virtuals for subclasses.
 */
using BattleTech.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech;
using UnityEngine;
using UnityEngine.EventSystems;
using fastJSON;
using ZENVORIA.Logging;

namespace BattleTech
{
	/// <summary>
	/// This class represents objects on the battle grid, capable of
	/// being targeted and having attacks applied to them
	/// </summary>
	public class GameRepresentation : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// Shared by every instance; Update and PlayVFXAt log their errors through it.
		/// </summary>
		[NonSerialized]
		[JsonIgnore]
		public static readonly ILog initLogger = Logger.GetLogger("CombatLog.Initialization", LogLevel.Warning);

		/// <summary>
		/// Set only by Init when it gets a non-null actor, and cleared in OnDestroy.
		/// </summary>
		protected ICombatant _parentCombatant;
		public ICombatant parentCombatant { get { return _parentCombatant; } }
		/// <summary>
		/// The same combatant cast to AbstractActor, so it is null for other combatants; Update's
		/// off-screen check needs it.
		/// </summary>
		protected AbstractActor _parentActor;

		/// <summary>
		/// This field and the other cached component fields below are filled once in Awake from
		/// components on this same object; any of them is null when the object lacks that
		/// component.
		/// </summary>
		[HideInInspector]
		public GameObject thisGameObject;
		[HideInInspector]
		public Transform thisTransform;
		[HideInInspector]
		public CharacterController thisCharacterController;
		[HideInInspector]
		public Animator thisAnimator;
		[HideInInspector]
		public InverseKinematic thisIKController;
		[HideInInspector]
		public AkGameObj audioObject;
		/// <summary>
		/// Created in Init only when both an audio object and a pilot exist; OnDestroy breaks the
		/// link on both sides.
		/// </summary>
		public PilotRepresentation pilotRep;
		[HideInInspector]
		public Transform parentTransform;
		/// <summary>
		/// OnDestroy calls Clear on this list with no null check.
		/// </summary>
		public List<Renderer> renderers;
		public Transform[] vfxTransforms;
		protected Collider[] _allRaycastColliders;

		/// <summary>
		/// The first read gathers every collider in the children, inactive ones included, and keeps
		/// the array. Colliders added later are not picked up.
		/// </summary>
		virtual public Collider[] AllRaycastColliders
		{
			get
			{
				if (_allRaycastColliders == null)
				{
					_allRaycastColliders = gameObject.GetComponentsInChildren<Collider>(true);
				}
				return _allRaycastColliders;
			}
		}

		/// <summary>
		/// currentHighlight starts at None, the enum's default, and refreshHighlight never picks
		/// None. The first refresh is therefore never skipped as unchanged.
		/// </summary>
		protected enum HighlightType
		{
			None,
			Default,
			AvailableSelection,
			AvailableTarget,
			Selected,
			Targeted,
			Hovered,
			Dead
		}

		/// <summary>
		/// Dead maps to -1, the two available types to 0.5, and selected, targeted and hovered to
		/// 1.0. The Default type falls to the switch's default branch and gets the off value 0, not
		/// highlightDefaultIntensity.
		/// </summary>
		private static readonly float hightlightDeadIntensity = -1.0f;
		private static readonly float highlightOffIntensity = 0.0f;
		private static readonly float highlightDefaultIntensity = 0.5f;
		private static readonly float highlightSelectedIntensity = 1.0f;


		public bool VisibleToPlayer
		{
			get
			{
				// With no combatant or no combat state, nothing counts as visible.
				if (parentCombatant == null || parentCombatant.Combat == null)
				{
					return false;
				}
				// A friendly team sees the combatant regardless of line of sight; any other team
				// needs LOSFull from the local player's team.
				return parentCombatant.team.IsFriendly(parentCombatant.Combat.LocalPlayerTeam) || parentCombatant.Combat.LocalPlayerTeam.VisibilityToTarget(parentCombatant as AbstractActor) == VisibilityLevel.LOSFull;
			}
		}



		protected PropertyBlockManager propertyBlock
		{
			get
			{
				// A hit is cached, but a miss leaves the field null, so the next read searches the
				// children again.
				if (_propertyBlock == null)
				{
					_propertyBlock = GetComponentInChildren<PropertyBlockManager>();
				}
				return _propertyBlock;
			}
		}

		private PropertyBlockManager _propertyBlock = null;

		/// <summary>
		/// Init depends on thisTransform and audioObject, which are cached here.
		/// </summary>
		public void Awake()
		{
			thisGameObject = gameObject;
			thisTransform = transform;
			thisCharacterController = GetComponent<CharacterController>();
			thisAnimator = GetComponent<Animator>();
			thisIKController = GetComponent<InverseKinematic>();
			audioObject = GetComponent<AkGameObj>();
		}

		private void OnDestroy()
		{
			// Unsubscribes first, while Combat is still set; the references are dropped
			// afterwards.
			OnCombatGameDestroyed();

			if (audioObject != null)
			{
				AkSoundEngine.StopAll(audioObject.gameObject);
			}
			persistentVFXParticles.Clear();
			if (pilotRep != null)
			{
				pilotRep.gameRep = null;
			}
			pilotRep = null;
			_propertyBlock = null;
			renderers.Clear();
			_parentCombatant = null;
			_parentActor = null;
		}

		/// <summary>
		/// Removes the subscriptions that InitWindZone adds. It does nothing when Init never set
		/// Combat.
		/// </summary>
		virtual public void OnCombatGameDestroyed()
		{
			if (Combat != null)
			{
				Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMoveBegin, OnMovementBegin);
				Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMovementEnd);
			}
		}

		virtual public void Init(ICombatant actor, Transform parentTransform, bool isParented, bool leaveMyParentTransformOutOfThis, string parentDisplayName)
		{
			if (actor != null)
			{
				// Combat and both parent references stay unset for a null actor.
				Combat = actor.Combat;
				_parentCombatant = actor;
				_parentActor = actor as AbstractActor;
			}
			
			// Unless the caller keeps the current parent, the object is first detached to the
			// scene root.
			if (leaveMyParentTransformOutOfThis == false)
			{
				this.parentTransform = null;
				thisTransform.parent = null;
			}

			if (parentTransform != null)
			{
				if (isParented)
				{
					this.parentTransform = parentTransform;
					// Parented: becomes a child with identity local position, rotation and scale,
					// so it sits exactly on the parent.
					thisTransform.parent = parentTransform;
					thisTransform.localPosition = Vector3.zero;
					thisTransform.localRotation = Quaternion.identity;
					thisTransform.localScale = Vector3.one;
				}
				else
				{
					// Not parented: the given transform's local values are copied onto this
					// transform's own local values. If the object was detached above, these act as
					// world values; for example, a localPosition of (3,0,4) places the object at
					// world (3,0,4).
					thisTransform.localPosition = parentTransform.localPosition;
					thisTransform.localRotation = parentTransform.localRotation;
					thisTransform.localScale = parentTransform.localScale;
				}
			}
			
			if (actor != null)
			{
				// A new list copies the names, so later edits to persistentDmgList leave the
				// combat constants alone.
				persistentDmgList = new List<string>(actor.Combat.Constants.VFXNames.persistentDamageNames);
			}
			else
			{
				persistentDmgList = new List<string>();
			}

			if (audioObject != null)
			{
				// The pilot voice switches are set only when the pilot definition names a voice,
				// but a PilotRepresentation is built for any pilot.
				audioObject.listenerMask = 0;
				Pilot pilot = parentCombatant.GetPilot();
				if (pilot != null)
				{
					if (!string.IsNullOrEmpty(pilot.pilotDef.Voice))
					{
						WwiseManager.SetSwitch<AudioSwitch_dialog_character_type_pilots>(pilot.pilotVoice, audioObject);
						WwiseManager.SetSwitch<AudioSwitch_dialog_dark_light>(AudioSwitch_dialog_dark_light.light, audioObject);
					}
					pilotRep = new PilotRepresentation(this, pilot, audioObject);
				}
			}
		}

		public virtual void StartPersistentAudio()
		{
		}

		public virtual void StopPersistentAudio()
		{
		}

		virtual protected void Update()
		{
			// Runs only for an actor teleported off screen once the encounter has begun.
			if (_parentActor != null && _parentActor.IsTeleportedOffScreen && EncounterLayerParent.encounterBegan)
			{
				// Time accumulates across frames. Once it reaches 20 seconds (about 1200 frames at
				// 60 fps), the actor is sent back to its spawner's spawn point and the timer
				// restarts.
				if (timePlacedOffScreen < timeLimitOffScreen)
				{
					timePlacedOffScreen += Time.deltaTime;
				}
				else
				{
					initLogger.LogError("ENGAGING SAFETY TELEPORT", this);
					Combat.ItemRegistry.GetItemByGUID<UnitSpawnPointGameLogic>(_parentActor.spawnerGUID).TeleportUnitToSpawnPoint(_parentActor);
					timePlacedOffScreen = 0.0f;
				}
			}
		}

		virtual protected void LateUpdate()
		{
		}

		private float timePlacedOffScreen = 0.0f;
		private readonly float timeLimitOffScreen = 20.0f;

		virtual public void OnPlayerVisibilityChanged(VisibilityLevel newLevel)
		{
		}

		virtual public void SetVFXColliderEnabled(bool isEnabled)
		{
		}

		#region Highlighting
		/// <summary>
		/// InitHighlighting sets it. SetHighlightIntensity and SetHighlightColor return early while
		/// it is null.
		/// </summary>
		protected MechEdgeSelection edgeHighlight { get; set; }
		protected HighlightType currentHighlight { get; set; }

		private bool isTargetable { get; set; }
		/// <summary>
		/// This setter and the other flag setters below store the value and then refresh, so the
		/// highlight depends only on the combined flags, not on the order they were set in.
		/// </summary>
		public bool IsTargetable
		{
			get
			{
				return isTargetable;
			}
			set
			{
				isTargetable = value;
				refreshHighlight();
			}
		}

		private bool isTargeted { get; set; }
		public bool IsTargeted
		{
			get
			{
				return isTargeted;
			}
			set
			{
				isTargeted = value;
				refreshHighlight();
			}
		}

		private bool isAvailable { get; set; }
		public bool IsAvailable
		{
			get
			{
				return isAvailable;
			}
			set
			{
				isAvailable = value;
				refreshHighlight();
			}
		}

		private bool isSelected { get; set; }
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
				refreshHighlight();
			}
		}

		private bool isHovered { get; set; }
		public bool IsHovered
		{
			get
			{
				return isHovered;
			}
			set
			{
				isHovered = value;
				refreshHighlight();
			}
		}

		private bool isDead { get; set; }
		public bool IsDead
		{
			get
			{
				return isDead;
			}
			set
			{
				isDead = value;
				refreshHighlight();
			}
		}

		protected void InitHighlighting()
		{
			// Looks only on this object; refreshing at once applies any flags set before the
			// component was found.
			edgeHighlight = GetComponent<MechEdgeSelection>();
			if (edgeHighlight != null)
			{
				refreshHighlight();
			}
		}

		public void SetHighlightColor(CombatGameState combat, Team team)
		{
			if (edgeHighlight == null)
			{
				return;
			}
			// The local player's own team is always Player; other teams map by hostility, and
			// anything neither friendly nor enemy becomes Other.
			if (team.LocalPlayerControlsTeam)
			{
				edgeHighlight.SetTeam(MechEdgeSelection.PlayerTeam.Player);
			}
			else
			{
				switch (combat.HostilityMatrix.GetHostilityOfLocalPlayer(team))
				{
					case Hostility.FRIENDLY:
						edgeHighlight.SetTeam(MechEdgeSelection.PlayerTeam.Ally);
						break;
					case Hostility.ENEMY:
						edgeHighlight.SetTeam(MechEdgeSelection.PlayerTeam.Enemy);
						break;
					default:
						edgeHighlight.SetTeam(MechEdgeSelection.PlayerTeam.Other);
						break;
				}
			}
		}

		public void RefreshEdgeCache()
		{
			propertyBlock.UpdateCache();
			edgeHighlight.RefreshCache(false);
		}

		public void FadeIn(float length)
		{
			propertyBlock.FadeIn(length);
		}


		public void FadeOut(float length)
		{
			// After the same length, the whole object is deactivated by the coroutine below.
			propertyBlock.FadeOut(length);
			StartCoroutine(TurnOffWhenFaded(length));
		}

		private IEnumerator TurnOffWhenFaded(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Priority runs Dead, Selected, Targeted, Hovered, Targetable, Available, then Default.
		/// For example, a unit that is both hovered and targetable shows Hovered: intensity 1.0
		/// with isSelected true.
		/// </summary>
		protected void refreshHighlight()
		{
			if (isDead)
			{
				SetHighlightIntensity(HighlightType.Dead);
			}
			else if (isSelected)
			{
				SetHighlightIntensity(HighlightType.Selected);
			}
			else if (isTargeted)
			{
				SetHighlightIntensity(HighlightType.Targeted);
			}
			else if (isHovered)
			{
				SetHighlightIntensity(HighlightType.Hovered);
			}
			else if (isTargetable)
			{
				SetHighlightIntensity(HighlightType.AvailableTarget);
			}
			else if (isAvailable)
			{
				SetHighlightIntensity(HighlightType.AvailableSelection);
			}
			else
			{
				SetHighlightIntensity(HighlightType.Default);
			}
		}

		protected void SetHighlightAlpha(float alpha)
		{
			// The 0.001 tolerance skips writes and refreshes for float changes too small to
			// matter.
			if (Mathf.Abs(edgeHighlight.Alpha - alpha) > 0.001f)
			{
				edgeHighlight.Alpha = alpha;
				refreshHighlight();
			}
		}

		protected void SetHighlightIntensity(HighlightType value)
		{
			// Returning on an unchanged type makes repeated refreshes cheap. It also means an
			// intensity changed elsewhere on edgeHighlight is not rewritten until the type
			// changes.
			if (edgeHighlight == null || value == currentHighlight)
			{
				return;
			}
			currentHighlight = value;
			switch (value)
			{
				case HighlightType.Dead:
					edgeHighlight.Intensity = hightlightDeadIntensity;
					edgeHighlight.isSelected = false;
					break;
				case HighlightType.AvailableSelection:
				case HighlightType.AvailableTarget:
					edgeHighlight.isSelected = false;
					edgeHighlight.Intensity = highlightDefaultIntensity;
					break;
				case HighlightType.Selected:
				case HighlightType.Targeted:
				case HighlightType.Hovered:
					edgeHighlight.Intensity = highlightSelectedIntensity;
					edgeHighlight.isSelected = true;
					break;
				default:
					edgeHighlight.Intensity = highlightOffIntensity;
					edgeHighlight.isSelected = false;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Set by Init from the actor; InitWindZone and the movement handlers read it.
		/// </summary>
		private CombatGameState Combat { get; set; }

		public WindZone windZone;

		/// <summary>
		/// The wind strength read from the zone in InitWindZone; movement blends back up to it.
		/// </summary>
		private float baseWindIntensity;

		/// <summary>
		/// The wind zone starts hidden. Its strength is kept as the base that moves blend to.
		/// </summary>
		protected void InitWindZone()
		{
			if (windZone != null)
			{
				baseWindIntensity = windZone.windMain;
				windZone.gameObject.SetActive(false);
				// These subscriptions need Combat, so InitWindZone must run after Init;
				// OnCombatGameDestroyed removes them.
				Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMoveBegin, OnMovementBegin);
				Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorMoveEnd, OnMovementEnd);
			}
		}

		private void OnMovementBegin(MessageCenterMessage message)
		{
			ActorMoveBeginMessage actorMessage = message as ActorMoveBeginMessage;
			AbstractActor affectedActor = Combat.FindActorByGUID(actorMessage.affectedObjectGuid);
			// Every actor's move messages arrive here; only moves of this representation's own
			// combatant start a blend.
			if (affectedActor == parentCombatant)
			{
				// Ramps up to the base strength over 0.5 s when moving begins; the end handler
				// fades to zero over 2 s.
				StartCoroutine(BlendWind(baseWindIntensity, 0.5f));
			}
		}

		private void OnMovementEnd(MessageCenterMessage message)
		{
			ActorMoveEndMessage actorMessage = message as ActorMoveEndMessage;
			AbstractActor affectedActor = Combat.FindActorByGUID(actorMessage.affectedObjectGuid);
			if (affectedActor == parentCombatant)
			{
				StartCoroutine(BlendWind(0, 2f));
			}
		}

		private IEnumerator BlendWind(float target, float duration)
		{
			// Blends from whatever strength the zone has now, so a new blend picks up where an
			// earlier one left it. With a 2 s duration, the value after 1 s is halfway between
			// start and target.
			float currentWind = windZone.windMain;
			float time = 0;
			while (time < duration)
			{
				windZone.windMain = Mathf.Lerp(currentWind, target, Mathf.Clamp01(time / duration));
				time += Time.deltaTime;
				yield return null;
			}
			yield break;
		}

		#region Animation
		public delegate void RotationCompleteDelegate(int stackItemUID, int sequenceId);

		virtual public void FaceTarget(bool isParellelSequence, ICombatant target, float twistTime, int stackItemUID, int sequenceId, bool isMelee, RotationCompleteDelegate completeDelegate)
		{
		}

		virtual public void FacePoint(bool isParellelSequence, Vector3 lookAt, bool isLookVector, float twistTime, int stackItemUID, int sequenceId, bool isMelee, RotationCompleteDelegate completeDelegate)
		{
		}

		virtual public void ReturnToNeutralFacing(bool isParellelSequence, float twistTime, int stackItemUID, int sequenceId, RotationCompleteDelegate completeDelegate = null)
		{
		}

		virtual public void PlayFireAnim(AttackSourceLimb sourceLimb, int recoilStrength)
		{
		}

		virtual public void PlayMeleeAnim(int meleeHeight)
		{
		}

		virtual public void PlayImpactAnim(WeaponHitInfo hitInfo, int hitIndex, Weapon weapon, MeleeAttackType meleeType, float cumulativeDamage)
		{
		}


		virtual public void PlayJumpLaunchAnim()
		{
		}

		virtual public void PlayFallingAnim(Vector2 direction)
		{
		}

		virtual public void UpdateJumpAirAnim(float forward, float side)
		{
		}

		virtual public void PlayJumpLandAnim(bool isDFA)
		{
		}

		virtual public void PlayKnockdownAnim(Vector2 attackDirection)
		{
		}

		virtual public void PlayStandAnim()
		{
		}

		virtual public void PlayShutdownAnim()
		{
		}

		virtual public void PlayStartupAnim()
		{
		}

		virtual public void HandleDeath(DeathMethod deathMethod, int location)
		{
			// Moves the object to the layer named UI_IgnoreMouseEvents.
			gameObject.layer = LayerMask.NameToLayer("UI_IgnoreMouseEvents");
			// Only the two despawn methods fade out and then deactivate after 1 second; other
			// deaths keep the object shown.
			if (deathMethod == DeathMethod.DespawnedNoMessage || deathMethod == DeathMethod.DespawnedEscaped)
			{
				FadeOut(1.0f);
			}
			// Dead outranks every other flag in refreshHighlight.
			IsDead = true;
		}

		virtual public void OnFootFall(int leftFoot)
		{

		}

		virtual public void OnAudioEvent(string audioEvent)
		{

		}

		virtual public void OnVFXEvent(AnimationEvent animEvent)
		{

		}

		virtual public void OnDeath()
		{
		}

		virtual public void OnGroundImpact()
		{
		}

		virtual public void OnMeleeImpact(AnimationEvent animEvent)
		{
		}

		virtual public void OnJumpLand()
		{
		}
		#endregion


		#region VFX

		/// <summary>
		/// Keyed by effect name; each list holds every non-one-shot instance PlayVFXAt spawned
		/// under that name.
		/// </summary>
		public Dictionary<string, List<ParticleSystem>> persistentVFXParticles = new Dictionary<string, List<ParticleSystem>>();
		protected List<string> persistentDmgList = new List<string>();

		virtual public Vector3 GetHitPosition(int location)
		{
			// This and the two methods below place hits, misses and effects at the object's own
			// position; subclasses can override them.
			return thisTransform.position;
		}

		virtual public Vector3 GetMissPosition(Vector3 attackOrigin, Weapon weapon, NetworkRandom random)
		{
			return thisTransform.position;
		}

		virtual public Transform GetVFXTransform(int location)
		{
			return thisTransform;
		}

		virtual public void PlayVFX(int location, string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
		{
		}

		virtual public ParticleSystem PlayVFXAt(Transform parentTransform, Vector3 offset,
			string vfxName, bool attached, Vector3 lookAtPos, bool oneShot, float duration)
		{
			// A null or empty name spawns nothing and returns null.
			if (string.IsNullOrEmpty(vfxName))
			{
				return null;
			}
			GameObject vfxPrefab = parentCombatant.Combat.DataManager.PooledInstantiate(vfxName, BattleTechResourceType.Prefab);
			if (vfxPrefab == null)
			{
				initLogger.LogError("Error instantiating VFX " + vfxName, this);
				return null;
			}
			ParticleSystem vfxPS = vfxPrefab.GetComponent<ParticleSystem>();
			// Stopping and clearing, children included, starts a reused pooled instance with no
			// particles left from earlier use.
			vfxPS.Stop(true);
			vfxPS.Clear(true);
			Transform vfxTransform = vfxPrefab.transform;
			vfxTransform.SetParent(null);

			BTWindZone windZone = vfxPrefab.GetComponentInChildren<BTWindZone>(true);
			if (windZone != null && windZone.enabled)
			{
				windZone.ResetZero();
			}

			BTLightAnimator lightAnimator = vfxPrefab.GetComponentInChildren<BTLightAnimator>(true);


			if (attached)
			{
				// Attached: worldPositionStays is false, so offset is applied in the parent's
				// local space.
				vfxTransform.SetParent(parentTransform, false);
				vfxTransform.localPosition = offset;
			}
			else
			{
				// Detached: the effect goes to the parent's world position plus offset. For
				// example, a parent at (10,0,5) with offset (0,2,0) gives (10,2,5), or just the
				// offset when no parent is given.
				vfxTransform.localPosition = Vector3.zero;
				if (parentTransform != null)
				{
					vfxTransform.position = parentTransform.position;
				}
				vfxTransform.position += offset;
			}
			// A zero lookAtPos means no look target, so the rotation is reset instead.
			if (lookAtPos != Vector3.zero)
			{
				vfxTransform.LookAt(lookAtPos);
			}
			else
			{
				vfxTransform.localRotation = Quaternion.identity;
			}
			vfxTransform.localScale = Vector3.one;

			if (oneShot)
			{
				AutoPoolObject autoPool = vfxPrefab.GetComponent<AutoPoolObject>();
				if (autoPool == null)
				{
					autoPool = vfxPrefab.AddComponent<AutoPoolObject>();
				}
				// A positive duration returns the effect to the pool by time; otherwise the
				// particle system is passed in its place.
				if (duration > 0)
				{
					autoPool.Init(parentCombatant.Combat.DataManager, vfxName, duration);
				}
				else
				{
					autoPool.Init(parentCombatant.Combat.DataManager, vfxName, vfxPS);
				}
			}
			else
			{
				List<ParticleSystem> particleList;
				// Persistent effects are tracked here so they can be stopped, paused or resumed by
				// name later.
				if (persistentVFXParticles.TryGetValue(vfxName, out particleList) == true)
				{
					particleList.Add(vfxPS);
					persistentVFXParticles[vfxName] = particleList;
				}
				else
				{
					particleList = new List<ParticleSystem>();
					particleList.Add(vfxPS);
					persistentVFXParticles[vfxName] = particleList;
				}
			}
			// The multiplier is applied before play on every spawn; ResumeAllPersistentVFX applies
			// it again.
			BTCustomRenderer.SetVFXMultiplier(vfxPS);
			vfxPS.Play(true);
			//Also play windzone
			if (windZone != null)
			{
				windZone.PlayAnimCurve();
			}
			if (lightAnimator != null)
			{
				lightAnimator.PlayAnimation();
			}


			return vfxPS;
		}

		virtual public void PlayPersistentDamageVFX(int location)
		{
		}

		virtual public void PlayComponentDestroyedVFX(int location, Vector3 attackDirection)
		{
		}

		virtual public void PlayDeathVFX(DeathMethod deathMethod, int location)
		{
		}

		/// <summary>
		/// Gives each tracked instance an AutoPoolObject tied to its particle system and stops it,
		/// then drops the name. An unknown name does nothing.
		/// </summary>
		public void StopManualPersistentVFX(string vfxName)
		{
			List<ParticleSystem> particleList = new List<ParticleSystem>();
			if (persistentVFXParticles.TryGetValue(vfxName, out particleList) == true)
			{
				for (int i = 0; i < particleList.Count; i++)
				{
					ParticleSystem particle = particleList[i];
					AutoPoolObject autoPool = particle.gameObject.GetComponent<AutoPoolObject>();
					if (autoPool == null)
					{
						autoPool = particle.gameObject.AddComponent<AutoPoolObject>();
					}
					autoPool.Init(parentCombatant.Combat.DataManager, vfxName, particle);
					particle.Stop(true);
				}
				particleList.Clear();
				persistentVFXParticles.Remove(vfxName);
			}
		}

		/// <summary>
		/// Stops the particle systems, children included, but keeps every entry so
		/// ResumeAllPersistentVFX can play them again.
		/// </summary>
		public void PauseAllPersistentVFX()
		{
			foreach (string particleKey in persistentVFXParticles.Keys)
			{
				foreach (ParticleSystem particle in persistentVFXParticles[particleKey])
				{
					particle.Stop(true);
				}
			}
		}

		public void ResumeAllPersistentVFX()
		{
			foreach (string particleKey in persistentVFXParticles.Keys)
			{
				foreach (ParticleSystem particle in persistentVFXParticles[particleKey])
				{
					BTCustomRenderer.SetVFXMultiplier(particle);
					particle.Play(true);
				}
			}
		}

		#endregion

		virtual public MechDestructibleObject GetDestructibleObject(int location)
		{
			return null;
		}

		virtual public void OnPointerClick(PointerEventData eventData)
		{
			if (parentCombatant != null)
			{
				// Left and right clicks publish separate messages; other buttons and a missing
				// combatant do nothing.
				if (eventData.button == PointerEventData.InputButton.Left)
				{
					parentCombatant.Combat.MessageCenter.PublishMessage(new ActorClickedMessage(parentCombatant.GUID));
				}
				else if (eventData.button == PointerEventData.InputButton.Right)
				{
					parentCombatant.Combat.MessageCenter.PublishMessage(new ActorRightClickedMessage(parentCombatant.GUID));
				}
			}
		}

		/// <summary>
		/// Only publishes the hover message; this base version leaves IsHovered alone.
		/// </summary>
		virtual public void OnPointerEnter(PointerEventData eventData)
		{
			if (parentCombatant != null)
			{
				parentCombatant.Combat.MessageCenter.PublishMessage(new ActorHoveredMessage(parentCombatant.GUID));
			}
		}

		virtual public void OnPointerExit(PointerEventData eventData)
		{
			if (parentCombatant != null)
			{
				parentCombatant.Combat.MessageCenter.PublishMessage(new ActorUnHoveredMessage(parentCombatant.GUID));
			}
		}
	}
}
