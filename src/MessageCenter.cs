/*
 * Routes published messages to delegates registered per message type, using a table from each type
 * to its list of subscriptions. A subscriber registers either a plain callback, or a self-removing
 * one whose bool result can drop it after a delivery. Each add and removal is also reported to a
 * watcher component made at construction. PublishMessage stamps a running index on a message, then
 * delivers it to that type's subscribers and after them to the AllMessages subscribers. A static
 * table gives every message type a scope: the constructor throws if any enum value has no entry,
 * and PurgeSubscribersForScope uses the table to drop plain subscriptions for a whole scope.
 */
using DG.Tweening;
using fastJSON;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Instance state is the subscription table, the watcher and the publish counter. The scope table
/// is static and shared by all instances.
/// </summary>
public class MessageCenter
{
	/// <summary>
	/// Groups message types so that their subscriptions can be purged together. In the table below,
	/// NotSet covers only INVALID_UNSET and MessageError, so purging NotSet touches just those two
	/// types.
	/// </summary>
	public enum MessageScope
	{
		NotSet = 0,
		Application = 1,
		SimGame = 2,
		CombatGame = 3
	}

	/// <summary>
	/// Static, so one logger serves every instance. The attributes mark it to be skipped by .NET
	/// serialization and by fastJSON.
	/// </summary>
	[NonSerialized]
	[JsonIgnore]
	private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("MessageCenter");

	/// <summary>
	/// Init sets this to a component on a new GameObject. Each add and remove method checks it for
	/// null before reporting, since the field is public and may be reassigned.
	/// </summary>
	public MessageCenterWatcher watcher;

	/// <summary>
	/// Running count of published messages. PublishMessage post-increments it, so the first message
	/// gets 0, and Reset sets it back to 0.
	/// </summary>
	private int messageIndex;

