using System;
using System.Collections.Generic;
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
	/// Used to store a group of DesignResult in a serial format for inspection in the Editor.
	/// </summary>
	[Serializable]
	[SerializableContract("DesignResultBox")]
	public class DesignResultBox : SerialBox<DesignResult>
	{
		/// <summary>
		/// Will call the inherited method, but uses Cargo to extend it, hoping that it will save any
		/// extended collections when we put it to the test.
		/// </summary>
		/// <returns></returns>
		public override int SaveSerialBox()
		{
			// Order matters: CargoVTwo's data is saved before the base save runs. A null CargoVTwo
			// is skipped.
			if (CargoVTwo != null)
			{
				CargoVTwo.SaveSerialBoxData();
			}
			return base.SaveSerialBox();
		}

		/// <summary>
		/// Will call the inherited method, but uses Cargo to extend it, hoping that it will load any
		/// extended collections when we put it to the test.
		/// </summary>
		/// <returns></returns>
		public override int LoadSerialBox()
		{
			// On load the order is reversed. The base load runs first and CargoVTwo loads
			// afterward, and the base return value is passed through unchanged.
			var ret = base.LoadSerialBox();

			if (CargoVTwo != null)
			{
				CargoVTwo.LoadSerialBoxData();
			}

			return ret;
		}
	}

	/// <summary>
	/// A ScriptableObject base that lives in the resources folder and has all possible response chunks
	///	configured in it. This is a corresponding class to TriggerResult that only handles custom
	/// logic for chunkified components.
	/// </summary>
	[Serializable]
	[SerializableContract("DesignResult")]
	public class DesignResult : ScriptableObject, ISaveable, IReferenceHolder, IFrameworkSave
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DesignResult() { }

		/// <summary>
		/// combat stays null until AlwaysInit runs.
		/// </summary>
		protected CombatGameState combat = null;

		/// <summary>
		/// Saves our internal DesignResult managed collections into serial box data structures.
		/// </summary>
		public virtual void SaveSerialBoxData() { }

		/// <summary>
		/// Loads our internal DesignResult managed collections from serial box data structures.
		/// </summary>
		public virtual void LoadSerialBoxData() { }

		/// <summary>
		/// The default is a no-op; results holding encounter object references override it to
		/// resolve them.
		/// </summary>
		public virtual void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) { }

		/// <summary>
		/// Used to set up listeners with the message center. And handle messages that we recieve from them.
		/// </summary>
		public virtual void ListenToMessages(MessageCenter messageCenter) { }

		/// <summary>
		/// Run initialization that must occur regardless if the mission is new or resuming.
		/// </summary>
		/// <param name="combat"></param>
		public virtual void AlwaysInit(CombatGameState combat)
		{
			this.combat = combat;
		}

		/// <summary>
		/// Performs resume tasks.
		/// </summary>
		public virtual void EncounterResume(LoadRequest loadRequest)
		{

		}

		/// <summary>
		/// Performs boot-strap activities.
		/// </summary>
		public virtual void ContractInitialize() { }

		/// <summary>
		/// Prepares for the mission to be saved into the hard drive save file.
		/// </summary>
		public virtual void BeforeSave() { }

		/// <summary>
		/// Prepares for the mission to be loaded from the hard drive save file.
		/// </summary>
		public virtual void WillLoadFromSave() { }

		/// <summary>
		/// Executes logic based on which response was triggered, can be overridden in a child class.
		/// </summary>
		/// <param name="inMessage"></param>
		/// <param name="triggeringName"></param>
		public virtual void Trigger(MessageCenterMessage inMessage, string triggeringName)
		{
			// The base Trigger only logs; a subclass that does not override it has no effect.
			LogMessage(GetType(), triggeringName, "Result Trigger logic called.");
		}

        public virtual List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
		{
			List<EncounterObjectValidationEntry> ret = new List<EncounterObjectValidationEntry>();
			return ret;		
		}

		/// <summary>
		/// Logs a format version of a common message to the logger.
		/// </summary>
		public static void LogMessage(Type type, string triggeringName, string message)
		{
            // Example: triggeringName "Resp1" with type SetFlagResult gives
            // "Resp1-BattleTech.Framework.SetFlagResult - Result Trigger logic called."; the type
            // prints with its namespace.
            string finalMessage = $"{triggeringName}-{type} - {message}";
			// This writes through EncounterObjectGameLogic's static logger, so results log under
			// that logger's name.
			EncounterObjectGameLogic.logger.Log(finalMessage);
		}

		/// <summary>
		/// How much size should this object take?
		/// </summary>
		/// <returns></returns>
		public virtual int Size() { return 0; }

		/// <summary>
		/// Should this object actually be saved or not?
		/// </summary>
		/// <returns></returns>
		public virtual bool ShouldSave() { return true; }

		/// <summary>
		/// Marshal a serializable stream instance into an object's internals.
		/// </summary>
		/// <param name="stream"></param>
		public virtual void Save(SerializationStream stream) { }

		/// <summary>
		/// Load an instance of this object from a serializable stream.
		/// </summary>
		/// <param name="stream"></param>
		public virtual void Load(SerializationStream stream) { }

		/// <summary>
		/// Should be called once the Load function is completed and the object is ready to be used.
		/// </summary>
		public virtual void LoadComplete() { }
	}
}
