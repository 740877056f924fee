/*
 * Shows a contract objective in the combat world as a beacon, super marker or marker, depending on
 * which of the three Set methods sets it up. Each Set method stores the HUD, places the object,
 * creates a pooled screen-edge indicator and picks the primary or secondary color, then calls Init
 * to build the shared material property block and subscribe to the combat message center. Pointer
 * enter and exit publish hover messages, and every subscribed beacon for the same objective GUID
 * reacts by toggling its light intensity and button highlight. One of the Set methods must run
 * before Update or the pointer handlers, since they read state that Init assigns.
 */
namespace BattleTech.UI
{
	using System;
	using BattleTech.Framework;
	using SVGImporter;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using ZENVORIA;
	using Object = UnityEngine.Object;

	
	public class ObjectiveBeacon : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
	{
		public Vector3 offset = new Vector3(0f, 32f, 0f);
		/// <summary>
		/// NotSet holds until a Set method runs; the chosen mode decides placement and how
		/// RefreshBeacon handles visibility.
		/// </summary>
		private enum Mode
		{
			NotSet,
			Beacon,
			SuperMarker,
			Marker
		}
		private CombatHUD HUD;
		private ObjectiveBeacon.Mode mode;
		/// <summary>
		/// Set only at the end of Init; ShouldUpdateSuperMarkerPosition reads it.
		/// </summary>
		private bool hasBeenInitialized;
		private ICombatant targetCombatant;
		/// <summary>
		/// Non-null only when the marked combatant is a Building, which decides between a fixed
		/// world position and parenting to the combatant.
		/// </summary>
		private Building targetBuilding;
		private CombatHUDScreenEdgeIndicator screenEdgeIndicator;
		private MaterialPropertyBlock mpb;
		private Color uiColor;
		private CombatGameState Combat { get; set; }
		public ObjectiveGameLogic Objective { get; private set; }
		private HBSDOTweenButton Anims { get; set; }
		public Renderer crossRenderer;
		private Renderer _objectiveRenderer;
		/// <summary>
		/// Looked up on this GameObject on first use and cached afterwards.
		/// </summary>
		private Renderer objectiveRenderer
		{
			get
			{
				if (this._objectiveRenderer == null)
				{
					this._objectiveRenderer = base.GetComponent<Renderer>();
				}
				return this._objectiveRenderer;
			}
		}
		private bool isObjectiveHovered;
		/// <summary>
		/// The setter writes the property block only when the value changes, with _LightIntensity 1
		/// when hovered and 0 when not; it needs the block that Init creates.
		/// </summary>
		public bool IsObjectiveHovered
		{
			get
			{
				
				return this.isObjectiveHovered;
			}
			set
			{
				
				if (this.isObjectiveHovered != value)
				{
					
					this.isObjectiveHovered = value;
					
					if (this.isObjectiveHovered)
					{
						
						this.mpb.SetFloat("_LightIntensity", 1f);
						
						this.objectiveRenderer.SetPropertyBlock(this.mpb);
					}
					else
					{
						
						this.mpb.SetFloat("_LightIntensity", 0f);
						
						this.objectiveRenderer.SetPropertyBlock(this.mpb);
					}
				}
			}
		}
		/// <summary>
		/// Passes false to remove all four handlers once the combat game is torn down.
		/// </summary>
		private void OnCombatGameDestroyed(MessageCenterMessage message)
		{
			
			this.SubscribeMessages(false);
		}
		
		/// <summary>
		/// The indicator comes from the DataManager pool and is registered with the UIManager;
		/// Cleanup returns it to the pool.
		/// </summary>
		private void CreateScreenEdgeIndicator(ObjectiveGameLogic objective)
		{
			
			GameObject gameObject = objective.Combat.DataManager.PooledInstantiate(UIModule.GetPrefabName<CombatHUDScreenEdgeIndicator>(), BattleTechResourceType.UIModulePrefabs, null, null, null);
			
			this.screenEdgeIndicator = gameObject.GetComponent<CombatHUDScreenEdgeIndicator>();
			
			LazySingletonBehavior<UIManager>.Instance.AddUIModule(this.screenEdgeIndicator, -1, true);
		}
		