	/// <summary>
	/// Maps every MessageCenterMessageType value to its scope. The constructor checks this table,
	/// and PurgeSubscribersForScope indexes it with no lookup guard, so each new enum value needs
	/// an entry here. A repeated key makes the collection initializer throw when the class is first
	/// initialized.
	/// </summary>
	private static Dictionary<MessageCenterMessageType, MessageScope> messageScopes = new Dictionary<MessageCenterMessageType, MessageScope>()
	{
		{ MessageCenterMessageType.INVALID_UNSET, MessageScope.NotSet },
		{ MessageCenterMessageType.MessageError, MessageScope.NotSet },
		{ MessageCenterMessageType.AllMessages, MessageScope.Application },
		{ MessageCenterMessageType.RequestLoadLevel, MessageScope.Application },
		{ MessageCenterMessageType.LevelLoadComplete, MessageScope.Application },
		{ MessageCenterMessageType.DataManagerLoadCompleteMessage, MessageScope.Application },
		{ MessageCenterMessageType.OnCombatGameDestroyed, MessageScope.Application },
		{ MessageCenterMessageType.OnCombatGameCreated, MessageScope.Application },
		{ MessageCenterMessageType.OnAppShutdown, MessageScope.Application },
		{ MessageCenterMessageType.OnGameInstanceStart, MessageScope.Application },
		{ MessageCenterMessageType.ButtonPressMessage, MessageScope.Application },
		{ MessageCenterMessageType.OnCombatUICreated, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActionButtonResultMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.SpecialTutorialMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.TutorialPromptMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorSelectedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorDeselectedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorClickedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorRightClickedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorTargetedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.KeyPressedMessage, MessageScope.Application },
		{ MessageCenterMessageType.ActorHoveredMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorUnHoveredMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ObjectiveHoveredMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ObjectiveUnHoveredMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.PlayerVisibilityChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.FloatieMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.TargetClearedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorMultiTargetedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorMultiTargetClearedMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.CommandTrayInvoked, MessageScope.CombatGame },
		{ MessageCenterMessageType.CommandTrayDismissed, MessageScope.CombatGame },
		{ MessageCenterMessageType.TurnEventAdded, MessageScope.CombatGame },
		{ MessageCenterMessageType.TurnEventCompleted, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnProfileSwitched, MessageScope.Application },
		{ MessageCenterMessageType.OnProfileOnlineStatusChanged, MessageScope.Application },
		{ MessageCenterMessageType.OnProfileUpdated, MessageScope.Application },
		{ MessageCenterMessageType.OnEnterMainMenu, MessageScope.Application },
		{ MessageCenterMessageType.OnActorPhaseInfoChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.RefreshPortraits, MessageScope.CombatGame },
		{ MessageCenterMessageType.LoadSavedGameScreenClosed, MessageScope.Application },
		{ MessageCenterMessageType.LoadSavedGameScreenListsRefreshed, MessageScope.Application },
		{ MessageCenterMessageType.CharacterPortraitCustomized, MessageScope.SimGame },
		{ MessageCenterMessageType.CharacterPortraitCustomizationCancelled, MessageScope.SimGame },
		{ MessageCenterMessageType.KeyBindingsUpdated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnLanguageChanged, MessageScope.Application },

		{ MessageCenterMessageType.OnInitializeContract, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnInitializeContractComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnEncounterBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnEncounterIntroComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPlayerLanceSpawned, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnMissionSucceeded, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnMissionFailed, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnMissionRetreat, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnMissionEnding, MessageScope.CombatGame },
		{ MessageCenterMessageType.PropagateEllavioVirus, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRoundBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRoundBeginComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPhaseBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPhaseBeginComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPhaseEnd, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPhaseEndComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnTurnActorActivate, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnReadyToMove, MessageScope.CombatGame},
		{ MessageCenterMessageType.OnTurnActorActivateComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRoundEnd, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRoundEndComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnFirstContact, MessageScope.CombatGame },
		{ MessageCenterMessageType.TurnActorMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnLostContact, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnInterleaveChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRegionEntered, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRegionOccupied, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRegionExited, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnObjectiveActivated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnObjectiveUpdated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnObjectiveSucceeded, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnObjectiveFailed, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnContractObjectiveSucceeded, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnContractObjectiveFailed, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnUnitSpawned, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnBuildingSpawned, MessageScope.CombatGame },
		{ MessageCenterMessageType.SignalGameLogic, MessageScope.CombatGame },
		{ MessageCenterMessageType.RecomputePathing, MessageScope.CombatGame },
		{ MessageCenterMessageType.TriggerSpawn, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnTimerUpdated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnTimerComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnLanceDetected, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDropshipLanded, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDropshipAnimationComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDropshipDropoffUnits, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAutoComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnObstructionCellsUpdated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnRegionUpdated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnCombatantSwitchedTeams, MessageScope.CombatGame },
		
		{ MessageCenterMessageType.ActorMoveBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActorMoveEnd, MessageScope.CombatGame },
		{ MessageCenterMessageType.MovementPhaseComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceSetupComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceGroupBegin, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceFire, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceWeaponPreFireComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceImpact, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceResolveDamage, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceWeaponComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceGroupEnd, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceEnd, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAttackSequenceAnimationEvent, MessageScope.CombatGame },
		{ MessageCenterMessageType.AICommentMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.AddSequenceToStackMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.SequenceCompleteMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.AddParallelSequenceToStackMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.AddSequenceListToStackMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnTakeDamage, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnHeatChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.DespawnActor, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnActorDespawned, MessageScope.CombatGame },
		{ MessageCenterMessageType.EjectActor, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnActorEjected, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnStructureExposed, MessageScope.CombatGame },
		{ MessageCenterMessageType.DestroyActor, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnActorAttacked, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnActorDestroyed, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAbilityInvoked, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAbilityActivated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAbilityUninvoked, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAbilityDeactivated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAbilityConfirmed, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAuraAdded, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnAuraRemoved, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnStabilityChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnPilotTakeDamage, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnMoraleChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnEvasiveChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnStealthChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnUnsteadyChanged, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnArtillerySequenceComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnVisibilityIncreased, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnVisibilityAcquiredBlip, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnVisibilityAcquiredLOS, MessageScope.CombatGame },

		{ MessageCenterMessageType.OnTriggerDialog, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDisplayDialog, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDialogueComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDialogueSequenceComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnTriggerCameraFocus, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnCameraFocusComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDialogueContinue, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnDialogueStart, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnInterruptDialogueSequenceComplete, MessageScope.CombatGame },

		{ MessageCenterMessageType.OnCinematicStart, MessageScope.Application },
		{ MessageCenterMessageType.OnCinematicEnd, MessageScope.Application },

		{ MessageCenterMessageType.OnSimGameInitialized, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimRoomStateChanged, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimDateChanged, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimStarSystemChanged, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameCameraChangeComplete, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameCharacterClicked, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameLanceConfigurationBack, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameLanceConfigurationCancelled, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameLanceConfigurationAccepted, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameFlashpointModified, MessageScope.SimGame },
		{ MessageCenterMessageType.SimGameHeadless, MessageScope.SimGame },
		{ MessageCenterMessageType.SimGameUXAttached, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameMechWarriorPersonnelChange, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameMechWarriorSkillUp, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameFundsChange, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGamePurchase, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameContractComplete, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameMLOrderComplete, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameAllyFactionAdded, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameCampaignComplete, MessageScope.SimGame },

		{ MessageCenterMessageType.PlayerJoined, MessageScope.Application },
		{ MessageCenterMessageType.PlayerLobbyReady, MessageScope.Application },
		{ MessageCenterMessageType.PlayerNotLobbyReady, MessageScope.Application },
		{ MessageCenterMessageType.NetworkLoadMatch, MessageScope.Application },
		{ MessageCenterMessageType.OnProfileLoginUpdate, MessageScope.Application },
		{ MessageCenterMessageType.OnProfilePRILALIOCreated, MessageScope.Application },
		{ MessageCenterMessageType.OnInternetDiscovered, MessageScope.Application },
		{ MessageCenterMessageType.OnLobbySettingsUpdate, MessageScope.Application },
		{ MessageCenterMessageType.PlayerDisconnected, MessageScope.Application },
		{ MessageCenterMessageType.ServicesConnectivityChanged, MessageScope.Application },
		{ MessageCenterMessageType.NetworkEvent, MessageScope.Application },
		{ MessageCenterMessageType.OnChatMessage, MessageScope.Application },
		{ MessageCenterMessageType.ServerDiscovered, MessageScope.Application },
		{ MessageCenterMessageType.LobbyChanged, MessageScope.Application },
		{ MessageCenterMessageType.ServerFault, MessageScope.Application },
		{ MessageCenterMessageType.OnProfileUpdateRequired, MessageScope.Application },
		{ MessageCenterMessageType.ServerInitialized, MessageScope.Application },
		{ MessageCenterMessageType.NetworkSessionChanged, MessageScope.Application },

		{ MessageCenterMessageType.InvocationMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.AttackInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechMovementInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechJumpInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechChargeInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechDFAInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechStartupInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.ReserveActorInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.InspireActorInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechStandInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.AbstractActorMovementInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.SensorLockInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.EjectInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MoraleDefendInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.VentCoolantInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.ActiveProbeInvocation, MessageScope.CombatGame },
		{ MessageCenterMessageType.MechMortarInvocation, MessageScope.CombatGame },

		{ MessageCenterMessageType.NetworkMatchBegin, MessageScope.CombatGame },

		{ MessageCenterMessageType.InvocationStackSequenceCreated, MessageScope.CombatGame },


		// Save data messages
		{ MessageCenterMessageType.BlockLoaded, MessageScope.Application },
		{ MessageCenterMessageType.SaveManagerRequestComplete, MessageScope.Application },
		{ MessageCenterMessageType.BlockSaved, MessageScope.Application },
		{ MessageCenterMessageType.FileDelete, MessageScope.Application },
		{ MessageCenterMessageType.SaveManagerBytesLoaded, MessageScope.Application },
		{ MessageCenterMessageType.SaveManagerBytesSaved, MessageScope.Application },
		{ MessageCenterMessageType.SaveManagerAvailable, MessageScope.Application },
		{ MessageCenterMessageType.SaveManagerBusy, MessageScope.Application },
		{ MessageCenterMessageType.SaveGameStructure_StructureClearedMessage, MessageScope.Application },
		{ MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, MessageScope.Application },
		{ MessageCenterMessageType.SaveGameStructure_StructureSaveComplete, MessageScope.Application },
		{ MessageCenterMessageType.SaveGameStructure_StructureLoadComplete, MessageScope.Application },
		{ MessageCenterMessageType.GameInstanceLoadStart, MessageScope.Application },
		{ MessageCenterMessageType.BlockSerialized, MessageScope.Application },
		{ MessageCenterMessageType.SaveGameStructure_StructureSerializationComplete, MessageScope.Application },

		{ MessageCenterMessageType.OnAchievementMilestoneComplete, MessageScope.SimGame },
		{ MessageCenterMessageType.AchievementEvent, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameMechAdded, MessageScope.SimGame },

		{ MessageCenterMessageType.OnSkirmishContractComplete, MessageScope.Application },
		{ MessageCenterMessageType.UpdateAchievements, MessageScope.Application },
		{ MessageCenterMessageType.OnCreditsComplete, MessageScope.Application },


		{ MessageCenterMessageType.OnCareerModeComplete, MessageScope.SimGame },

		{ MessageCenterMessageType.OnReportMechwarriorSkillUp, MessageScope.SimGame },
		{ MessageCenterMessageType.OnReportMechwarriorHired, MessageScope.SimGame },
		{ MessageCenterMessageType.OnReportMechWarriorKilled, MessageScope.SimGame },
		{ MessageCenterMessageType.OnReportContractAccepted, MessageScope.SimGame },
		{ MessageCenterMessageType.OnReportShipUpgradePurchased, MessageScope.SimGame },
		{ MessageCenterMessageType.OnSimGameDestroyed, MessageScope.SimGame },
		{ MessageCenterMessageType.OnReportSimGameInit, MessageScope.SimGame },

		{ MessageCenterMessageType.OnReportFirstContact, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnReportMechOverheated, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnReportMoraleMax, MessageScope.CombatGame },
		{ MessageCenterMessageType.OnReportMoveComplete, MessageScope.CombatGame },
		{ MessageCenterMessageType.AddRelativeStabilityMessage, MessageScope.CombatGame },

		{ MessageCenterMessageType.NetSynchronizeMessageRequest, MessageScope.CombatGame },
		{ MessageCenterMessageType.SynchronizedTurnDirectorTurnActorActivateMessage, MessageScope.CombatGame },
		{ MessageCenterMessageType.DesyncDetectedMessage, MessageScope.CombatGame },

		{ MessageCenterMessageType.DebugModifyStatMessage, MessageScope.CombatGame },

		{ MessageCenterMessageType.TestGamePayload, MessageScope.Application },
	};

