/*
 * Moves each unit picked by IdentifyUnitsResult's tag matching into the lance of a configured
 * spawner. For each unit, TriggerUnit takes it out of its current lance and team and puts it in
 * the target lance and that lance's team. It then publishes a CombatantSwitchedTeams message,
 * optionally alerts the target lance and rebuilds fog of war. Only lanceToJoin is written to the
 * stream after the base data.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("AssignUnitsToLanceResult")]
    public class AssignUnitsToLanceResult : IdentifyUnitsResult
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceToJoin = new LanceSpawnerRef();

        /// <summary>
        /// Defaults to true. When set, the joining lance broadcasts once after each unit moves, so
        /// a lance that gains three units alerts three times.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public bool alertLance = true;

        public override void SaveSerialBoxData()
        {
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData()
        {
            base.LoadSerialBoxData();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            this.lanceToJoin.ReattachReference(encounterObjectDictionary);
        }

        public override void TriggerUnit(MessageCenterMessage inMessage, AbstractActor unit)
        {
            base.TriggerUnit(inMessage, unit);
            // Both lances are looked up before any membership changes: the old one by the unit's
            // current LanceId, the new one from the spawner's GUID.
            Lance lance = combat.ItemRegistry.GetItemByGUID<Lance>(unit.LanceId);
            Lance joinLance = combat.ItemRegistry.GetLanceFromLanceSpawnerGuid(this.lanceToJoin.EncounterObjectGuid);

            // The old memberships are cleared from the lance record, the unit and the old team
            // before the new ones are added. This keeps the unit from being listed in two lances
            // during these steps.
            lance.RemoveUnitGUID(unit.GUID);
            unit.RemoveFromLance();

            lance.team.RemoveUnit(unit);

            joinLance.AddUnitGUID(unit.GUID);
            unit.AddToLance(joinLance);

            joinLance.team.AddUnit(unit);

            // Published with the new team's GUID, only after the move is complete.
            CombatantSwitchedTeams message = new CombatantSwitchedTeams(unit.GUID, joinLance.team.GUID);
            this.combat.MessageCenter.PublishMessage(message);

            if (this.alertLance)
            {
                joinLance.BroadcastAlert();
            }
            // Rebuilt last, after the team change, so that visibility reflects the unit's new
            // side.
            LazySingletonBehavior<FogOfWar.FogOfWarView>.Instance.FowSystem.Rebuild();
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            validationErrorMessages.AddRange(this.lanceToJoin.Validate(encounterObjectDict, containingObject, containingObjectName, "AssignUnitsToLanceResult.LanceToJoin"));
            return validationErrorMessages;
        }


        public override int Size()
        {
            return base.Size() + this.lanceToJoin.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            lanceToJoin.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            lanceToJoin.Load(stream);
        }
        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
