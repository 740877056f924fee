/*
 * Holds six descriptive strings for one contract (name, target, employer, location, the target's
 * ally and the employer's ally) plus a GUID, all marked for save-game serialization. The
 * six-argument constructor and SetData assign the same fields in the same order, while the
 * parameterless constructor leaves everything null for the serializer to fill. GUID is set only
 * through SetGuid.
 */
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("ContractData")]
    public class ContractData : IGuid
    {
        private const string EMPTY = "0";

        public ContractData()
        {
        }
        /// <summary>
        /// Neither constructor sets GUID, so it stays null until SetGuid runs; a null GUID makes
        /// GetGUID in SerialiazbleIGuidReference either generate one or throw.
        /// </summary>
        public ContractData(string name, string target, string employer, string location, string targetsAlly, string employersAlly) {
            this.conName = name;
            this.conTarget = target;
            this.conEmployer = employer;
            this.conLocation = location;
            // targetsAlly is stored as conAlly, not under a "target" name.
            this.conAlly = targetsAlly;
            this.conEmployersAlly = employersAlly;
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conName { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conTarget { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conEmployer { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conLocation { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conAlly { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string conEmployersAlly { get; private set; }

        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        /// <summary>
        /// Overwrites all six fields at once, nulls included, and leaves GUID unchanged.
        /// </summary>
        public void SetData(string name, string target, string employer, string location, string targetsAlly, string employersAlly) {
            this.conName = name;
            this.conTarget = target;
            this.conEmployer = employer;
            this.conLocation = location;
            this.conAlly = targetsAlly;
            this.conEmployersAlly = employersAlly;
        }
    }
}