	/// <summary>
	/// The index the next published message will get. It equals the number of messages published
	/// since construction or since the last Reset.
	/// </summary>
	public int CurrentMessageIndex
	{
		get { return this.messageIndex; }
	}

	/// <summary>
	/// A key normally exists only while it holds at least one subscription. The add methods create
	/// its list on demand, and the remove methods delete the key once its list is empty.
	/// </summary>
	private Dictionary<MessageCenterMessageType, List<MessageSubscription>> messageTable = new Dictionary<MessageCenterMessageType, List<MessageSubscription>>(); 

	/// <summary>
	/// Always calls Init with false, so the watcher's GameObject is not kept across scene loads.
	/// The scope check also runs here, so an incomplete scope table makes construction throw.
	/// </summary>
	public MessageCenter()
	{
		this.Init(false);
	}

	private void Init(bool dontDestroyOnLoad)
	{
		// A fresh instance always finds this null, so each MessageCenter gets its own Watcher
		// GameObject.
		if (this.watcher == null)
		{
			GameObject gameObject = new GameObject("Watcher");
			this.watcher = gameObject.AddComponent<MessageCenterWatcher>();
			if (dontDestroyOnLoad)
			{
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
			}
		}

		// Runs on every construction. It fails at once rather than letting
		// PurgeSubscribersForScope fail later on a missing key.
		VerifyMessageScopes();
	}
		
