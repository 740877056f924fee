/*
 * Holds the outcome records of a mission: one MissionObjectiveResult per objective and one
 * UnitResult per mech and pilot. The four convenience constructors copy title, GUID, primary flag,
 * display flag and status from a contract objective, a regular objective, or one of their override
 * definitions. Each of them forwards to the full constructor, which normalizes the status. The
 * override-based constructors take the status from the caller and always mark the result as shown
 * to the user. Objective fields travel in saves and over the network, while UnitResult fields are
 * marked for saves only.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech
{
    [SerializableContract("MissionObjectiveResult")]
    public class MissionObjectiveResult
    {
        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public string title;

        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public string guid;

        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public bool isPrimary;

        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public bool displayToUser;

        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public ObjectiveStatus status;

        // Set to true if the MissionObjectiveResult is based off of a ContractObjectiveGameLogic
        // Set to false if the MissionObjectiveResult is based off of a ObjectiveGameLogic
        [SerializableMember(SerializationTarget.SaveGame | SerializationTarget.Networking)]
        public bool isContractObjective;

        // Additional SimGameEvents that can be fired on completion of mission objective

        public List<SimGameEventResult> simGameEventResultList = new List<SimGameEventResult>();

        /// <summary>
        /// Takes the live status and display flag from the contract objective and marks the result
        /// as a contract objective.
        /// </summary>
        public MissionObjectiveResult(ContractObjectiveGameLogic contractObjective) : this(contractObjective.title,
            contractObjective.GUID,
            contractObjective.primary,
            contractObjective.displayToUser,
            contractObjective.CurrentObjectiveStatus,
            true)
        {
        }

        /// <summary>
        /// The status comes from the caller, and displayToUser is forced to true whatever the
        /// override says.
        /// </summary>
        public MissionObjectiveResult(ContractObjectiveOverride contractObjectiveOverride,
            ObjectiveStatus simulatedObjectiveStatus) : this(contractObjectiveOverride.title,
            contractObjectiveOverride.GUID,
            contractObjectiveOverride.isPrimary,
            true,
            simulatedObjectiveStatus,
            true)
        {
        }

        /// <summary>
        /// The primary flag comes from IsRequiredForPrimaryContractObjective, and
        /// isContractObjective is false.
        /// </summary>
        public MissionObjectiveResult(ObjectiveGameLogic objective) : this(objective.title, objective.GUID,
            objective.IsRequiredForPrimaryContractObjective,
            objective.displayToUser, objective.CurrentObjectiveStatus, false)
        {
        }

        public MissionObjectiveResult(ObjectiveOverride objectiveOverride, ObjectiveStatus simulatedObjectiveStatus) :
            this(objectiveOverride.GetTitle(), objectiveOverride.GUID, objectiveOverride.isPrimary, true,
                simulatedObjectiveStatus, false)
        {
        }

        public MissionObjectiveResult(string title, string guid, bool isPrimary, bool displayToUser,
            ObjectiveStatus status, bool isContractObjective)
        {
            this.title = title;
            this.guid = guid;

            // An objective never resolved counts as failed: Active becomes Failed, so this
            // constructor never stores Active.
            if (status == ObjectiveStatus.Active)
            {
                status = ObjectiveStatus.Failed;
            }

            this.status = status;
            this.isPrimary = isPrimary;
            this.displayToUser = displayToUser;
            this.isContractObjective = isContractObjective;
        }

        /// <summary>
        /// Gives an empty title and guid, a Succeeded status, and a result that is shown but not
        /// primary.
        /// </summary>
        public MissionObjectiveResult()
        {
            title = string.Empty;
            guid = string.Empty;
            status = ObjectiveStatus.Succeeded;
            isPrimary = false;
            displayToUser = true;
            isContractObjective = false;
        }

        /// <summary>
        /// Appends to the existing list and keeps earlier entries without filtering duplicates. A
        /// null argument makes AddRange throw. The list has no SerializableMember attribute, so it
        /// is not among the saved or networked members.
        /// </summary>
        public void AddSimGameEventResults(List<SimGameEventResult> simGameEventResultList)
        {
            this.simGameEventResultList.AddRange(simGameEventResultList);
        }
    }

    [SerializableContract("UnitResult")]
    public class UnitResult
    {
        /// <summary>
        /// All three fields are SaveGame only. mechLost starts false until a caller sets it.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public MechDef mech = default(MechDef);

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool mechLost = false;

        [SerializableMember(SerializationTarget.SaveGame)]
        public Pilot pilot = default(Pilot);

        public UnitResult()
        {
        }

        public UnitResult(MechDef m, Pilot p)
        {
            mech = m;
            pilot = p;
        }
    }
}
