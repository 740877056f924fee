/*
 * Pairs a description with an integer skill; both are save-game serialized members whose setters
 * are private, so only this class can assign them.
 */
using System;
using Localize;
using BattleTech.Serialization;
using BattleTech.Save.Test;

namespace BattleTech
{
    [SerializableContract("TechDef")]
    [Serializable]
    public class TechDef
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public HumanDescriptionDef Description { get; private set; }

        [SerializableMember(SerializationTarget.SaveGame)]
        public int Skill { get; private set; }

        /// <summary>
        /// Leaves Description null and Skill zero until something inside the class assigns them.
        /// </summary>
        private TechDef() { }

        public TechDef(HumanDescriptionDef description, int skill)
        {
            this.Description = description;
            this.Skill = skill;
        }
    }
}