	/// <summary>
	/// Single entry point for toggling a plain callback: true goes to AddSubscriber and false to
	/// RemoveSubscriber. Duplicates and unknown types are handled the same way as in those methods.
	/// </summary>
	public void Subscribe(MessageCenterMessageType GUID, ReceiveMessageCenterMessage receiveDelegate, bool shouldAdd)
	{
		if (shouldAdd)
		{
			this.AddSubscriber(GUID, receiveDelegate);
		}
		else
		{
			this.RemoveSubscriber(GUID, receiveDelegate);
		}
	}

	/// <summary>
	/// Adds a plain callback for one message type. Delegates compare equal when they share target
	/// and method, so registering the same instance method twice leaves one subscription, reported
	/// to the watcher once.
	/// </summary>
	public void AddSubscriber(MessageCenterMessageType GUID, ReceiveMessageCenterMessage subscriber)
	{
		if (!this.messageTable.ContainsKey(GUID))
		{
			this.messageTable[GUID] = new List<MessageSubscription>();
		}

		List<MessageSubscription> subscribers = this.messageTable[GUID];
		// Only Callback is compared. The same delegate can still be registered under a different
		// type, and finite subscriptions under this type never block it.
		if (!subscribers.Any<MessageSubscription>((MessageSubscription ms) => ms.Callback == subscriber))
		{
			MessageSubscription messageSub = new MessageSubscription();
			messageSub.Callback = subscriber;
			subscribers.Add(messageSub);
			
			if (this.watcher != null)
			{
				// The id is built from the delegate's target rather than its method; see
				// GetDelegateGUID for when two callbacks share an id.
				string delegateGUID = this.GetDelegateGUID(subscriber);
				this.watcher.Add(GUID, delegateGUID);
			}
		}
	}

