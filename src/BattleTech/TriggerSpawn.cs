/*
 * Defines three encounter messages: one reporting auto-completion, one naming a spawner, and one
 * reporting that the player lance spawned. TriggerSpawn passes null as the base's first argument
 * and the spawner guid as its second. AutoComplete and PlayerLanceSpawned pass their guid as both
 * arguments. Only AutoComplete overrides the save methods, and those just defer to the base.
 */
using BattleTech;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech
{
    public class AutoComplete : EncounterObjectMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnAutoComplete;
            }
        }

        public AutoComplete(string autoCompleteGuid) : base(autoCompleteGuid, autoCompleteGuid)
        {
        }

        /// <summary>
        /// Size, ShouldSave, Save, Load and LoadComplete all pass straight to the base, so they add
        /// nothing to saved data.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AutoComplete>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AutoComplete>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Unlike the other two templates here, which use the guid "0", this one is built with
            // null.
            return JSONSerializationUtility.ToJSON<AutoComplete>(new AutoComplete(null));
        }

    }

    public class TriggerSpawn : EncounterObjectMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.TriggerSpawn;
            }
        }

        /// <summary>
        /// The spawner guid goes in the base's second position, the same one TriggerCameraFocus
        /// uses for its target, with null first.
        /// </summary>
        public TriggerSpawn(string spawnerGUID) : base(null, spawnerGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TriggerSpawn>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TriggerSpawn>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<TriggerSpawn>(new TriggerSpawn("0"));
        }

    }

    public class PlayerLanceSpawned : EncounterObjectMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnPlayerLanceSpawned;
            }
        }

        /// <summary>
        /// Both base arguments get the spawner guid, so unlike TriggerSpawn this message fills both
        /// positions.
        /// </summary>
        public PlayerLanceSpawned(string spawnerGUID) : base(spawnerGUID, spawnerGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<PlayerLanceSpawned>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<PlayerLanceSpawned>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<PlayerLanceSpawned>(new PlayerLanceSpawned("0"));
        }

    }
}
