/*
 * Names a lance size and the most C-Bills it allows, with DisplayName used as its text form. The
 * serializer uses the private parameterless constructor, and code uses the three-argument one.
 */
namespace BattleTech {
    [BattleTech.Serialization.SerializableContract("Lance Size Definition")]
    public class LanceSizeDef
    {
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.All)]
        public string DisplayName;

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.All)]
        public string Name { get; set; }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.All)]
        public int MaxCBills { get; set; }

        public LanceSizeDef(string name, string displayName, int maxCbills) {
            this.MaxCBills = maxCbills;
            this.Name = name;
            this.DisplayName = displayName;
        }

        // For Serialization!
        private LanceSizeDef() { }

        public override string ToString() {
            // DisplayName must be set. If it is null, this call throws.
            return this.DisplayName.ToString();
        }

    }
}