		/// <summary>
		/// Objectives needed for the primary contract objective get the primary color, and all
		/// others get the secondary color.
		/// </summary>
		public static Color GetObjectiveColor(ObjectiveGameLogic objective)
		{
			
			if (objective.IsRequiredForPrimaryContractObjective)
			{
				
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorPrimary.color;
			}
			
			return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ObjectiveColorSecondary.color;
		}
		public void SetObjectiveBeacon(ObjectiveGameLogic objective, CombatHUD hud)
		{
			this.HUD = hud;
			this.mode = ObjectiveBeacon.Mode.Beacon;
			base.transform.position = objective.GetBeaconPosition();
			this.CreateScreenEdgeIndicator(objective);
			SVGAsset screenEdgeObjectiveIconPrimary = objective.IsRequiredForPrimaryContractObjective ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconPrimary : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconSecondary;
			this.screenEdgeIndicator.Init(hud, objective, this, screenEdgeObjectiveIconPrimary);
			this.uiColor = ObjectiveBeacon.GetObjectiveColor(objective);
			this.Init(objective);
		}
		/// <summary>
		/// Uses the super marker position when the objective supplies one and falls back to the
		/// beacon position when it returns null.
		/// </summary>
		public void SetObjectiveSuperMarker(ObjectiveGameLogic objective, CombatHUD hud)
		{
			this.HUD = hud;
			this.mode = ObjectiveBeacon.Mode.SuperMarker;
			Vector3? superMarkerPosition = objective.GetSuperMarkerPosition();
			if (superMarkerPosition.HasValue)
			{
				base.transform.position = superMarkerPosition.Value;
			}
			else
			{
				base.transform.position = objective.GetBeaconPosition();
			}
			this.CreateScreenEdgeIndicator(objective);
			SVGAsset screenEdgeObjectiveIconPrimary = objective.IsRequiredForPrimaryContractObjective ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconPrimary : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconSecondary;
			this.screenEdgeIndicator.Init(hud, objective, this, screenEdgeObjectiveIconPrimary);
			this.uiColor = ObjectiveBeacon.GetObjectiveColor(objective);
			this.Init(objective);
		}
		/// <summary>
		/// Buildings stay put, so the marker sits BEACON_OFFSET above the head position; any other
		/// combatant becomes the parent, at local zero, so the marker moves with it.
		/// </summary>
		public void SetObjectiveMarker(ObjectiveGameLogic objective, ICombatant combatant, CombatHUD hud)
		{
			this.HUD = hud;
			this.mode = ObjectiveBeacon.Mode.Marker;
			this.targetCombatant = combatant;
			this.targetBuilding = (combatant as Building);
			if (this.targetBuilding != null)
			{
				Vector3 headPosition = this.targetBuilding.HeadPosition;
				headPosition.y += ObjectiveGameLogic.BEACON_OFFSET;
				base.transform.position = headPosition;
			}
			else
			{
				base.transform.SetParent(combatant.GameRep.transform);
				base.transform.localPosition = Vector3.zero;
			}
			this.CreateScreenEdgeIndicator(objective);
			SVGAsset screenEdgeObjectiveIconPrimary = objective.IsRequiredForPrimaryContractObjective ? LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconPrimary : LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.ScreenEdgeObjectiveIconSecondary;
			// The indicator tracks the combatant here, while the other two modes pass this beacon.
			this.screenEdgeIndicator.Init(hud, objective, combatant, screenEdgeObjectiveIconPrimary);
			this.uiColor = ObjectiveBeacon.GetObjectiveColor(objective);
			CombatHUDNumFlagHex numFlagForCombatant = hud.InWorldMgr.GetNumFlagForCombatant(combatant);
			if (numFlagForCombatant != null)
			{
				// Turns on the objective marker on the combatant's number flag; Cleanup turns it
				// off again in Marker mode.
				numFlagForCombatant.ActivateObjectiveMarker(objective);
			}
			else
			{
				Debug.LogWarning(string.Format("Could not find num flag for combatant {0}", combatant.DisplayName));
			}
			this.Init(objective);
		}
		/// <summary>
		/// The same flag both subscribes and unsubscribes, which keeps the four handler pairs
		/// matched.
		/// </summary>
		private void SubscribeMessages(bool subscribe)
		{
			
			this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveHovered), subscribe);
			
