using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Localize;
using UnityEngine;
using BattleTech.Serialization;
using BattleTech.Data;

namespace BattleTech.Framework
{
	/// <summary>
	/// Contract objectives. Primarily used to inform the user what must be completed to be successful in a mission.
	/// </summary>
	[SerializableContract("ContractObjectiveGameLogic")]
	public class ContractObjectiveGameLogic : EncounterObjectGameLogic
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ContractObjectiveGameLogic() { }

		#region Attention Variables

		/// <summary>
		/// The team that this contract objective is for.
		/// </summary>
		[Tooltip("Who is this objective for?")]
		[SerializableMember(SerializationTarget.All)]
		public TeamController forPlayer = TeamController.Player1;

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string title;

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>The description.</value>
		[ContractTemplateExport]
		[SerializableMember(SerializationTarget.All)]
		public string description;

		/// <summary>
		/// Determines if this ContractObjective is required for success or not.
		/// </summary>
		[Tooltip("Will failing primary sub-objectives make the mission fail?")]
		[SerializableMember(SerializationTarget.All)]
		public bool primary = true;

		/// <summary>
		/// Should this ContractObjective be shown to the player in the viewer/tracker?
		/// </summary>
		[Tooltip("Should we show this ContractObjective in the contract?")]
		[SerializableMember(SerializationTarget.All)]
		public bool displayToUser = true;

		/// <summary>
		/// Whether or not this contract objective is open to negotiation or completion by the player. This happens during mission play.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		public bool negotiable;

		/// <summary>
		/// Is this contract objective for display purposes only?
		/// </summary>
		[Tooltip("Is this contract objective for display purposes only?")]
		[SerializableMember(SerializationTarget.All)]
		public bool forDisplayPurposesOnly;

		/// <summary>
		/// The state of this contractObjective
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		protected ObjectiveStatus currentObjectiveStatus = ObjectiveStatus.Hidden;

		/// <summary>
		/// Gets the list of objectives that are currently active for this contract objective.
		/// </summary>
		[SerializableMember(SerializationTarget.All)]
		[ArraySerializationOptions(ArraySerializationOptions.None)]
		public List<ObjectiveRef> objectiveRefList = new List<ObjectiveRef>();

		/// <summary>
		/// Should we require that all objectives be completed before evaluating this contract objective.
		/// </summary>
		[Tooltip("When checked, all objectives must be completed (succeeded/failed) before evaluating the contract objective.")]
		[SerializableMember(SerializationTarget.All)]
		public bool mustCompleteAll;

		/// <summary>
		/// DEBUG - This is public so you can trigger a reevaluation of this contract objective through the editor.
		/// </summary>
		[Tooltip("DEBUG - This is public so you can trigger a reevaluation of this contract objective through the editor.")]
		public bool checkContractObjectiveFlag;

		/// <summary>
		/// DEBUG - This is used to dynamically make an objective required or not required by the mission
		/// </summary>
		public void OverrideRequiredByMission(bool isRequiredByMission)
		{
			primary = isRequiredByMission;
		}

		/// <summary>
		/// Gets the current objective status.
		/// </summary>
		/// <value>The state of the current objective.</value>
		public ObjectiveStatus CurrentObjectiveStatus => currentObjectiveStatus;

		/// <summary>
		/// Gets the type of this EncounterObject for VOIP tagging.
		/// </summary>
		public override TaggedObjectType Type => TaggedObjectType.ContractObjective;

		/// <summary>
		/// Virtual hook for applying text substitutions to this objective.
		/// </summary>
		public virtual void DoMadlibs(Dictionary<string, string> substitution) { }

		/// <summary>
		/// Is this contract objective hidden?
		/// </summary>
		public bool IsHidden => currentObjectiveStatus == ObjectiveStatus.Hidden;

		/// <summary>
		/// Is this contract objective an incomplete primary objective?
		/// </summary>
		public bool IsIncompletePrimaryObjective => currentObjectiveStatus == ObjectiveStatus.Active && primary;

		/// <summary>
		/// Is this contract objective for the local-player and is an incomplete primary objective?
		/// </summary>
		public bool IsIncompletePrimaryObjectiveForLocalPlayer => Combat.IsLocalPlayerTeam(forPlayer) && IsIncompletePrimaryObjective;

