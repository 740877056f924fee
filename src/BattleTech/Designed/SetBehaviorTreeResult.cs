/*
 * A design result that switches every unit carrying a given tag to a chosen behavior tree. On
 * trigger it searches the combat item registry for unit-type items with TargetTag and applies
 * TreeID to each one that is an AbstractActor. Validate reports an empty tag and an unset tree ID
 * as separate entries. Size, Save and Load cover the base data and TargetTag.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
namespace BattleTech.Designed
{
    [SerializableContract("SetBehaviorTreeResult")]
    public class SetBehaviorTreeResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)]
        public string TargetTag = string.Empty;
        [SerializableMember(SerializationTarget.All)]
        public BehaviorTreeIDEnum TreeID = BehaviorTreeIDEnum.INVALID_UNSET;

        public override void Trigger( MessageCenterMessage inMessage, string triggeringName )
        {
            base.Trigger(inMessage, triggeringName);

            // If no unit carries the tag, the list is empty and the loop does nothing.
            List<ITaggedItem> taggedUnits = combat.ItemRegistry.WithType(TaggedObjectType.Unit).WithTag(TargetTag).Search();

            for ( int i = 0; i < taggedUnits.Count; i++ )
            {
                // The type pattern acts only on AbstractActor items; any other tagged item is
                // skipped.
                switch ( taggedUnits[i] )
                {
                    case AbstractActor abstractActor:
                        abstractActor.SetBehaviorTree(TreeID);
                        break;
                }
            }
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // Both a null tag and an empty tag count as missing.
            if ( string.IsNullOrEmpty(TargetTag) )
            {
                EncounterObjectValidationEntry validationEntry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, nameof(SetBehaviorTreeResult) + ".TargetTag");
                validationEntries.Add(validationEntry);
            }

            if ( TreeID == BehaviorTreeIDEnum.INVALID_UNSET )
            {
                EncounterObjectValidationEntry validationEntry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, nameof(SetBehaviorTreeResult) + ".TreeID");
                validationEntries.Add(validationEntry);
            }

            return validationEntries;
        }

        public override int Size()
        {
            // The string's storage size depends on its length, so Size uses the current TargetTag.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(TargetTag);
        }

        public override void Save( ZENVORIA.Util.SerializationStream stream )
        {
            base.Save(stream);

            stream.PutString(TargetTag);
        }

        public override void Load( ZENVORIA.Util.SerializationStream stream )
        {
            base.Load(stream);

            TargetTag = stream.GetString();
        }
    }
}
