/*
 * Holds a copied sim-game event result together with the pilot or mech definition it applies to, a
 * day counter that both targeted constructors start at zero, and a GUID. The target references are
 * not save-game members. Dehydrate stores them in a reference container under the keys "Pilot" and
 * "MechDef", and Hydrate reads them back under the same keys, so the two must stay in step.
 */
using System;
using Localize;
using BattleTech.Save.Test;
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("TemporarySimGameResult")]
    [Serializable]
    public class TemporarySimGameResult : SimGameEventResult, IGuid
    {

        private Pilot targetPilot;
        private MechDef targetMechDef;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int DaysElapsed;

        public Pilot TargetPilot
        {
            get
            {
                return targetPilot;
            }
        }

        public MechDef TargetMechDef
        {
            get
            {
                return targetMechDef;
            }
        }

        /// <summary>
        /// Only the pilot target is set here; the mech target stays null.
        /// </summary>
        public TemporarySimGameResult(Pilot target, SimGameEventResult result)
        {
            base.CopySourceIntoMe(result);
            this.targetPilot = target;
            this.DaysElapsed = 0;
        }

        public TemporarySimGameResult(MechDef target, SimGameEventResult result)
        {
            base.CopySourceIntoMe(result);
            this.targetMechDef = target;
            this.DaysElapsed = 0;
        }

        /// <summary>
        /// Leaves both targets null and GUID unset; Hydrate and SetGuid are the members here that
        /// fill them.
        /// </summary>
        public TemporarySimGameResult()
        {
        }

        public void Dehydrate(SerializableReferenceContainer references)
        {
            // Adds both keys regardless of which target this result was built for.
            references.AddItem<Pilot>(this, "Pilot", this.targetPilot);
            references.AddItem<MechDef>(this, "MechDef", this.targetMechDef);
        }

        public void Hydrate(SerializableReferenceContainer references)
        {
            this.targetPilot = references.GetItem<Pilot>(this, "Pilot");
            this.targetMechDef = references.GetItem<MechDef>(this, "MechDef");
        }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }
    }
}
