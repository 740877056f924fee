/*
 * Defines jump jet components as a MechComponentDef subtype that adds a jump capacity and a
 * tonnage range. It also supports JSON round-tripping and produces a sample template.
 */
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
    public class JumpJetDef : MechComponentDef, ZENVORIA.Util.IJsonTemplated
    {
        public JumpJetDef()
        {
        }

        /// <summary>
        /// Fixes the base component type to JumpJet with MechComponentType.Functionality. The
        /// remaining arguments pass straight through, with defaults of one inventory slot and one
        /// ton.
        /// </summary>
        public JumpJetDef(float jumpCapacity, float minTonnage, float maxTonnage, EffectData[] effectData, TagSet componentTags, DescriptionDef description = null, string BonusValueA = "", string BonusValueB = "", int inventorySize = 1, float tonnage = 1f, ChassisLocations allowedLocations = ChassisLocations.All, ChassisLocations disallowedLocations = ChassisLocations.None) : base(ComponentType.JumpJet, MechComponentType.Functionality, effectData, componentTags, description, BonusValueA, BonusValueB, "JumpJet", inventorySize, tonnage, allowedLocations, disallowedLocations, false)
        {
            this.JumpCapacity = jumpCapacity;
            this.MinTonnage = minTonnage;
            this.MaxTonnage = maxTonnage;
        }

        public float JumpCapacity { get; private set; }

        public float MinTonnage { get; private set; }

        public float MaxTonnage { get; private set; }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<JumpJetDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<JumpJetDef>(this, json);
            // Deserialized data may leave these arrays null; replacing them with empty arrays
            // means readers see zero entries instead of null.
            if (this.statusEffects == null)
            {
                this.statusEffects = new EffectData[0];
            }
            if (this.additionalData == null)
            {
                this.additionalData = new SerializableVariant[0];
            }
        }

        public string GenerateJSONTemplate()
        {
            // The sample has capacity 1 and a tonnage range of 0 to 100. It is allowed in the
            // three torsos and both legs and disallowed in the head and both arms.
            return JSONSerializationUtility.ToJSON<JumpJetDef>(new JumpJetDef(1f, 0f, 100f, new EffectData[0], new TagSet(), new DescriptionDef(), "", "", 1, 1f, ChassisLocations.LeftTorso | ChassisLocations.CenterTorso | ChassisLocations.RightTorso | ChassisLocations.LeftLeg | ChassisLocations.RightLeg, ChassisLocations.Head | ChassisLocations.LeftArm | ChassisLocations.RightArm));
        }
    }
}
