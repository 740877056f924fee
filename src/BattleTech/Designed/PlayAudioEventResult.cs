/*
 * A design result that plays a referenced audio event when triggered, looking the event up through
 * the combat item registry each time. HasAudioEvent reports whether the reference holds a GUID.
 * Validation, size, save and load each cover the base data plus the audio event reference.
 * ReattachReferences re-resolves that reference from the encounter object dictionary after the
 * base class does its own.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
namespace BattleTech.Designed
{
    [SerializableContract("PlayAudioEventResult")]
    public class PlayAudioEventResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public AudioEventRef audioEventRef = new AudioEventRef();

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }

        public override void Trigger( MessageCenterMessage inMessage, string triggeringName )
        {
            base.Trigger(inMessage, triggeringName);

            // Fetched at trigger time, not cached, so it reflects the registry when the result
            // fires.
            AudioEventGameLogic audioEvent = audioEventRef.GetEncounterObject(combat.ItemRegistry);
            audioEvent.PlayAudioEvent();
        }

        public bool HasAudioEvent()
        {
            // True when the reference holds a GUID; this does not check that the GUID resolves to
            // an object.
            return audioEventRef.HasGuid;
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            validationEntries.AddRange(audioEventRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(PlayAudioEventResult) + ".AudioEventRef"));

            return validationEntries;
        }

        public override int Size()
        {
            // Base data plus the audio reference, the same items Save writes.
            return base.Size() + audioEventRef.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save( SerializationStream stream )
        {
            base.Save(stream);
            audioEventRef.Save(stream);
        }

        public override void Load( SerializationStream stream )
        {
            base.Load(stream);
            audioEventRef.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override void ReattachReferences( Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary )
        {
            base.ReattachReferences(encounterObjectDictionary);
            // Runs after the base reattach, resolving the audio reference against the same
            // dictionary.
            audioEventRef.ReattachReference(encounterObjectDictionary);
        }
    }
}
