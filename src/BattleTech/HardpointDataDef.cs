/*
 * Holds, for one ID, a list of per-location hardpoint records. Each record has a location name,
 * groups of weapon strings, and lists of blank and mounting-point strings. Save writes the ID and
 * every record to a serialization stream as length-prefixed string arrays, and Load reads them
 * back in the same order. Size adds up the space that Save will write, so it must follow the same
 * layout, and any change to the record layout has to be made in Size, Save and Load together. JSON
 * conversion goes through JSONSerializationUtility, and GenerateJSONTemplate emits a sample
 * instance.
 */
using System.Text;

namespace BattleTech {
    public class HardpointDataDef: ZENVORIA.Util.ISaveable, ZENVORIA.Util.IJsonTemplated {
        public string ID;
        public _WeaponHardpointData[] HardpointData;

        public HardpointDataDef(string ID, _WeaponHardpointData[] HardpointData) {
            this.ID = ID;
            this.HardpointData = HardpointData;
        }

        /// <summary>
        /// Leaves an empty ID and an empty record array, so Size and Save work on a fresh instance
        /// by writing just the ID and a count of 0.
        /// </summary>
        public HardpointDataDef() {
            this.ID = "";
            this.HardpointData = new _WeaponHardpointData[0];
        }

        /// <summary>
        /// Counts in the order Save writes: the ID and the record count, then for each record the
        /// location, the weapon-group count, each group's length and strings, the blank count and
        /// strings, and the mounting-point count and strings. Example: one record with one weapon
        /// group of two strings and no blanks or mounting points costs five ints plus four strings:
        /// the ID, the location and the two weapon strings.
        /// </summary>
        public int Size() {
            int storageSpaceTotal = ZENVORIA.Util.Serialization.StorageSpaceString(this.ID);
            storageSpaceTotal += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            for (int dataIndex = 0; dataIndex < this.HardpointData.Length; dataIndex++) {
                storageSpaceTotal += ZENVORIA.Util.Serialization.StorageSpaceString(this.HardpointData[dataIndex].location);
                storageSpaceTotal += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
                // weapons and each of its groups are dereferenced for their Length here and in
                // Save, as are blanks and mountingPoints, so none of them may be null.
                for (int weaponsIndex = 0; weaponsIndex < this.HardpointData[dataIndex].weapons.Length; weaponsIndex++) {
                    storageSpaceTotal += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
                    for (int i2 = 0; i2 < this.HardpointData[dataIndex].weapons[weaponsIndex].Length; i2++) {
                        storageSpaceTotal += ZENVORIA.Util.Serialization.StorageSpaceString(this.HardpointData[dataIndex].weapons[weaponsIndex][i2]);
                    }
                }

                storageSpaceTotal += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
                for (int blanksIndex = 0; blanksIndex < this.HardpointData[dataIndex].blanks.Length; blanksIndex++) {
                    storageSpaceTotal += ZENVORIA.Util.Serialization.StorageSpaceString(this.HardpointData[dataIndex].blanks[blanksIndex]);
                }

                storageSpaceTotal += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
                for (int mountingPointsIndex = 0; mountingPointsIndex < this.HardpointData[dataIndex].mountingPoints.Length; mountingPointsIndex++) {
                    storageSpaceTotal += ZENVORIA.Util.Serialization.StorageSpaceString(this.HardpointData[dataIndex].mountingPoints[mountingPointsIndex]);
                }
            }

            return storageSpaceTotal;
        }

        public bool ShouldSave() {
            return true;
        }

        /// <summary>
        /// The order of the Put calls is the stored format. Each array is preceded by its length so
        /// Load can size it before reading its elements.
        /// </summary>
        public void Save(ZENVORIA.Util.SerializationStream stream) {
            stream.PutString(this.ID);
            stream.PutInt(this.HardpointData.Length);

            for (int dataIndex = 0; dataIndex < this.HardpointData.Length; dataIndex++) {
                stream.PutString(this.HardpointData[dataIndex].location);
                // weapons is jagged: the outer count is written first, then each group's own count
                // before its strings.
                stream.PutInt(this.HardpointData[dataIndex].weapons.Length);
                for (int weaponsIndex = 0; weaponsIndex < this.HardpointData[dataIndex].weapons.Length; weaponsIndex++) {
                    stream.PutInt(this.HardpointData[dataIndex].weapons[weaponsIndex].Length);
                    for (int i2 = 0; i2 < this.HardpointData[dataIndex].weapons[weaponsIndex].Length; i2++) {
                        stream.PutString(this.HardpointData[dataIndex].weapons[weaponsIndex][i2]);
                    }
                }

                stream.PutInt(this.HardpointData[dataIndex].blanks.Length);
                for (int blanksIndex = 0; blanksIndex < this.HardpointData[dataIndex].blanks.Length; blanksIndex++) {
                    stream.PutString(this.HardpointData[dataIndex].blanks[blanksIndex]);
                }

                stream.PutInt(this.HardpointData[dataIndex].mountingPoints.Length);
                for (int mountingPointsIndex = 0; mountingPointsIndex < this.HardpointData[dataIndex].mountingPoints.Length; mountingPointsIndex++) {
                    stream.PutString(this.HardpointData[dataIndex].mountingPoints[mountingPointsIndex]);
                }
            }
        }

