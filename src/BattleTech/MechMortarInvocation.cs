/*
 * Carries a mortar-style area attack across the network and replays it as a MechMortarSequence.
 * The message holds a source actor, a list of target GUIDs, a list of target positions, a weapon
 * uid and an ability ID. The constructor flattens live objects into strings and copied vectors,
 * and Invoke reverses that by looking each one up in the receiving game state. Targets that cannot
 * be found, or that are dead or flagged for death, are dropped, while a missing source or weapon
 * aborts. ToString lists every field on its own line for logging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("MechMortarInvocation")]
    public class MechMortarInvocation : InvocationMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.MechMortarInvocation;
            }
        }

        [SerializableMember(SerializationTarget.Networking)]
        public string SourceGUID { get; private set; }

        /// <summary>
        /// Targets and positions are kept as separate lists. Invoke filters the targets but passes
        /// the positions through unchanged, so after filtering the two lists need not match in
        /// length.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public List<string> TargetGUIDs { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public List<Vector3> TargetPositions { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string ReferenceWeaponGUID { get; private set; }

        [SerializableMember(SerializationTarget.Networking)]
        public string ReferenceAbilityID { get; private set; }

        /// <summary>
        /// Writes one line for the source, one per target GUID, one per position, then one each for
        /// the weapon and the ability; for example, two targets and one position give six lines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Source Guid = {0}\n", this.SourceGUID);
            foreach (string arg in this.TargetGUIDs)
            {
                stringBuilder.AppendFormat("Target Guid = {0}\n", arg);
            }
            foreach (Vector3 vector in this.TargetPositions)
            {
                stringBuilder.AppendFormat("TargetPositions = {0}\n", vector.ToString());
            }
            stringBuilder.AppendFormat("Reference Weapon Guid = {0}\n", this.ReferenceWeaponGUID);
            stringBuilder.AppendFormat("Reference Ability ID = {0}\n", this.ReferenceAbilityID);
            return stringBuilder.ToString();
        }

        private MechMortarInvocation()
        {
        }

        /// <summary>
        /// Copies targets and positions into new lists, so later edits to the caller's lists do not
        /// reach the message. The weapon is stored by its uid and the ability by its def's
        /// description ID.
        /// </summary>
        public MechMortarInvocation(AbstractActor creator, List<Vector3> targetPositions, List<ICombatant> targets, Weapon referenceWeapon, Ability referenceAbility) : base(UnityEngine.Random.Range(0, 99999))
        {
            this.SourceGUID = creator.GUID;
            this.TargetGUIDs = new List<string>();
            foreach (ICombatant combatant in targets)
            {
                this.TargetGUIDs.Add(combatant.GUID);
            }
            this.TargetPositions = new List<Vector3>();
            foreach (Vector3 item in targetPositions)
            {
                this.TargetPositions.Add(item);
            }
            this.ReferenceWeaponGUID = referenceWeapon.uid;
            this.ReferenceAbilityID = referenceAbility.Def.Description.Id;
        }

        public override bool Invoke(CombatGameState combatGameState)
        {
            AbstractActor abstractActor = combatGameState.FindActorByGUID(this.SourceGUID);
            if (abstractActor == null)
            {
                InvocationMessage.logger.LogError(string.Format("MechMortar.Invoke failed! Source AbstractActor with GUID {0} not found!", this.SourceGUID));
                return false;
            }
            // A missing target is logged but does not stop the invocation, and dead or dying
            // targets are skipped without logging. The sequence may therefore receive fewer
            // targets than were sent, possibly none.
            List<ICombatant> list = new List<ICombatant>();
            for (int i = 0; i < this.TargetGUIDs.Count; i++)
            {
                ICombatant combatant = combatGameState.FindCombatantByGUID(this.TargetGUIDs[i], false);
                if (combatant == null)
                {
                    InvocationMessage.logger.LogError(string.Format("MechMortar.Invoke target GUID {0} not found!", this.TargetGUIDs[i]));
                }
                else if (!combatant.IsDead && !combatant.IsFlaggedForDeath)
                {
                    list.Add(combatant);
                }
            }
            Weapon referenceWeapon = null;
            // Searches only the source's supportComponents for a component whose uid matches, and
            // stops at the first match.
            foreach (MechComponent mechComponent in abstractActor.supportComponents)
            {
                // A component with no def has its def refreshed from its base reference before its
                // uid is compared.
                if (mechComponent.componentDef == null)
                {
                    mechComponent.baseComponentRef.RefreshComponentDef();
                }
                if (mechComponent.uid == this.ReferenceWeaponGUID)
                {
                    // If the matching component is not a Weapon, the cast yields null and the
                    // error below is logged.
                    referenceWeapon = (mechComponent as Weapon);
                    break;
                }
            }
            if (referenceWeapon == null)
            {
                InvocationMessage.logger.LogError(string.Format("MechMortar.Invoke failed! Reference weapon with GUID {0} not found!", this.ReferenceWeaponGUID));
                return false;
            }
            // If no component ability has a matching ID, ability stays null and is passed to the
            // sequence as null.
            Ability ability = null;
            for (int j = 0; j < abstractActor.ComponentAbilities.Count; j++)
            {
                if (abstractActor.ComponentAbilities[j].Def.Description.Id == this.ReferenceAbilityID)
                {
                    ability = abstractActor.ComponentAbilities[j];
                    break;
                }
            }
            // The stored positions go to the sequence exactly as sent, alongside the filtered
            // target list.
            MechMortarSequence message = new MechMortarSequence(abstractActor, this.TargetPositions, list, referenceWeapon, ability);
            InvocationMessage.PublishStackSequence(combatGameState.MessageCenter, message, this);
            return true;
        }

        public override void FromJSON(string json)
        {
            throw new NotImplementedException();
        }

        public override string ToJSON()
        {
            throw new NotImplementedException();
        }

        public override string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }
    }
}