	/// <summary>
	/// Same flow as AddSubscriber, but the delegate is stored in DeleteCallback.
	/// SendMessagesForType removes the subscription after any delivery where the delegate returns
	/// true, so it lives until its own logic reports it is done.
	/// </summary>
	public void AddFiniteSubscriber(MessageCenterMessageType GUID, ReceiveMessageCenterMessageAutoDelete subscriber)
	{
		if (!this.messageTable.ContainsKey(GUID))
		{
			this.messageTable[GUID] = new List<MessageSubscription>();
		}

		List<MessageSubscription> subscribers = this.messageTable[GUID];
		// Only DeleteCallback is compared, so a plain and a finite subscription can both exist for
		// the same type.
		if (!subscribers.Any<MessageSubscription>((MessageSubscription ms) => ms.DeleteCallback == subscriber))
		{
			MessageSubscription messageSub = new MessageSubscription();
			messageSub.DeleteCallback = subscriber;
			subscribers.Add(messageSub);

			if (this.watcher != null)
			{
				string delegateGUID = this.GetDelegateGUID(subscriber);
				this.watcher.Add(GUID, delegateGUID);
			}
		}
	}

	/// <summary>
	/// Drops every subscription and restarts the counter at 0. The watcher is not told of these
	/// removals. Messages stamped earlier keep their old indexes, so index values repeat across a
	/// reset.
	/// </summary>
	public void Reset()
	{
		this.messageTable.Clear();
		
		messageIndex = 0;
	}

