using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;
using BattleTech.Serialization;
using BattleTech.Data;
using BattleTech.Framework.Save;

namespace BattleTech.Framework
{
	/// <summary>
	/// The base class for all design conditionals.
	/// </summary>
	[SerializableContract("DesignConditional")]
	public class DesignConditional : ScriptableObject, ISaveable, IReferenceHolder, IFrameworkSave
	{
		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

		protected CombatGameState combat = null;

		public DesignConditional()
		{
		}

		/// <summary>
		/// This is the function that will be called when a response is triggered. Must be overridden in the child class.
		/// </summary>
		/// <param name="message">The MessageCenterMessage that prompted this evaluation.</param>
		/// <param name="responseName">The name of the response that this conditional belongs to.</param>
		/// <returns></returns>
		public virtual bool Evaluate(MessageCenterMessage message, string responseName)
		{
			// The base always returns false, so a subclass that does not override Evaluate never
			// passes. A null message is logged as "NULL".
			var finalMessage = $"Evaluating message[{message?.MessageType.ToString() ?? "NULL"}]";
			LogMessage(finalMessage, responseName);

			return false;
		}

		/// <summary>
		/// Outputs a formatted message to the logger.
		/// </summary>
		public void LogMessage(string message, string responseName)
		{
			logger.Log(BuildLogMessage(message, responseName), this);
		}

		public string BuildLogMessage(string message, string responseName)
		{
			// Example: responseName "OnUnitDied" in a subclass named CheckUnitTag gives
			// "OnUnitDied.CheckUnitTag - PASSED - text".
			return $"{responseName}.{GetType().Name} - {message}";
		}

		/// <summary>
		/// Outputs an evaluation "passed" message to the logger.
		/// </summary>
		public void LogEvaluationPassed(string message, string responseName)
		{
			var finalMessage = $"PASSED - {message}";
			LogMessage(finalMessage, responseName);
		}

		/// <summary>
		/// Outputs an evaluation "failed" message to the logger.
		/// </summary>
		public void LogEvaluationFailed(string message, string responseName)
		{
			var finalMessage = $"FAILED - {message}";
			LogMessage(finalMessage, responseName);
		}

		/// <summary>
		/// Virtual version of the function to validate the given object - can be used in mission authoring as a
		/// way to validate the mission against a checklist of requirements.
		/// </summary>
		/// <param name="encounterObjectDict"></param>
		/// <param name="containingObject"></param>
		/// <param name="containingObjectName"></param>
		/// <returns></returns>
		public virtual List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
		{
			return new List<EncounterObjectValidationEntry>();
		}

		/// <summary>
		/// Initializes this DesignConditional before anything else can occur. Is called when the encounter starts
		/// regardless of whether we're resuming a saved mission or starting fresh.
		/// </summary>
		/// <param name="combat"></param>
		public virtual void AlwaysInit(CombatGameState combat)
		{
			// combat stays null until AlwaysInit runs, so subclasses must not use it earlier.
			this.combat = combat;
		}

		/// <summary>
		/// Called immediately prior to the saving of objects of this type. Used to clean-up any lurking dangling
		/// references that could cause issues in the save-file. 
		/// </summary>
		public virtual void BeforeSave()
		{
		}

		/// <summary>
		/// Called immediately prior to the loading of objects of this type. Used to clean-up any lurking dangling
		/// references that could cause issues in the resume of a mission.
		/// </summary>
		public virtual void WillLoadFromSave()
		{
		}

		/// <summary>
		/// Called from LoadFromCombat. Used for resumes.
		/// </summary>
		/// <param name="loadRequest"></param>
		public virtual void EncounterResume(LoadRequest loadRequest)
		{
		}

		/// <summary>
		/// Called when the Encounter is starting up. Used for normal mission initialization.
		/// </summary>
		public virtual void ContractInitialize()
		{
		}

		/// <summary>
		/// Should be save this object at all?
		/// </summary>
		/// <returns></returns>
		public virtual bool ShouldSave()
		{
			// Saved by default even though the base writes nothing; subclasses can opt out.
			return true;
		}

		/// <summary>
		/// How much size should this object take up?
		/// </summary>
		/// <returns></returns>
		public virtual int Size()
		{
			// Size, Save and Load are all empty here. A subclass that saves state must override
			// all three with matching byte counts and order.
			return 0;
		}

		/// <summary>
		/// Save ourselves to the save-game or initialize from within the sandbox.
		/// </summary>
		public virtual void Save(SerializationStream stream)
		{
		}

		/// <summary>
		/// Used to load from the save-game and/or initialize from within the sandbox.
		/// </summary>
		/// <param name="stream"></param>
		public virtual void Load(SerializationStream stream)
		{
		}

		/// <summary>
		/// Fix up our references and ready us for action.
		/// </summary>
		public virtual void LoadComplete()
		{
		}

		/// <summary>
		/// Initializes or saves the SerialBox contract data structure for these responses.
		/// </summary>
		public virtual void SaveSerialBoxData() { }

		/// <summary>
		/// Initializes or loads the SerialBox contract data structure for these responses.
		/// </summary>
		public virtual void LoadSerialBoxData() { }

		/// <summary>
		/// This is a protected function; it is called when this sub-class of EncounterObject should replace
		/// ObjectRef style elements with references to the real objects.
		/// </summary>
		/// <param name="encounterObjectDictionary">A dictionary of encounter objects in the layer.</param>
		public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
		{
		}
	}
}
