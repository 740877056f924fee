/*
 * Holds one pilot voice-line entry: event key, audio switch value, play chance, global and local
 * cooldowns, priority and a sequence-blocking flag. Enums are saved by their names and parsed back
 * on load, so Size, Save and Load must list the fields in the same order.
 */
using System;
using Localize;
using Newtonsoft.Json;
using ZENVORIA.Util;

namespace BattleTech
{
    public struct VOEntryData : ISaveable
    {
        public VOEvents key;
        public AudioSwitch_dialog_lines_pilots switchValue;
        public VOPlayChance voChance;
        public int globalCooldown;
        public int localCooldown;
        public int priority;
        public bool blocksSequence;

        public static VOEntryData Default()
        {
            return new VOEntryData(VOEvents.Generic, AudioSwitch_dialog_lines_pilots.generic, VOPlayChance.Always, 0,0, 0, false);
        }

        public VOEntryData(VOEvents key, AudioSwitch_dialog_lines_pilots switchValue, VOPlayChance voChance, int globalCooldown, int localCooldown, int priority, bool blocksSequence)
        {
            this.key = key;
            this.switchValue = switchValue;
            this.voChance = voChance;
            this.globalCooldown = globalCooldown;
            this.localCooldown = localCooldown;
            this.priority = priority;
            this.blocksSequence = blocksSequence;
        }

        /// <summary>
        /// Only entries whose play chance is Always or Special can interrupt.
        /// </summary>
        public bool canInterrupt
        {
            get
            {
                return voChance == VOPlayChance.Always || voChance == VOPlayChance.Special;
            }
        }

        /// <summary>
        /// Sizes each enum by its name string, because Save writes names; localCooldown sits
        /// between the global cooldown and priority here, as in Save.
        /// </summary>
        public int Size()
        {
            return 0
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.key.ToString())   // key
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.switchValue.ToString())   // switchValue
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.voChance.ToString())   // voChance
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT  // globalCooldown
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT   // localCooldown
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT  // priority
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL; // blocksSequence
                
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Writes enum names rather than numbers, so renaming an enum member makes older data fail
        /// to load, because Enum.Parse throws on an unknown name.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutString(this.key.ToString());
            stream.PutString(this.switchValue.ToString());
            stream.PutString(this.voChance.ToString());
            stream.PutInt(this.globalCooldown);
            stream.PutInt(this.localCooldown);
            stream.PutInt(this.priority);
            stream.PutBool(this.blocksSequence);
        }

        /// <summary>
        /// Reads every field into locals, then replaces the whole struct at once, so a parse
        /// failure leaves it unchanged.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            VOEvents voEvent = (VOEvents)Enum.Parse(typeof(VOEvents), stream.GetString());
            AudioSwitch_dialog_lines_pilots switchv = (AudioSwitch_dialog_lines_pilots) Enum.Parse(typeof(AudioSwitch_dialog_lines_pilots), stream.GetString());
            VOPlayChance voplay = (VOPlayChance)Enum.Parse(typeof(VOPlayChance), stream.GetString());
            int globalcool = stream.GetInt();
            int localcool = stream.GetInt();
            int priority = stream.GetInt();
            bool blocks = stream.GetBool();
            this = new VOEntryData(voEvent, switchv, voplay, globalcool, localcool, priority, blocks);
        }

        public void LoadComplete()
        {
            
        }
    }
}
