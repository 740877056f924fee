/*
 * Asks the message system to load a map, carrying its name, path, encounter layer GUID and an
 * optional interstitial. Name, path and interstitial are read through getters that turn null into
 * an empty string, while the GUID is returned as stored. Size, Save and Load each handle the four
 * strings in one fixed order after the base message's data, and JSON conversion and template
 * generation go through the shared JSON utility.
 */
using System.Text;
using ZENVORIA.Util;

namespace BattleTech
{
    public class LevelLoadRequestMessage : MessageCenterMessage
    {
        string mapName;
        public string MapName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.mapName))
                {
                    return this.mapName;
                }
                return "";
            }
        }

        string mapPath;
        public string MapPath
        {
            get
            {
                if (!string.IsNullOrEmpty(this.mapPath))
                {
                    return this.mapPath;
                }
                return "";
            }
        }

        string encounterLayerGuid;
        public string EncounterLayerGuid
        {
            // Unlike the other getters, this returns the field unchanged, so a null GUID passed to
            // the constructor stays null here.
            get { return this.encounterLayerGuid; }
        }

        string interstitial;
        public string Interstitial
        {
            get
            {
                if (!string.IsNullOrEmpty(this.interstitial))
                {
                    return this.interstitial;
                }
                return "";
            }
        }

        /// <summary>
        /// Interstitial defaults to null, which the Interstitial getter later reports as "".
        /// </summary>
        public LevelLoadRequestMessage(string mapName, string mapPath, string encounterLayerGuid, string interstitial = null)
        {
            this.mapName = mapName;
            this.mapPath = mapPath;
            this.encounterLayerGuid = encounterLayerGuid;
            this.interstitial = interstitial;
        }

        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.RequestLoadLevel; }
        }

        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Adds the base size to the storage space of each string Save writes, using the same
        /// normalized getters and the raw GUID field, so the total matches the written data.
        /// </summary>
        public override int Size()
        {
            return (base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.MapName) + ZENVORIA.Util.Serialization.StorageSpaceString(this.MapPath) + ZENVORIA.Util.Serialization.StorageSpaceString(this.encounterLayerGuid) + ZENVORIA.Util.Serialization.StorageSpaceString(this.Interstitial));
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutString(this.MapName);
            stream.PutString(this.MapPath);
            stream.PutString(this.encounterLayerGuid);
            stream.PutString(this.Interstitial);
        }
        public override void Load(SerializationStream stream)
        {
            // Base data is read first, then the four strings in the order Save writes them: name,
            // path, GUID, interstitial.
            base.Load(stream);
            this.mapName = stream.GetString();
            this.mapPath = stream.GetString();
            this.encounterLayerGuid = stream.GetString();
            this.interstitial = stream.GetString();
        }

        public override void LoadComplete()
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<LevelLoadRequestMessage>(this);
        }
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<LevelLoadRequestMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Only three arguments are passed, so the interstitial field stays null while its
            // getter yields "".
            LevelLoadRequestMessage m = new LevelLoadRequestMessage("", "", "");
            return JSONSerializationUtility.ToJSON<LevelLoadRequestMessage>(m);
        }
    }
}
