namespace BattleTech
{
    using System.Collections.Generic;
    using BattleTech.Framework;
    using BattleTech.Serialization;
    using ZENVORIA.Util;
    using UnityEngine;

    /// <summary>
    /// Stay inside region order.
    /// </summary>
    [SerializableContract("StayInsideRegionAIOrder")]
    public class StayInsideRegionAIOrder : AIOrder
    {
        /// <summary>
        /// Region GUI.
        /// </summary>
        public string regionGUID
        {
            get
            {
                // Reads through the region reference, which is created at declaration so it is
                // never null by default.
                return region.EncounterObjectGuid;
            }
        }

        /// <summary>
        /// Gets the type of the order.
        /// </summary>
        /// <value>The type of the order.</value>
        public override OrderTypeEnum OrderType
        {
            get
            {
                return OrderTypeEnum.StayInsideRegion;
            }
        }

        /// <summary>
        /// Region to stay inside.
        /// </summary>
        [Tooltip("Region to stay inside.")]
        [SerializableMember(SerializationTarget.All)]
        public RegionRef region = new RegionRef();

        /// <summary>
        /// Validate the specified encounterObjectDict and containingObject.
        /// </summary>
        /// <param name="encounterObjectDict">Encounter object dict.</param>
        /// <param name="containingObject">Containing object.</param>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
        {
            List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict, containingObject);

            // Region errors are reported under the containing object's display name and this field
            // path.
            results.AddRange(this.region.Validate(encounterObjectDict, containingObject, containingObject.DisplayName, "StayInsideRegionAIOrder.Region"));

            return results;
        }

        /// <summary>
        /// Size this instance.
        /// </summary>
        /// <returns></returns>
        public override int Size()
        {
            // Must equal the bytes written by Save: the base data plus the region reference.
            return base.Size() + this.region.Size();
        }

        /// <summary>
        /// Save the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Save(SerializationStream stream)
        {
            // The region is written after the base data. Load reads in the same order.
            base.Save(stream);
            this.region.Save(stream);
        }

        /// <summary>
        /// Load the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Mirrors Save. The base data must be read first.
            this.region.Load(stream);
        }

        /// <summary>
        /// Converts to json.
        /// </summary>
        /// <returns>JSON</returns>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// Raises the from json event.
        /// </summary>
        /// <param name="json">Json.</param>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Generates the json template for this desciptor.
        /// </summary>
        /// <returns>JSON.</returns>
        public override string GenerateJSONTemplate()
        {
            // Built from a fresh instance, so the template shows an empty region reference.
            StayInsideRegionAIOrder dummy = UnityEngine.ScriptableObject.CreateInstance<StayInsideRegionAIOrder>();
            string json = JSONSerializationUtility.ToJSON(dummy);

            return json;
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // The region is rebound after the base order's references, using the same dictionary.
            this.region.ReattachReference(encounterObjectDictionary);
        }
    }
}
