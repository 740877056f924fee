/*
 * Shows combat text floaties for one actor and hides the whole module while the local player has
 * not detected that actor. Detection is recomputed only at certain moments: when the actor is
 * assigned, when a phase begins, when that actor finishes activating, or when the player's
 * visibility of it changes. The last three arrive through the message subscriptions made in Init.
 * LateUpdate copies the detected flag into Visible every frame. Floaties are taken from a pool as
 * soon as they are added, but at most one becomes visible per floatieInterval. The rest wait
 * inactive in floatieQueue, and UpdateFloaties releases them only while the module is visible.
 */
using System.Collections.Generic;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfIndc_floatieAnchor")]
	public class CombatHUDFloatieAnchor : UIModule
	{
		public AbstractActor DisplayedActor
		{
			get
			{
				return this.displayedActor;
			}
			set
			{
				// Assigning an actor recomputes detection at once, so the next LateUpdate shows or
				// hides the module without waiting for a message.
				this.displayedActor = value;
				this.updateDetection();
			}
		}

		/// <summary>
		/// Cached result of updateDetection, read every frame by updateVisibility.
		/// </summary>
		private bool detected { get; set; }

		private HostilityMatrix HostilityMatrix
		{
			get
			{
				return this.Combat.HostilityMatrix;
			}
		}

		public void Init(CombatGameState Combat, CombatHUD HUD)
		{
			this.Combat = Combat;
			this.HUD = HUD;
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.OnTurnActorActivateComplete));
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnPhaseBegin, new ReceiveMessageCenterMessage(this.OnPhaseBegin));
			Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnVisibilityChanged));
		}

		/// <summary>
		/// Unsubscribes the three handlers registered in Init, using the same message types and
		/// methods.
		/// </summary>
		public void OnCombatGameDestroyed()
		{
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivateComplete, new ReceiveMessageCenterMessage(this.OnTurnActorActivateComplete));
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnPhaseBegin, new ReceiveMessageCenterMessage(this.OnPhaseBegin));
			Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.PlayerVisibilityChanged, new ReceiveMessageCenterMessage(this.OnVisibilityChanged));
		}

		protected override void LateUpdate()
		{
			base.LateUpdate();
			this.updateVisibility();
			if (base.Visible)
			{
				this.UpdateFloaties();
			}
		}

		/// <summary>
		/// Keeps base.Visible in step with the detected flag; with no actor assigned, Visible is
		/// left as it is.
		/// </summary>
		private void updateVisibility()
		{
			if (this.displayedActor != null)
			{
				if (base.Visible)
				{
					if (!this.detected)
					{
						base.Visible = false;
					}
				}
				else if (this.detected)
				{
					base.Visible = true;
				}
			}
		}

		public void OnVisibilityChanged(MessageCenterMessage message)
		{
			PlayerVisibilityChangedMessage playerVisibilityChangedMessage = message as PlayerVisibilityChangedMessage;
			if (this.displayedActor != null && playerVisibilityChangedMessage.VisibilityChangedGuid == this.displayedActor.GUID)
			{
				this.updateDetection();
			}
		}

		/// <summary>
		/// Taken together, the branches set detected to true exactly when the actor is on a team
		/// friendly to the local player, is forced visible, or is seen at LOSFull or better, and to
		/// false otherwise; a null actor leaves the flag unchanged.
		/// </summary>
		private void updateDetection()
		{
			if (this.displayedActor != null)
			{
				if (this.detected)
				{
					if (!this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedActor.team))
					{
						if (!this.displayedActor.IsForcedVisible)
						{
							if (this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedActor) < VisibilityLevel.LOSFull)
							{
								this.detected = false;
							}
						}
					}
				}
				else if (this.HostilityMatrix.IsLocalPlayerFriendly(this.DisplayedActor.team) || this.displayedActor.IsForcedVisible)
				{
					this.detected = true;
				}
				else if (VisibilityLevel.LOSFull <= this.Combat.LocalPlayerTeam.VisibilityToTarget(this.DisplayedActor))
				{
					this.detected = true;
				}
			}
		}

		public void OnTurnActorActivateComplete(MessageCenterMessage message)
		{
			if (this.displayedActor != null)
			{
				TurnActorActivateCompleteMessage turnActorActivateCompleteMessage = message as TurnActorActivateCompleteMessage;
				if (turnActorActivateCompleteMessage.ActorGUID == this.displayedActor.GUID)
				{
					this.updateDetection();
				}
			}
		}

		/// <summary>
		/// Recomputes at every phase start for whatever actor is shown, not only for messages that
		/// name it.
		/// </summary>
		public void OnPhaseBegin(MessageCenterMessage message)
		{
			this.updateDetection();
		}

		/// <summary>
		/// Null text, or text that renders empty, is ignored. Otherwise the floatie is created now.
		/// If another was shown less than floatieInterval ago, the new one is deactivated and
		/// queued; otherwise it shows at once and restarts the timer. For example, if three
		/// floaties are added in one frame, the first shows and the other two wait; UpdateFloaties
		/// then releases them in later frames, each at least 0.08 seconds after the one before.
		/// </summary>
		public void AddFloatie(global::Localize.Text text, float fontSize, FloatieMessage.MessageNature nature, Vector3 worldPos)
		{
			if (text != null)
			{
				if (!string.IsNullOrEmpty(text.ToString(true)))
				{
					Color floatieColor = this.GetFloatieColor(nature);
					CombatHUDFloatie item = this.CreateFloatie(text, fontSize, floatieColor, worldPos);
					if (this.latestFloatie != null && this.lastFloatieTime < CombatHUDFloatieAnchor.floatieInterval)
					{
						item.gameObject.SetActive(false);
						this.floatieQueue.Enqueue(item);
						return;
					}
					this.lastFloatieTime = 0f;
					this.latestFloatie = item;
					return;
				}
			}
		}

		/// <summary>
		/// Natures without a case get white; Removal and Suppression share the neutral color.
		/// </summary>
		public Color GetFloatieColor(FloatieMessage.MessageNature nature)
		{
			switch (nature)
			{
			default:
				return this.uiManager.UIColorRefs.white;
			case FloatieMessage.MessageNature.ArmorDamage:
				return this.uiManager.UILookAndColorConstants.FloatieArmorDamage.color;
			case FloatieMessage.MessageNature.StructureDamage:
				return this.uiManager.UILookAndColorConstants.FloatieStructureDamage.color;
			case FloatieMessage.MessageNature.PilotInjury:
				return this.uiManager.UILookAndColorConstants.FloatiePilotDamage.color;
			case FloatieMessage.MessageNature.CriticalHit:
				return this.uiManager.UILookAndColorConstants.FloatieCriticalHit.color;
			case FloatieMessage.MessageNature.Miss:
				return this.uiManager.UILookAndColorConstants.FloatieMiss.color;
			case FloatieMessage.MessageNature.Buff:
			case FloatieMessage.MessageNature.Inspiration:
				return this.uiManager.UILookAndColorConstants.FloatieBuff.color;
			case FloatieMessage.MessageNature.Debuff:
				return this.uiManager.UILookAndColorConstants.FloatieDebuff.color;
			case FloatieMessage.MessageNature.Neutral:
				return this.uiManager.UILookAndColorConstants.FloatieNeutral.color;
			case FloatieMessage.MessageNature.AIDebug:
				return this.uiManager.UILookAndColorConstants.FloatieAIDebug.color;
			case FloatieMessage.MessageNature.Removal:
			case FloatieMessage.MessageNature.Suppression:
				return this.uiManager.UILookAndColorConstants.FloatieNeutral.color;
			}
		}

		/// <summary>
		/// The pool key here must match the one RemoveFloatie returns objects under; RemoveFloatie
		/// is handed to the floatie as its death callback.
		/// </summary>
		private CombatHUDFloatie CreateFloatie(global::Localize.Text text, float fontSize, Color color, Vector3 worldPos)
		{
			CombatHUDFloatie combatHUDFloatie = this.Combat.DataManager.PooledInstantiate("FloatiePrefab", BattleTechResourceType.UIModulePrefabs, null, null, null).GetComponent<CombatHUDFloatie>();
			combatHUDFloatie.Init(this.HUD, text, fontSize, color, this.floatieAnchor, worldPos, new CombatHUDFloatie.OnDeath(this.RemoveFloatie));
			return combatHUDFloatie;
		}

		public void RemoveFloatie(CombatHUDFloatie floatie)
		{
			this.Combat.DataManager.PoolGameObject("FloatiePrefab", floatie.gameObject);
		}

		/// <summary>
		/// The timer only starts counting after the first floatie has shown. At most one queued
		/// floatie is released per call, and only once lastFloatieTime reaches floatieInterval; the
		/// timer then resets to zero.
		/// </summary>
		private void UpdateFloaties()
		{
			if (this.latestFloatie != null)
			{
				this.lastFloatieTime += Time.deltaTime;
			}
			if (this.floatieQueue.Count > 0)
			{
				if (this.lastFloatieTime >= CombatHUDFloatieAnchor.floatieInterval)
				{
					CombatHUDFloatie combatHUDFloatie = this.floatieQueue.Dequeue();
					combatHUDFloatie.gameObject.SetActive(true);
					this.lastFloatieTime = 0f;
					this.latestFloatie = combatHUDFloatie;
				}
			}
		}

		/// <summary>
		/// Floaties already created but held inactive, oldest first.
		/// </summary>
		public Queue<CombatHUDFloatie> floatieQueue = new Queue<CombatHUDFloatie>();

		private CombatGameState Combat;
		private CombatHUD HUD;
		private AbstractActor displayedActor;

		/// <summary>
		/// Minimum gap in seconds between floaties becoming visible.
		/// </summary>
		public const float floatieInterval = 0.08f;
		/// <summary>
		/// Seconds since latestFloatie was shown, summed from frame deltas in UpdateFloaties.
		/// </summary>
		private float lastFloatieTime;
		/// <summary>
		/// Null until the first floatie shows; while it is null, a new floatie is shown immediately
		/// whatever lastFloatieTime holds.
		/// </summary>
		private CombatHUDFloatie latestFloatie;

		/// <summary>
		/// Passed to each floatie's Init.
		/// </summary>
		public Transform floatieAnchor;
	}
}