		/// <summary>
		/// Common initialization.
		/// </summary>
		/// <param name="combat"></param>
		public override void AlwaysInit(CombatGameState combat)
		{
			base.AlwaysInit(combat);

			// The three message types tracked here must match the three subscribed in
			// SubscribeToMessages. Adding one in only one place leaves the tracked and subscribed
			// sets out of step.
			messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, OnObjectiveChanged);
			messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveFailed, OnObjectiveChanged);
			messageMemory.TrackMethod(MessageCenterMessageType.OnAutoComplete, OnObjectiveChanged);
		}

		protected override void SubscribeToMessages(bool shouldAdd)
		{
			base.SubscribeToMessages(shouldAdd);

			// shouldAdd true attaches OnObjectiveChanged and false detaches it, so one method
			// serves both subscribe and unsubscribe.
			messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, OnObjectiveChanged, shouldAdd);
			messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveFailed, OnObjectiveChanged, shouldAdd);
			messageMemory.Subscribe(MessageCenterMessageType.OnAutoComplete, OnObjectiveChanged, shouldAdd);
		}

		/// <summary>
		/// Allow for editor inspection update checks
		/// </summary>
		public void Update()
		{
			// The flag is cleared before evaluating. A message that queues another check during
			// evaluation then sets it again for the next frame instead of being lost.
			if (checkContractObjectiveFlag)
			{
				checkContractObjectiveFlag = false;
				CheckContractObjective();
			}
		}

		/// <summary>
		/// When an objective changes, make sure we should be complete.
		/// </summary>
		/// <param name="message"></param>
		private void OnObjectiveChanged(MessageCenterMessage message)
		{
			// This only sets the flag; the real check happens in the next Update. Several
			// sub-objective messages arriving before then collapse into a single evaluation.
			QueueCheckContractObjective();
		}

		/// <summary>
		/// Queue this contract objective evaluation.
		/// </summary>
		public void QueueCheckContractObjective()
		{
			checkContractObjectiveFlag = true;
		}

		/// <summary>
		/// Performs checks on all of our objectives to determine if we should succeed or fail.
		/// </summary>
		private void CheckContractObjective()
		{
			// Clearing here as well covers callers other than Update, so a pending queued check
			// does not run a second time.
			checkContractObjectiveFlag = false;

			// Only an Active objective is evaluated. Once it is Succeeded, Failed, Hidden or
			// Ignored, later sub-objective messages change nothing.
			if (currentObjectiveStatus == ObjectiveStatus.Active)
			{
				// Failure wins over success. If one required sub-objective failed while the rest
				// succeeded, the contract objective fails.
				if (CheckForFailure())
				{
					FailObjective();
				}
				else if (mustCompleteAll)
				{
					// With mustCompleteAll, success waits until every referenced objective is
					// complete, required or not. An optional one still Active holds success back.
					if (AllObjectivesCompleted() && CheckForSuccess())
					{
						SucceedObjective();
					}
				}
				else if (CheckForSuccess())
				{
					SucceedObjective();
				}
			}
		}

		/// <summary>
		/// Checks to see if all objectives have completed (success or failure)
		/// </summary>
		/// <returns></returns>
		private bool AllObjectivesCompleted()
		{
			var allObjectivesCompleted = true;
			// The loop stops at the first incomplete objective. An empty objectiveRefList counts
			// as all completed.
			for (var i = 0; i < objectiveRefList.Count && allObjectivesCompleted; i++)
			{
				// Each GUID in objectiveRefList is expected to resolve to a registered
				// ObjectiveGameLogic, because the result is dereferenced directly.
				var objective = Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveRefList[i].EncounterObjectGuid);
				allObjectivesCompleted = objective.IsComplete;
			}

			return allObjectivesCompleted;
		}

		public virtual bool CheckForSuccess()
		{
			bool success = true;

			for (int index = 0; index < objectiveRefList.Count; index++)
			{
				ObjectiveGameLogic objective = Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveRefList[index].EncounterObjectGuid);
				// Only a required sub-objective can block success. Succeeded, Ignored or
				// completeOnMissionSuccess all let it pass. Example: A is required and Succeeded,
				// B is required, Active and completeOnMissionSuccess; the result is success.
				if (objective.IsRequiredForContractObjective && objective.CurrentObjectiveStatus != ObjectiveStatus.Succeeded && objective.CurrentObjectiveStatus != ObjectiveStatus.Ignored && !objective.completeOnMissionSuccess)
				{
					LogObjective($"Contract Objective is not successful because [{objective.Name}] has not succeeded yet.");
					success = false;
					break;
				}
			}

			// An empty objectiveRefList leaves success true, so an objective with no references
			// succeeds on its first check.
			if (success)
			{
				LogObjective("Contract Objective Successful.");
			}

			return success;
		}

		public bool CheckForFailure()
		{
			var failure = false;

			for (var index = 0; index < objectiveRefList.Count; index++)
			{
				var objective = Combat.ItemRegistry.GetItemByGUID<ObjectiveGameLogic>(objectiveRefList[index].EncounterObjectGuid);
				// A failed optional sub-objective is ignored; failure needs both Failed status and
				// IsRequiredForContractObjective.
				if (objective.CurrentObjectiveStatus == ObjectiveStatus.Failed && objective.IsRequiredForContractObjective)
				{
					LogObjective($"Failed Contract Objective because objective [{objective.Name}] is a primary objective that failed.");
					failure = true;
					break;
				}
			}

			return failure;
		}

		/// <summary>
		/// Used to activate this objective.
		/// </summary>
		public virtual void ActivateObjective()
		{
			logger.Log("Activate() Activating - " + encounterObjectName);
			currentObjectiveStatus = ObjectiveStatus.Active;
			// Status is set before the message is queued, so anything handling ObjectiveActivated
			// already sees Active.
			EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveActivated(GUID));

			if (!string.IsNullOrEmpty(description))
			{
				// The description is shown as a dialog only when non-empty; an empty description
				// still activates silently.
				EncounterLayerParent.EnqueueLoadAwareMessage(new DisplayDialog(true, 0, description, Color.white, string.Empty, string.Empty, string.Empty));
			}
		}

		/// <summary>
		/// The contract that we belong to has just informed us that our objective is complete.
		/// sets the state, and sends the success message.
		/// </summary>
		public virtual void SucceedObjective()
		{
			logger.Log("Contract Objective Succeeded " + title);

			currentObjectiveStatus = ObjectiveStatus.Succeeded;
			// Display-only objectives reach Succeeded without sending ContractObjectiveSucceeded,
			// so listeners never count them.
			if (!forDisplayPurposesOnly)
			{
				EncounterLayerParent.EnqueueLoadAwareMessage(new ContractObjectiveSucceeded(encounterObjectGuid));
			}
		}

		/// <summary>
		/// The contract that we belong to has just informed us that our objective has failed.
		/// sets the state, and sends the failed message.
		/// </summary>
		public virtual void FailObjective()
		{
			logger.Log("Objective Failed " + encounterObjectName);

			currentObjectiveStatus = ObjectiveStatus.Failed;
			// Unlike success, the failed message is sent regardless of forDisplayPurposesOnly.
			EncounterLayerParent.EnqueueLoadAwareMessage(new ContractObjectiveFailed(encounterObjectGuid));
		}

		/// <summary>
		/// Used to hide this objective because it should no longer be displayed to the user.
		/// </summary>
		public virtual void HideObjective()
		{
			logger.Log("Objective Hidden " + encounterObjectName);

			currentObjectiveStatus = ObjectiveStatus.Hidden;
			EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(encounterObjectGuid));
		}

		/// <summary>
		/// Hides this objective because it is no longer applicable, and this objective won't succeed or fail.
		/// </summary>
		public virtual void IgnoreObjective()
		{
			logger.Log("Objective Ignored " + encounterObjectName);

			// Ignored differs from Hidden in that CheckForSuccess on sub-objectives treats Ignored
			// as passing. Both are left out of the after action report.
			currentObjectiveStatus = ObjectiveStatus.Ignored;
			EncounterLayerParent.EnqueueLoadAwareMessage(new ObjectiveUpdated(encounterObjectGuid));
		}

		/// <summary>
		/// ContractObjectiveGameLogic is somewhat of an exceptional case in the ContractInitialize contract.
		/// If `forDisplayPurposesOnly` is set to TRUE, then we don't have a Game Logic or Objective that will activate us.
		/// For this reason, we succeed ourselves when the parent Encounter initializes.
		/// </summary>
		public override void ContractInitialize()
		{
			base.ContractInitialize();

			// if this objective is just to display on the contract and we don't have any ObjectiveRefs hooking us into the
			// logic, we must complete ourselves.
			if (forDisplayPurposesOnly)
			{
				// Display-only objectives have no ObjectiveRefs to drive them, so they mark
				// themselves Succeeded at initialization.
				SucceedObjective();
			}
		}

		// ReSharper disable once RedundantOverriddenMember
		public override void OnStarting()
		{
			base.OnStarting();
		}

		/// <summary>
		/// Entering active from another state.
		/// </summary>
		public override void OnEnterActive()
		{
			// The guard avoids a second ObjectiveActivated message and repeated description dialog
			// when the status is already Active, for example after loading a save.
			if (currentObjectiveStatus != ObjectiveStatus.Active)
			{
				ActivateObjective();
			}

			base.OnEnterActive();
		}

		/// <summary>
		/// When we're exiting from active, auto-hide our display if we haven't been hidden already.
		/// </summary>
		public override void OnExitActive()
		{
			// Leaving active overwrites Succeeded or Failed with Hidden as well. After that,
			// ShouldIncludeInAfterActionReport returns false for this objective.
			if (currentObjectiveStatus != ObjectiveStatus.Hidden)
			{
				HideObjective();
			}

			base.OnExitActive();
		}

		/// <summary>
		/// When entering inactive from another state - most likely init - hide the
		/// objective if it hasn't been hidden already.
		/// </summary>
		public override void OnEnterInactive()
		{
			// The guard avoids sending a redundant ObjectiveUpdated message when the objective is
			// already Hidden, the starting status.
			if (currentObjectiveStatus != ObjectiveStatus.Hidden)
			{
				HideObjective();
			}
		}

		/// <summary>
		/// Validation.
		/// </summary>
		/// <param name="encounterObjectDict"></param>
		/// <returns></returns>
		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
		{
			EncounterObjectValidationEntry newEntry = null;
			List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
			if (string.IsNullOrEmpty(title))
			{
				newEntry = EncounterObjectValidationEntry.MissingRequiredField(this, DisplayName, "Title");
				list.Add(newEntry);
			}

			// Computer is rejected because IsForPlayer and IsIncompletePrimaryObjectiveForLocalPlayer
			// match teams by value.
			if (forPlayer == TeamController.Computer)
			{
				newEntry = EncounterObjectValidationEntry.CanNotBeSpecificValue(this, DisplayName, nameof(forPlayer), forPlayer.ToString());
				list.Add(newEntry);
			}
			return list;
		}

		/// <summary>
		/// The amount of data we're about to save in the save file.
		/// Remember to update if adding more properties to save.
		/// </summary>
		/// <returns></returns>
		public override int Size()
		{
			// Each term must correspond one-to-one with a Put call in Save. Adding a saved field
			// means updating Size, Save and Load together.
			return base.Size() +
					ZENVORIA.Util.Serialization.StorageSpaceString(title) +
					ZENVORIA.Util.Serialization.StorageSpaceString(description) +
					ZENVORIA.Util.Serialization.StorageSpaceEnum<TeamController>(forPlayer) +
					ZENVORIA.Util.Serialization.StorageSpaceEnum<ObjectiveStatus>(currentObjectiveStatus) +
					ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + // primary
					ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + // negotiable
					ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + // displayToUser
					ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + // forDisplayPurposesOnly
					ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL; // checkContractObjectiveFlag
		}

		/// <summary>
		/// Should we be saved into the save file?
		/// It only makes sense that we would, but this is a virtual method for use in inheriting objects.
		/// </summary>
		/// <returns></returns>
		public override bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// Saves this to the SerializationStream in preparation for saving to the save file on disk.
		/// </summary>
		/// <stream></stream>
		public override void Save(SerializationStream stream)
		{
			// save the monobehavior name
			base.Save(stream);

			// Field order here must match Load exactly; the stream carries no field names.
			stream.PutString(title);
			stream.PutString(description);
			stream.PutEnum<TeamController>(forPlayer);
			stream.PutEnum<ObjectiveStatus>(currentObjectiveStatus);
			stream.PutBool(primary);
			stream.PutBool(negotiable);
			stream.PutBool(displayToUser);
			stream.PutBool(forDisplayPurposesOnly);
			// Saving the pending flag means a check queued just before saving still runs on the
			// first Update after loading.
			stream.PutBool(checkContractObjectiveFlag);
		}

		/// <summary>
		/// Loads this object from the save file..
		/// </summary>
		/// <param name="stream"></param>
		public override void Load(SerializationStream stream)
		{
			// Base data was written first in Save, so it must also be read first here.
			base.Load(stream); // Because base includes the MonoBehavior's name and instanceID.
			title = stream.GetString();
			description = stream.GetString();
			forPlayer = stream.GetEnum<TeamController>();
			currentObjectiveStatus = stream.GetEnum<ObjectiveStatus>();
			primary = stream.GetBool();
			negotiable = stream.GetBool();
			displayToUser = stream.GetBool();
			forDisplayPurposesOnly = stream.GetBool();
			checkContractObjectiveFlag = stream.GetBool();
		}

		/// <summary>
		/// Create a dictionary representation of ourselves in JSON for use in reading/writing contracts.
		/// </summary>
		/// <returns>The dictionary JSON.</returns>
		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<ContractObjectiveGameLogic>(this);
		}

		/// <summary>
		/// Load a dictionary representation of ourselves in JSON. We'll attempt to make
		/// a link to any objects that it needs.
		/// </summary>
		/// <param name="json">The JSON to load from.</param>
		/// <returns></returns>
		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<ContractObjectiveGameLogic>(this, json);
		}

		/// <summary>
		/// Generates the template for the JSON version. Used for serialization/deserialization of contract data.
		/// </summary>
		/// <returns>Template in JSON format.</returns>
		public override string GenerateJSONTemplate()
		{
			// The template is built from a fresh instance, so it carries the field defaults:
			// forPlayer Player1, primary and displayToUser true, status Hidden.
			ContractObjectiveGameLogic thisObjectGL = new ContractObjectiveGameLogic();
			return JSONSerializationUtility.ToJSON<ContractObjectiveGameLogic>(thisObjectGL);
		}

		/// <summary>
		/// Helper function to speed up logging.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="loggerName"></param>
		public void LogObjective(string info, string loggerName = "EncounterLogic.ContractObjective")
		{

			var logMsg = $"[{title}] - {info}";
			// This logger is looked up by loggerName on each call and is separate from the static
			// logger below. Each message is prefixed with the title.
			var logger = ZENVORIA.Logging.Logger.GetLogger(loggerName, LogLevel.Debug);

			logger.LogDebug(logMsg, this);
		}

		/// <summary>
		/// Is this objective intended for the teamController supplied?
		/// </summary>
		/// <param name="teamController"></param>
		/// <returns></returns>
		public bool IsForPlayer(TeamController teamController)
		{
			return forPlayer == teamController;
		}

		/// <summary>
		/// Should this ContractObjective be shown/included in the After Action Report?
		///
		/// </summary>
		/// <returns></returns>
		internal bool ShouldIncludeInAfterActionReport()
		{
			// Active, Succeeded and Failed objectives appear in the report; Hidden and Ignored
			// never do.
			if (currentObjectiveStatus == ObjectiveStatus.Hidden || currentObjectiveStatus == ObjectiveStatus.Ignored)
			{
				return false;
			}

			return true;
		}

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic.ContractObjective");

		/// <summary>
		/// Looks to see if this contractObjective contains an objective with the matching GUID
		/// </summary>
		/// <param name="objectiveGuid">EncounterObjectGuid of an ObjectiveGameLogic</param>
		internal bool ContainsObjective(string objectiveGuid)
		{
			for (var i=0; i < objectiveRefList.Count; i++)
			{
				// Exact, case-sensitive string comparison; it returns on the first match.
				if (objectiveRefList[i].EncounterObjectGuid == objectiveGuid)
				{
					return true;
				}
			}

			return false;
		}

		public void ApplyContractOverride(ContractObjectiveOverride contractObjectiveOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
		{
			// Both fields are replaced outright, even when the override holds null or empty
			// strings. encounterObjectDictionary is not used.
			title = contractObjectiveOverride.title;
			description = contractObjectiveOverride.description;
		}

		#endregion
	}
}
