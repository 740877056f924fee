/*
 * Triggering this result resolves the referenced region from the combat's ItemRegistry and calls
 * ShowPreviewOfRegion on it with the showPreviewOfRegion flag. ReattachReferences restores the
 * region reference after the base references. Validate adds whatever RegionRef.Validate reports
 * for the field to the entries the base class found. Size, Save and Load handle the region first
 * and then the flag, in that order.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;

/// <summary>
/// Results for manipulating regions
/// </summary>
namespace BattleTech.Framework
{
    [SerializableContract("ShowRegionPreviewResult")]
    [System.Serializable]
    public class ShowRegionPreviewResult : DesignResult
    {
        /// <summary>
        /// Unlike the optional spawner slots in other results, this reference is validated even
        /// when it is unset.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public RegionRef region = new RegionRef();

        [SerializableMember(SerializationTarget.All)] 
        public bool showPreviewOfRegion = true;

        public ShowRegionPreviewResult()
        {
        }

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // Show the Region Preview
            this.region.GetEncounterObject(this.combat.ItemRegistry).ShowPreviewOfRegion(this.showPreviewOfRegion);
        }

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

            // Restores the region reference from the dictionary after the base class has restored
            // its own references.
            this.region.ReattachReference(encounterObjectDictionary);
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject,
            string containingObjectName)
        {
            List<EncounterObjectValidationEntry> entries =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // The label passed here identifies this field in any entry the region check produces.
            entries.AddRange(this.region.Validate(
                encounterObjectDict, containingObject, containingObjectName, $"ShowRegionPreviewResult.region"));

            return entries;
        }

        public override int Size()
        {
            // Must match Save: the region's size first, then one bool.
            int size = base.Size();
            size += this.region.Size();
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;                  // showPreviewOfRegion
            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.region.Save(stream);
            stream.PutBool(this.showPreviewOfRegion);
        }

        /// <summary>
        /// Reads the region before the flag, mirroring Save.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.region.Load(stream);
            this.showPreviewOfRegion = stream.GetBool();
        }

        /// <summary>
        /// Left empty, so this override does not run the base LoadComplete.
        /// </summary>
        public override void LoadComplete()
        {
        }
    }
}
