/*
 * Holds a building's description, destructibility, structure points, area damage output, opacity,
 * terrain mask and icon type, with JSON and binary stream forms. The properties have private
 * setters, so after construction they are filled only by JSON deserialization or by Load. Size,
 * Save and Load are virtual and share a field order that overrides must keep.
 */
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
    public class BuildingDef : IJsonTemplated, ISaveable
    {
        /// <summary>
        /// Runtime-only reference, kept out of JSON.
        /// </summary>
        [JsonIgnore]
        private DataManager dataManager;

        public DescriptionDef Description { get; private set; }

        public bool Destructible { get; private set; }

        public int StructurePoints { get; private set; }

        public int AreaOfEffectDamageOutput { get; private set; }

        public float Opacity { get; private set; }

        public TerrainMaskFlags TerrainMask { get; private set; }

        public BuildingIconType BuildingIcon { get; private set; }

        [JsonIgnore]
        public DataManager DataManager
        {
            get
            {
                return this.dataManager;
            }
            set
            {
                this.dataManager = value;
            }
        }

        public BuildingDef()
        {
        }

        public BuildingDef(DescriptionDef Description)
        {
            this.Description = Description;
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<BuildingDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<BuildingDef>(this, json);
        }

        /// <summary>
        /// Passes an empty DescriptionDef so the template shows the description's fields instead of
        /// a null.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<BuildingDef>(new BuildingDef(new DescriptionDef()));
        }

        /// <summary>
        /// Sums the sizes of what Save writes: the description, a bool, an int, a float and an int.
        /// </summary>
        public virtual int Size()
        {
            return this.Description.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        public virtual void Save(SerializationStream stream)
        {
            // Field order here must match Load exactly: description, Destructible,
            // StructurePoints, Opacity, then AreaOfEffectDamageOutput.
            this.Description.Save(stream);
            stream.PutBool(this.Destructible);
            stream.PutInt(this.StructurePoints);
            stream.PutFloat(this.Opacity);
            stream.PutInt(this.AreaOfEffectDamageOutput);
        }

        public virtual void Load(SerializationStream stream)
        {
            // A new DescriptionDef is created first, so loading works even when Description was
            // never set.
            this.Description = new DescriptionDef();
            this.Description.Load(stream);
            this.Destructible = stream.GetBool();
            this.StructurePoints = stream.GetInt();
            this.Opacity = stream.GetFloat();
            this.AreaOfEffectDamageOutput = stream.GetInt();
        }

        public virtual void LoadComplete()
        {
        }
    }
}