	/// <summary>
	/// Removes the subscription whose Callback equals the delegate. An unknown type returns at
	/// once; an unknown delegate on a known type changes nothing apart from the empty-list check
	/// below.
	/// </summary>
	public void RemoveSubscriber(MessageCenterMessageType GUID, ReceiveMessageCenterMessage subscriber)
	{
		if (!this.messageTable.ContainsKey(GUID))
		{
			return;
		}

		List<MessageSubscription> subscribers = this.messageTable[GUID];
		// The duplicate check in AddSubscriber means there is normally at most one match.
		MessageSubscription subscriberSub = subscribers.FirstOrDefault<MessageSubscription>((MessageSubscription ms) => ms.Callback == subscriber);
		if (subscriberSub != null)
		{
			subscribers.Remove(subscriberSub);
			if (this.watcher != null)
			{
				string delegateGUID = this.GetDelegateGUID(subscriber);
				this.watcher.Rem(GUID, delegateGUID);
			}
		}
		// Keeps the rule that table keys have subscribers, so the lookup in SendMessagesForType
		// fails fast for types nobody listens to.
		if (subscribers.Count == 0)
		{
			this.messageTable.Remove(GUID);
		}
	}

	/// <summary>
	/// Mirror of RemoveSubscriber for DeleteCallback entries. SendMessagesForType calls it in the
	/// middle of dispatch, which works because dispatch walks a copy of the list.
	/// </summary>
	public void RemoveFiniteSubscriber(MessageCenterMessageType GUID, ReceiveMessageCenterMessageAutoDelete subscriber)
	{
		if (!this.messageTable.ContainsKey(GUID))
		{
			return;
		}

		List<MessageSubscription> subscribers = this.messageTable[GUID];
		MessageSubscription subscriberSub = subscribers.FirstOrDefault<MessageSubscription>((MessageSubscription ms) => ms.DeleteCallback == subscriber);
		if (subscriberSub != null)
		{
			subscribers.Remove(subscriberSub);
			if (this.watcher != null)
			{
				string delegateGUID = this.GetDelegateGUID(subscriber);
				this.watcher.Rem(GUID, delegateGUID);
			}
		}
		if (subscribers.Count == 0)
		{
			this.messageTable.Remove(GUID);
		}
	}

	/// <summary>
	/// Builds the identifier passed to the watcher. For a static method it is the word static plus
	/// the method name. Otherwise it is the target's ToString text, a space and the target's hash
	/// code, so two different callbacks on one object give the same string.
	/// </summary>
	private string GetDelegateGUID(ReceiveMessageCenterMessage subscriber)
	{
		if (subscriber.Target == null)
		{
			return "static " + subscriber.Method.Name;
		}

		return subscriber.Target.ToString() + " " + subscriber.Target.GetHashCode();
	}

	/// <summary>
	/// Same rule for self-removing delegates, so a plain callback and a finite callback on the same
	/// object also share an id.
	/// </summary>
	private string GetDelegateGUID(ReceiveMessageCenterMessageAutoDelete subscriber)
	{
		if (subscriber.Target == null)
		{
			return "static " + subscriber.Method.Name;
		}

		return subscriber.Target.ToString() + " " + subscriber.Target.GetHashCode();
	}

	/// <summary>
	/// Stamps the message and delivers it synchronously: subscribers of its own type run first,
	/// then AllMessages subscribers, all before this returns.
	/// </summary>
	public void PublishMessage(MessageCenterMessage message)
	{
		// A message object is delivered at most once. Publishing it again, even from inside one of
		// its own handlers, returns without stamping or sending.
		if(message.hasBeenPublished)
			return;
		
		// Post-increment: with the counter at 5, this message gets 5 and the counter becomes 6.
		// The flag is set before dispatch, so a handler that republishes the message hits the
		// guard above.
		message.messageIndex = messageIndex++;
		message.hasBeenPublished = true;

		// If a handler publishes another message from here, that message is delivered in full,
		// with a later index, before this call continues.
		this.SendMessagesForType(message.MessageType, message);

		// avoid recursion when sending to all
		if (message.MessageType == MessageCenterMessageType.AllMessages)
		{
			return;
		}

		// Example: a TurnEventAdded message reaches the TurnEventAdded subscribers, then every
		// AllMessages subscriber. An AllMessages-typed message already stopped above, so its
		// subscribers see it once.
		this.SendMessagesForType(MessageCenterMessageType.AllMessages, message);
	}

