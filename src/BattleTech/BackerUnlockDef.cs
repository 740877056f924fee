using System.Linq;
using System.Text;
using BattleTech.Serialization;
using Newtonsoft.Json;

namespace BattleTech
{
    /// <summary>
    /// Cosmetic unlocks a redeemed code (or an owned pack) grants: heraldry textures, alternate
    /// mech prefabs and the commander's quarters decoration. A code can be consumed once, by the
    /// email it records.
    /// </summary>
    [SerializableContract("BackerUnlockDef")]
    public class BackerUnlockDef
    {
        /// <summary>The fixed unlocks the game grants itself.</summary>
        public static class BackerUnlockFactory
        {
            public const string SHD_DLC_PREFAB = "chrPrfMech_shadowhawkBacker-UMBRA";

            /// <summary>An unlock that grants nothing, to merge others into.</summary>
            public static BackerUnlockDef GetPlaceholderUnlock()
            {
                return new BackerUnlockDef();
            }

            /// <summary>What owning the Shadow Hawk pack grants: its alternate prefab.</summary>
            public static BackerUnlockDef GetSteamSHDUnlock()
            {
                BackerUnlockDef def = new BackerUnlockDef();
                def.PrefabUnlocks = new string[] { SHD_DLC_PREFAB };
                return def;
            }
        }

        [SerializableMember(SerializationTarget.SaveGame)]
        public string Guid;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string ConsumedEmail;

        [SerializableMember(SerializationTarget.SaveGame)]
        public bool HasCustomCommanderDeco;

        [SerializableMember(SerializationTarget.SaveGame)]
        public string[] HeraldryUnlocks = new string[0];

        [SerializableMember(SerializationTarget.SaveGame)]
        public string[] PrefabUnlocks = new string[0];

        public static BackerUnlockDef FromBytes(byte[] bytes)
        {
            BackerUnlockDef def = new BackerUnlockDef();
            def.FromJSON(Encoding.UTF8.GetString(bytes));
            return def;
        }

        /// <summary>Marks the code as redeemed by this email.</summary>
        public void Consume(string email)
        {
            this.ConsumedEmail = email;
        }

        /// <summary>Adds what the other unlock grants to this one.</summary>
        public void ConcatenateData(BackerUnlockDef other)
        {
            if (other == null)
            {
                return;
            }
            this.HasCustomCommanderDeco |= other.HasCustomCommanderDeco;
            this.HeraldryUnlocks = Union(this.HeraldryUnlocks, other.HeraldryUnlocks);
            this.PrefabUnlocks = Union(this.PrefabUnlocks, other.PrefabUnlocks);
        }

        /// <summary>Merges an earlier def into this newly redeemed one, keeping this one's identity.</summary>
        public void ConcatenateDefs(BackerUnlockDef other)
        {
            this.ConcatenateData(other);
        }

        private static string[] Union(string[] a, string[] b)
        {
            return (a ?? new string[0]).Union(b ?? new string[0]).ToArray();
        }

        public string ToJSON()
        {
            return JsonConvert.SerializeObject(this);
        }

        public void FromJSON(string json)
        {
            JsonConvert.PopulateObject(json, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }
}
