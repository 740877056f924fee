/*
 * Describes a combat team: display name, GUID, controller, faction, vision sharing and tags, plus
 * fixed GUIDs for the built-in teams and tables naming them. Faction is held in two forms, a
 * legacy Faction enum and a factionID string. UpgradeToDataDrivenEnums copies the enum's name into
 * factionID when that string is empty or invalid, and FactionValue resolves and caches the faction
 * for that id. Save writes name, GUID, a placeholder disposition, controller and tags in the order
 * Size counts and Load reads.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [Serializable]
    [SerializableContract("TeamDefinition")]
    public class TeamDefinition : ISaveable, IJsonTemplated, ITaggedItem, IGuid
    {
        /// <summary>
        /// Fixed identifiers for built-in teams. The enum mapping and the name tables are keyed by
        /// them, so changing one changes every lookup that uses it.
        /// </summary>
        public const string WorldTeamDefinitionGuid = "421027ec-8480-4cc6-bf01-369f84a22012";
        public const string Player1TeamDefinitionGuid = "bf40fd39-ccf9-47c4-94a6-061809681140";
        public const string Player1SupportDefinitionGuid = "9ed02e70-beff-4131-952e-49d366e2f7cc";
        public const string Player2TeamDefinitionGuid = "757173dd-b4e1-4bb5-9bee-d78e623cc867";
        public const string Player2SupportDefinitionGuid = "ec3652ee-2f77-4a96-a9ee-55309fbf3d8d";
        /// <summary>
        /// Teams in this table are left out of CreateNewTeamDefinitionList.
        /// </summary>
        public static readonly Dictionary<string, string> BaseTeamDefinitionGuidNames = new Dictionary<string, string>
            {
                { WorldTeamDefinitionGuid,          "WorldTeam"         },
                { Player1TeamDefinitionGuid,        "Player1Team"       },
                { Player1SupportDefinitionGuid,     "Player1Support"    },
                { Player2TeamDefinitionGuid,        "Player2Team"       },
                { Player2SupportDefinitionGuid,     "Player2Support"    },
            };


        public const string EmployerTeamDefinitionGuid = "ecc8d4f2-74b4-465d-adf6-84445e5dfc230";
        public const string EmployersAllyTeamDefinitionGuid = "70af7e7f-39a8-4e81-87c2-bd01dcb01b5e";
        public const string TargetsTeamDefinitionGuid = "be77cadd-e245-4240-a93e-b99cc98902a5";
        public const string TargetsAllyTeamDefinitionGuid = "31151ed6-cfc2-467e-98c4-9ae5bea784cf";
        public const string NeutralToAllTeamDefinitionGuid = "61612bb3-abf9-4586-952a-0559fa9dcd75";
        public const string HostileToAllTeamDefinitionGuid = "3c9f3a20-ab03-4bcb-8ab6-b1ef0442bbf0";
        public static readonly Dictionary<string, string> ExtraTeamDefinitionGuidNames = new Dictionary<string, string>
            {
                { EmployerTeamDefinitionGuid,       "EmployerTeam"          },
                { EmployersAllyTeamDefinitionGuid,  "EmployersAllyTeam"     },
                { TargetsTeamDefinitionGuid,        "TargetTeam"            },
                { TargetsAllyTeamDefinitionGuid,    "TargetsAllyTeam"       },
                { NeutralToAllTeamDefinitionGuid,   "NeutralToAllTeam"      },
                { HostileToAllTeamDefinitionGuid,   "HostileToAllTeam"      },
            };

        /// <summary>
        /// Built on first read by merging the base table and then the extra table, and rebuilt
        /// whenever the cache is null or empty. Dictionary.Add throws if a GUID appears in both
        /// tables. The same instance is returned each time, so edits made by callers persist.
        /// </summary>
        public static Dictionary<string, string> FullTeamDefinitionGuidNames
        {
            get
            {
                if (fullTeamDefinitionGuidNames == null || fullTeamDefinitionGuidNames.Count == 0)
                {
                    fullTeamDefinitionGuidNames = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> entry in BaseTeamDefinitionGuidNames)
                    {
                        fullTeamDefinitionGuidNames.Add(entry.Key, entry.Value);
                    }
                    foreach (KeyValuePair<string, string> entry in ExtraTeamDefinitionGuidNames)
                    {
                        fullTeamDefinitionGuidNames.Add(entry.Key, entry.Value);
                    }
                }
                return fullTeamDefinitionGuidNames;
            }
        }
        private static Dictionary<string, string> fullTeamDefinitionGuidNames = null;

        //the display name of the TeamDefinition
        public string name;

        /// <summary>
        /// Set to a fresh random GUID by the parameterless constructor and to the given value by
        /// the named constructor.
        /// </summary>
        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public string TeamDefinitionGuid;

            [SerializableMember(SerializationTarget.All)]
            public TeamController teamController;

            /// <summary>
            /// Legacy enum, read only to fill factionID when that id is unset.
            /// </summary>
            [SerializableMember(SerializationTarget.All)]
            [HideInInspector]
            [SerializeField]
            private Faction faction;

            [DynamicEnum("Faction")]
            [SerializableMember(SerializationTarget.All)]
            [SerializeField]
            protected string factionID;

            /// <summary>
            /// Cached lookup for FactionValue. It is not serialized and is refreshed when its Name
            /// no longer matches factionID.
            /// </summary>
            private FactionValue factionValue;

            /// <summary>
            /// Any controller other than Computer counts as player controlled.
            /// </summary>
            public bool playerControlsTeam
            {
                get
                {
                    return this.teamController != TeamController.Computer;
                }
            }

            /// <summary>
            /// An empty factionID is upgraded first. The cached value is reused while its Name
            /// matches factionID and looked up by name otherwise. The setter writes both the cache
            /// and factionID so they stay in agreement.
            /// </summary>
            public FactionValue FactionValue
            {
                get
                {
                    if(string.IsNullOrEmpty(factionID))
                    {
                        UpgradeToDataDrivenEnums();
                    }

                    if (factionValue == null || factionValue.Name != factionID)
                        factionValue = FactionEnumeration.GetFactionByName(factionID);

                    return factionValue;
                }
                set
                {
                    factionValue = value;
                    factionID = factionValue.Name;
                }
            }

            /// <summary>
            /// Fills factionID only when it is empty or the invalid default id, using the legacy
            /// enum's name; an id that is already set is never overwritten.
            /// </summary>
            private void UpgradeToDataDrivenEnums()
            {
                if(string.IsNullOrEmpty(factionID) || factionID == FactionEnumeration.INVALID_DEFAULT_ID)
                {
                    factionID = faction.ToString();
                }
            }

        //Have visual visibility over all units fogged to us that we have share-vision with.
        [SerializableMember(SerializationTarget.All)]
        public bool shareVisionWithAlliance = true;

        public TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.TeamDefinition;
            }
        }

        public string GUID
        {
            get
            {
                return this.TeamDefinitionGuid;
            }
        }

        public string DisplayName
        {
            get
            {
                return this.name;
            }
        }

        [SerializableMember(SerializationTarget.All)]
        public TagSet tagSet;

        public TagSet EncounterTags
        {
            get
            {
                return this.tagSet;
            }
        }

        /// <summary>
        /// Each call draws a new random GUID, so every default-constructed definition, including
        /// the one GenerateJSONTemplate serializes, gets a distinct id.
        /// </summary>
        public TeamDefinition()
        {
            this.TeamDefinitionGuid = Guid.NewGuid().ToString();

            tagSet = new TagSet();
        }

        public TeamDefinition(string guid, string name)
        {
            this.TeamDefinitionGuid = guid;
            this.name = name;

            tagSet = new TagSet();
        }

        public override string ToString()
        {
            string whoStr = string.Format("{0}", name);
            return whoStr;
        }

        /// <summary>
        /// Maps each listed TeamEnum value to its fixed GUID. Any other value returns string.Empty,
        /// which callers must handle.
        /// </summary>
        public static string GetTeamDefinitionGuidFromEnum(TeamEnum teamEnum)
        {
            string teamDefinitionGuid = string.Empty;
            switch (teamEnum)
            {
                case TeamEnum.PlayerOne:
                    teamDefinitionGuid = Player1TeamDefinitionGuid;
                    break;
                case TeamEnum.PlayerOneSupport:
                    teamDefinitionGuid = Player1SupportDefinitionGuid;
                    break;
                case TeamEnum.PlayerTwo:
                    teamDefinitionGuid = Player2TeamDefinitionGuid;
                    break;
                case TeamEnum.PlayerTwoSupport:
                    teamDefinitionGuid = Player2SupportDefinitionGuid;
                    break;
                case TeamEnum.Employer:
                    teamDefinitionGuid = EmployerTeamDefinitionGuid;
                    break;
                case TeamEnum.EmployersAlly:
                    teamDefinitionGuid = EmployersAllyTeamDefinitionGuid;
                    break;
                case TeamEnum.Target:
                    teamDefinitionGuid = TargetsTeamDefinitionGuid;
                    break;
                case TeamEnum.TargetsAlly:
                    teamDefinitionGuid = TargetsAllyTeamDefinitionGuid;
                    break;
                case TeamEnum.NeutralToAll:
                    teamDefinitionGuid = NeutralToAllTeamDefinitionGuid;
                    break;
                case TeamEnum.HostileToAll:
                    teamDefinitionGuid = HostileToAllTeamDefinitionGuid;
                    break;
                case TeamEnum.World:
                    teamDefinitionGuid = WorldTeamDefinitionGuid;
                    break;
                default:
                    break;
            }
            return teamDefinitionGuid;
        }

        /// <summary>
        /// Creates one definition per entry of the extra table, using that entry's GUID and name.
        /// </summary>
        public static List<TeamDefinition> CreateNewTeamDefinitionList()
        {
            List < TeamDefinition > teamDefinitionList = new List<TeamDefinition>();
            TeamDefinition teamDefinition;

            //only create the designer generated ones.

            foreach (KeyValuePair<string, string> keyValuePair in ExtraTeamDefinitionGuidNames)
            {
                teamDefinition = new TeamDefinition(keyValuePair.Key, keyValuePair.Value);
                teamDefinitionList.Add(teamDefinition);
            }

            return teamDefinitionList;
        }

        /// <summary>
        /// Must match Save byte for byte: name, GUID, one Disposition slot, controller, then tags.
        /// The upgrade runs here as it does in Save, although no faction data is counted.
        /// </summary>
        public virtual int Size()
        {
            int totalSize = 0;

            //handle upgrades from older data
            UpgradeToDataDrivenEnums();

            totalSize += ZENVORIA.Util.Serialization.StorageSpaceString(this.name);
            totalSize += ZENVORIA.Util.Serialization.StorageSpaceString(this.TeamDefinitionGuid);
            // Placeholder slot, written as INVALID_UNSET and skipped on load. It must remain so
            // that streams keep the same layout.
            totalSize += ZENVORIA.Util.Serialization.StorageSpaceEnum<Disposition>(Disposition.INVALID_UNSET); //Unused
            totalSize += ZENVORIA.Util.Serialization.StorageSpaceEnum<TeamController>(this.teamController);
            totalSize += this.tagSet.Size();

            return totalSize;
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// factionID, the legacy faction and shareVisionWithAlliance are not written to this
        /// stream.
        /// </summary>
        public virtual void Save(SerializationStream stream)
        {
            //handle upgrades from older data
            UpgradeToDataDrivenEnums();

            //align with Size()
            stream.PutString(this.name);
            stream.PutString(this.TeamDefinitionGuid);
            stream.PutEnum<Disposition>(Disposition.INVALID_UNSET); //Unused
            stream.PutEnum<TeamController>(this.teamController);

            tagSet.Save(stream);
        }

        /// <summary>
        /// Reads fields in Save's order and replaces tagSet with a fresh set before loading it, so
        /// earlier tags are dropped. The faction upgrade runs only after the whole stream has been
        /// read.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.name = stream.GetString();
            this.TeamDefinitionGuid = stream.GetString();
            stream.GetEnum<Disposition>(); //Unused
            this.teamController = stream.GetEnum<TeamController>();

            this.tagSet = new TagSet();
            tagSet.Load(stream);

            //handle upgrades from older data
            UpgradeToDataDrivenEnums();
        }

        public virtual void LoadComplete()
        {
        }

        public virtual string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public virtual void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public virtual string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new TeamDefinition());
        }

        internal List<EncounterObjectValidationEntry> Validate(EncounterLayerData encounterLayer)
        {
            return new List<EncounterObjectValidationEntry>();
        }

        public void SetGuid(string newGuid)
        {
            throw new NotImplementedException("this is not used");
        }
    }
}
