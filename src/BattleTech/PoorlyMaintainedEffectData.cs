/*
 * Stores the two multipliers a poorly maintained effect applies: armorMod for armor or structure
 * and ammoMod for ammunition, each the fraction left after the reduction. Save and Load handle
 * them as two floats in that order, and Size reports two float widths to match.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    [SerializableContract("PoorlyMaintainedEffectData")]
    public class PoorlyMaintainedEffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public float armorMod;

        [SerializableMember(SerializationTarget.SaveGame)]
        public float ammoMod;

        public PoorlyMaintainedEffectData()
        {
        }

        /// <summary>
        /// Callers pass remaining fractions, for example 0.75 for a 25 percent reduction.
        /// </summary>
        public PoorlyMaintainedEffectData(float armorMod, float ammoMod)
        {
            this.armorMod = armorMod;
            this.ammoMod = ammoMod;
        }

        public int Size()
        {
            return 0 + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            stream.PutFloat(armorMod);
            stream.PutFloat(ammoMod);
        }

        public void Load(SerializationStream stream)
        {
            armorMod = stream.GetFloat();
            ammoMod = stream.GetFloat();
        }

        public void LoadComplete()
        {
        }
    }
}
