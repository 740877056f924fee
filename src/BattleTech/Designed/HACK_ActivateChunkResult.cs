/*
 * A design result that sets a referenced encounter chunk to the Active state when triggered. The
 * chunk is found by GUID in the combat item registry at trigger time. The reference is validated,
 * sized, saved and loaded alongside the base data.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
namespace BattleTech.Designed
{
    [SerializableContract("HACK_ActivateChunkResult")]
    public class HACK_ActivateChunkResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public EncounterChunkRef encounterChunk = new EncounterChunkRef();
        public string encounterChunkGuid => encounterChunk.EncounterObjectGuid;

        public override void Trigger( MessageCenterMessage inMessage, string triggeringName )
        {
            base.Trigger(inMessage, triggeringName);
            // The generic lookup returns the chunk typed as EncounterChunkGameLogic; Validate is
            // where the reference is checked against the encounter objects.
            combat.ItemRegistry.GetItemByGUID<EncounterChunkGameLogic>(encounterChunkGuid).SetState(EncounterObjectStatus.Active);
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            validationEntries.AddRange(encounterChunk.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(HACK_ActivateChunkResult) + ".EncounterChunk"));

            return validationEntries;
        }

        public override int Size()
        {
            // Base data plus the chunk reference, matching Save and Load.
            return base.Size() + encounterChunk.Size();
        }

        public override void Save( ZENVORIA.Util.SerializationStream stream )
        {
            base.Save(stream);
            encounterChunk.Save(stream);
        }

        public override void Load( ZENVORIA.Util.SerializationStream stream )
        {
            base.Load(stream);
            encounterChunk.Load(stream);
        }
    }
}
