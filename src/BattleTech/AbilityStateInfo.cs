/*
 * Snapshots an ability's definition id, current cooldown and remaining uses into private fields
 * marked for save-game serialization. The parameterless constructor leaves the fields at their
 * defaults, while the other constructor copies them from a live Ability.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("AbilityStateReason")]
    public class AbilityStateInfo
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        private string abilityDefID;

        public string AbilityDefID { get { return abilityDefID; } }

        [SerializableMember(SerializationTarget.SaveGame)]
        private int currentCooldown;
        public int CurrentCooldown { get { return currentCooldown; } }

        [SerializableMember(SerializationTarget.SaveGame)]
        private int numUsesLeft;
        public int NumUsesLeft { get { return numUsesLeft; } }

        public AbilityStateInfo() { }

        public AbilityStateInfo(Ability abilityToStore)
        {
            StoreAbilityInfo(abilityToStore);
        }

        /// <summary>
        /// Copies plain values rather than keeping the Ability, so later changes to the ability do
        /// not alter this snapshot. A null argument throws on the first assignment.
        /// </summary>
        public void StoreAbilityInfo(Ability abilityToStore)
        {
            abilityDefID = abilityToStore.Def.Id;
            currentCooldown = abilityToStore.CurrentCooldown;
            numUsesLeft = abilityToStore.NumUsesLeft;
        }
    }
}