        /// <summary>
        /// Reads into a new array and assigns HardpointData only at the end, so the previous
        /// records stay in place until every record has been read.
        /// </summary>
        public void Load(ZENVORIA.Util.SerializationStream stream) {
            this.ID = stream.GetString();
            int loadedhardpointDataLength = stream.GetInt();
            _WeaponHardpointData[] loadedHardpointData = new _WeaponHardpointData[loadedhardpointDataLength];

            for (int dataIndex = 0; dataIndex < loadedhardpointDataLength; dataIndex++) {
                // Records are structs, so assigning through the array index sets the field on the
                // stored element itself rather than on a copy.
                loadedHardpointData[dataIndex].location = stream.GetString();

                int weaponArrayLength = stream.GetInt();
                string[][] weapons = new string[weaponArrayLength][];
                for (int weaponsIndex = 0; weaponsIndex < weaponArrayLength; weaponsIndex++) {
                    int weaponSubArrayLength = stream.GetInt();
                    string[] weaponSubArray = new string[weaponSubArrayLength];
                    for (int i2 = 0; i2 < weaponSubArrayLength; i2++) {
                        weaponSubArray[i2] = stream.GetString();
                    }
                    weapons[weaponsIndex] = weaponSubArray;
                }
                loadedHardpointData[dataIndex].weapons = weapons;

                int blanksArrayLength = stream.GetInt();
                string[] blanks = new string[blanksArrayLength];
                for (int blanksIndex = 0; blanksIndex < blanksArrayLength; blanksIndex++) {
                    blanks[blanksIndex] = stream.GetString();
                }
                loadedHardpointData[dataIndex].blanks = blanks;

                int mountingPointsArrayLength = stream.GetInt();
                string[] mountingPoints = new string[mountingPointsArrayLength];
                for (int mountingPointsIndex = 0; mountingPointsIndex < mountingPointsArrayLength; mountingPointsIndex++) {
                    mountingPoints[mountingPointsIndex] = stream.GetString();
                }
                loadedHardpointData[dataIndex].mountingPoints = mountingPoints;
            }

            this.HardpointData = loadedHardpointData;
        }

        public void LoadComplete() {
        }

        public string ToJSON() {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<HardpointDataDef>(this);
        }

        public void FromJSON(string json) {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<HardpointDataDef>(this, json);
        }

        /// <summary>
        /// Builds a sample with an empty ID and location, three weapon groups that all reference
        /// the same three-string array, and empty blank and mounting-point lists, then returns its
        /// JSON.
        /// </summary>
        public string GenerateJSONTemplate() {
            string[] wepTemplate = {
                    "a",
                    "b",
                    "c"
                };
            string[][] weapons = {
                wepTemplate,
                wepTemplate,
                wepTemplate
            };
            _WeaponHardpointData[] HardpointData = {
                    new _WeaponHardpointData("",weapons,new string[]{}, new string[]{})
                };

            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<HardpointDataDef>(new HardpointDataDef("", HardpointData));
        }

        /// <summary>
        /// As a value type, copying a record copies its four references, so the copy still shares
        /// its arrays with the original.
        /// </summary>
        public struct _WeaponHardpointData {
            public string location;
            public string[][] weapons;
            public string[] blanks;
            public string[] mountingPoints;

            public _WeaponHardpointData(string location, string[][] weapons, string[] blanks, string[] mountingPoints) {
                this.location = location;
                this.weapons = weapons;
                this.blanks = blanks;
                this.mountingPoints = mountingPoints;
            }
        }
    }
}
