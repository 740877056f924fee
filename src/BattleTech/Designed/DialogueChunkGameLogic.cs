/*
 * An encounter chunk type with no fields or behavior of its own; every override passes through to
 * the base class or to the JSON utility. Its serialization contract name lets saved and JSON data
 * identify this chunk type, and its template is the JSON of a default instance.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;
namespace BattleTech.Designed
{
    [SerializableContract("DialogueChunkGameLogic")]
    public class DialogueChunkGameLogic : EncounterChunkGameLogic
    {
        /// <summary>
        /// Empty, so it adds no startup work.
        /// </summary>
        public void Awake()
        {
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new DialogueChunkGameLogic());
        }
    }
}
