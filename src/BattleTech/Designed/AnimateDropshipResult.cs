/*
 * A designer-placed result that, when triggered, tells the dropship at a referenced landing spot
 * to land, take off or fly by, as chosen by a serialized command enum. Trigger resolves the
 * landing-spot reference through the combat item registry and stops with a warning if the dropship
 * there is dead. Validate reports an unresolved reference or an unset command. Size, Save and Load
 * handle the base data, then the landing-spot reference, then the command, and all three must keep
 * that order so the stream stays aligned.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("AnimateDropshipResult")]
    public class AnimateDropshipResult : DesignResult
    {
        [SerializableEnum("DropshipAnimateCommand")]
        public enum DropshipAnimateCommand
        {
            /// <summary>
            /// Default value for a new result. Validate reports it as an error, and Trigger's
            /// switch has no case for it, so nothing animates.
            /// </summary>
            INVALID_UNSET,
            Land,
            Takeoff,
            Flyby,
        }

        [SerializableMember(SerializationTarget.All)]
        public DropshipLandingSpotRef dropshipLandingSpot = new DropshipLandingSpotRef();

        [SerializableMember(SerializationTarget.All)]
        public DropshipAnimateCommand animateCommand;

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // A null result skips both the dead check and the switch, so Trigger then does nothing
            // beyond the base call.
            DropshipLandingSpotGameLogic dropshipLandingSpotGL = dropshipLandingSpot.GetEncounterObject(combat.ItemRegistry);
            if(dropshipLandingSpotGL != null && !dropshipLandingSpotGL.IsDropshipAlive())
            {
                dropshipLandingSpotGL.LogWarning("Tried to animate a dead dropship. Aborting animation.");
                return;
            }

            if (dropshipLandingSpotGL != null)
            {
                switch (animateCommand)
                {
                    case DropshipAnimateCommand.Land:
                        dropshipLandingSpotGL.LandDropship();
                        break;
                    case DropshipAnimateCommand.Takeoff:
                        dropshipLandingSpotGL.TakeoffDropship();
                        break;
                    case DropshipAnimateCommand.Flyby:
                        dropshipLandingSpotGL.FlybyDropship();
                        break;
                }
            }
        }
        
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> runningList = base.Validate(encounterObjectDict, containingObject, containingObjectName);

            runningList.AddRange(dropshipLandingSpot.Validate(encounterObjectDict, containingObject, containingObjectName, "AnimateDropshipResult.DropshipLandingSpot"));

            if (animateCommand == DropshipAnimateCommand.INVALID_UNSET)
            {
                var errorEntry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, "AnimateDropshipResult.animateCommand");
                runningList.Add(errorEntry);
            }

            return runningList;
        }

        public override int Size()
        {
            // Must count exactly what Save writes: base data, the landing-spot reference, then the
            // storage size of the enum.
            return base.Size() + dropshipLandingSpot.Size() + ZENVORIA.Util.Serialization.StorageSpaceEnum(animateCommand);
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            dropshipLandingSpot.Save(stream);
            stream.PutEnum(animateCommand);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            // Read order mirrors Save, and reordering either side would misread every later field.
            dropshipLandingSpot.Load(stream);
            animateCommand = stream.GetEnum<DropshipAnimateCommand>();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);

            // Rebinds the landing-spot reference to live encounter objects after loading, so
            // Trigger can resolve it.
            dropshipLandingSpot.ReattachReference(encounterObjectDictionary);
        }
    }
}