	/// <summary>
	/// Delivers one message to one type's subscribers, one at a time, in the order they subscribed.
	/// </summary>
	private void SendMessagesForType(MessageCenterMessageType messageType, MessageCenterMessage message)
	{
		List<MessageSubscription> subscribers = null;

		// early out if no listeners
		if (!messageTable.TryGetValue(messageType, out subscribers))
		{
			return;
		}

		// copy list
		subscribers = new List<MessageSubscription>(subscribers);
		
		// The loop walks the copy. A subscription removed by an earlier handler still gets this
		// message, and one added during dispatch does not.
		for (int i = 0; i < subscribers.Count; i++)
		{
			MessageSubscription sub = subscribers[i];

			// Each subscriber is isolated: an exception is logged and the loop moves on to the
			// next one.
			try
			{
				if (sub.Callback != null)
				{
					sub.Callback(message);
				}
				// Only a true result removes a finite subscriber; false, or an exception, keeps it
				// for the next message. Removal matches by delegate, so it removes the first entry
				// in the live list with that DeleteCallback.
				if (sub.DeleteCallback != null && sub.DeleteCallback(message))
				{
					RemoveFiniteSubscriber(messageType, sub.DeleteCallback);
				}
			}
			catch (Exception e)
			{
				// The log names the subscription by its ToString, then the message type, then the
				// exception message and stack trace. Nothing is logged when the error level is
				// off.
				if(logger.IsErrorEnabled)
				{
					logger.LogError(string.Format("CRITICAL ERROR, PLEASE REPORT:\nDelegate {0} for message type {1} failed with exception {2}", sub != null ? sub.ToString() : "NULL",
						messageType.ToString(),
						string.Format("\n{0}\n{1}", e.Message, e.StackTrace)));
				}
			}
		}
	}

    /// <summary>
    /// Walks every defined enum value and throws on the first one missing from messageScopes,
    /// naming that value. Called from Init, so a missing entry stops construction.
    /// </summary>
    private void VerifyMessageScopes()
    {
        foreach (MessageCenterMessageType type in Enum.GetValues(typeof(MessageCenterMessageType)))
        {
            if (!messageScopes.ContainsKey(type))
            {
                throw new Exception(string.Format("Message Type {0} needs to be added to the messageScopes dictionary! Go to the MessageTypes.cs file and set it up.", type));
            }
        }
    }

	// used for when we destroy objects, so we can clear the subscriptions without flattening the entire message center
	public void PurgeSubscribersForScope(MessageCenter.MessageScope scope)
	{
		// Matching types are collected first because RemoveSubscriber deletes emptied keys, and
		// changing messageTable while enumerating it would throw.
		List<MessageCenterMessageType> typesToRemove = new List<MessageCenterMessageType>();

        foreach (KeyValuePair<MessageCenterMessageType, List<MessageSubscription>> entry in messageTable)
		{
            var key = entry.Key;
            // This indexer needs every table key to be in messageScopes, which the constructor's
            // check guarantees for all enum values.
            if (scope == messageScopes[key])
            {
                typesToRemove.Add(key);
            }
		}

		// Indexing messageTable by type is safe in this loop. Each pass removes at most its own
		// type's key, so the later types in the list are still present.
		foreach (MessageCenterMessageType type in typesToRemove)
		{
            // Copying the list lets RemoveSubscriber change the live list during the loop. Only
            // plain callbacks are removed: finite subscriptions in the scope stay, and their type
            // keeps its key.
            var callbackCopy = new List<MessageSubscription>(messageTable[type]).Where(s =>
            {
                return s.Callback != null;
            });
            
            foreach (var sub in callbackCopy)
            {
                // If the last subscription goes, RemoveSubscriber deletes the key. The copy
                // already being walked is not affected.
                RemoveSubscriber(type, sub.Callback);
            }
		}
	}
}