			this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveUnHoveredMessage, new ReceiveMessageCenterMessage(this.OnObjectiveUnHovered), subscribe);
			
			this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnObjectiveUpdated, new ReceiveMessageCenterMessage(this.OnObjectiveUpdated), subscribe);
			
			this.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnCombatGameDestroyed, new ReceiveMessageCenterMessage(this.OnCombatGameDestroyed), subscribe);
		}
		
		/// <summary>
		/// Runs every frame and calls SetState only when the animation state differs from the hover
		/// state.
		/// </summary>
		private void Update()
		{
			
			ButtonState state = this.isObjectiveHovered ? ButtonState.Highlighted : ButtonState.Enabled;
			
			if (this.Anims.State != state)
			{
				
				this.Anims.SetState(state, true);
			}
		}
		private void OnObjectiveHovered(MessageCenterMessage message)
		{
			
			// Hover messages reach every beacon, so only the one whose objective GUID matches
			// reacts.
			if ((message as ObjectiveHoveredMessage).affectedObjectGuid == this.Objective.GUID)
			{
				
				this.IsObjectiveHovered = true;
			}
		}
		private void OnObjectiveUnHovered(MessageCenterMessage message)
		{
			
			if ((message as ObjectiveUnHoveredMessage).affectedObjectGuid == this.Objective.GUID)
			{
				
				this.IsObjectiveHovered = false;
			}
		}
		/// <summary>
		/// Any objective update refreshes this beacon, whichever objective changed.
		/// </summary>
		private void OnObjectiveUpdated(MessageCenterMessage message)
		{
			
			this.RefreshBeacon();
		}
		
		/// <summary>
		/// Shared tail of the three Set methods; HUD and uiColor must already be assigned.
		/// </summary>
		private void Init(ObjectiveGameLogic objective)
		{
			this.Objective = objective;
			
			this.Anims = base.GetComponentInChildren<HBSDOTweenButton>(true);
			
			this.Combat = this.HUD.Combat;
			
			this.mpb = new MaterialPropertyBlock();
			
			this.mpb.SetColor("_Color", this.uiColor);
			float hue;
			float saturation;
			float brightness;
			
			// The core color is a paler, brighter version of the UI color: HSV (h, 0.8, 0.6)
			// becomes (h, 0.4, 0.9).
			Color.RGBToHSV(this.uiColor, out hue, out saturation, out brightness);
			
			saturation *= 0.5f;
			
			brightness *= 1.5f;
			
			this.mpb.SetColor("_CoreColor", Color.HSVToRGB(hue, saturation, brightness));
			
			this.objectiveRenderer.SetPropertyBlock(this.mpb);
			// The cross renderer is optional and shares the same property block.
			if (this.crossRenderer != null)
			{
				
				this.crossRenderer.SetPropertyBlock(this.mpb);
			}
			
			// Comes after Combat is assigned, because SubscribeMessages reads
			// Combat.MessageCenter.
			this.SubscribeMessages(true);
			
			this.hasBeenInitialized = true;
		}
		
		private void activateBeacon()
		{
			if (!base.gameObject.activeSelf)
			{
				
				base.gameObject.SetActive(true);
			}
		}
		
		private void deactivateBeacon()
		{
			if (base.gameObject.activeSelf)
			{
				
				base.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Hides the object and stops when the objective should not show map elements. Otherwise it
		/// is shown and Beacon mode stays shown, Marker mode hides it again, and SuperMarker mode
		/// shows it only when a position exists and ShouldShowSuperMarker is true. A null Objective
		/// skips the first check.
		/// </summary>
		public void RefreshBeacon()
		{
			if (this.Objective != null)
			{
				
				if (this.Objective.ShouldDisplayMapElements)
				{
					
					this.activateBeacon();
				}
				else
				{
					
					this.deactivateBeacon();
					return;
				}
			}
			
			if (this.mode != ObjectiveBeacon.Mode.Marker)
			{
				if (this.mode != ObjectiveBeacon.Mode.SuperMarker)
				{
					
					return;
				}
				
				Vector3? superMarkerPosition = this.Objective.GetSuperMarkerPosition();
				// For example, with a position available in single player, it stays visible only
				// while no enemy has been detected; after the first detection it is hidden.
				if (superMarkerPosition != null && this.ShouldShowSuperMarker)
				{
					if (this.ShouldUpdateSuperMarkerPosition)
					{
						
						base.transform.position = superMarkerPosition.Value;
					}
					if (!base.gameObject.activeSelf)
					{
						
						base.gameObject.SetActive(true);
						
						return;
					}
				}
				else if (base.gameObject.activeSelf)
				{
					
					base.gameObject.SetActive(false);
				}
			}
			else if (base.gameObject.activeSelf)
			{
				
				base.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Multiplayer contracts always show it; otherwise it shows only while the local team's
		/// PreviouslyDetectedEnemyUnits list is empty.
		/// </summary>
		private bool ShouldShowSuperMarker
		{
			get
			{
				if (this.Objective.Combat.EncounterLayerData.SupportedContractTypeValue.IsMultiplayer)
				{
					return true;
				}
				if (this.Objective.Combat.LocalPlayerTeam.PreviouslyDetectedEnemyUnits.Count == 0)
				{
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// In multiplayer the marker follows the objective on every refresh; otherwise it moves
		/// only while hasBeenInitialized is still false.
		/// </summary>
		private bool ShouldUpdateSuperMarkerPosition
		{
			get
			{
				if (this.Objective.Combat.EncounterLayerData.SupportedContractTypeValue.IsMultiplayer)
				{
					return true;
				}
				if (!this.hasBeenInitialized)
				{
					return true;
				}
				return false;
			}
		}
		public void Cleanup()
		{
			if (this.screenEdgeIndicator != null)
			{
				
				this.screenEdgeIndicator.Pool(false);
				this.screenEdgeIndicator = null;
			}
			if (this.mode == ObjectiveBeacon.Mode.Marker)
			{
				// The combatant is cast to AbstractActor for the number flag lookup; if no flag is
				// found, it logs a warning instead.
				CombatHUDNumFlagHex numFlagForCombatant = this.HUD.InWorldMgr.GetNumFlagForCombatant(this.targetCombatant as AbstractActor);
				if (numFlagForCombatant != null)
				{
					
					numFlagForCombatant.DeactivateObjectiveMarker(this.Objective);
				}
				else
				{
					Debug.LogWarning(string.Format("Could not find num flag for combatant {0}", this.targetCombatant.DisplayName));
				}
			}
		}
		
		/// <summary>
		/// Publishes instead of setting IsObjectiveHovered directly, so this beacon and any other
		/// listener for the same GUID update through OnObjectiveHovered.
		/// </summary>
		public void OnPointerEnter(PointerEventData eventData)
		{
			
			this.Combat.MessageCenter.PublishMessage(new ObjectiveHoveredMessage(this.Objective.GUID));
		}
		public void OnPointerExit(PointerEventData eventData)
		{
			
			this.Combat.MessageCenter.PublishMessage(new ObjectiveUnHoveredMessage(this.Objective.GUID));
		}
	}
}
