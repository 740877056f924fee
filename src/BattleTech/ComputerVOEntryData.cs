/*
 * Holds one computer voice-line entry: the event key, the audio switch value, the play chance, a
 * global cooldown, a priority and a sequence-blocking flag. The three enums are saved by their
 * names and parsed back on load, so Size, Save and Load must agree on field order.
 */
using System;
using Localize;
using Newtonsoft.Json;
using ZENVORIA.Util;

namespace BattleTech
{
    public struct ComputerVOEntryData : ISaveable
    {
        public ComputerVOEvents key;
        public AudioSwitch_dialog_lines_computer_ai switchValue;
        public VOPlayChance voChance;
        public int globalCooldown;
        public int priority;
        public bool blocksSequence;

        public static ComputerVOEntryData Default()
        {
            return new ComputerVOEntryData(ComputerVOEvents.Warning_Generic, AudioSwitch_dialog_lines_computer_ai.warning_generic, VOPlayChance.Always, 0, 0, false);
        }

        public ComputerVOEntryData(ComputerVOEvents key, AudioSwitch_dialog_lines_computer_ai switchValue, VOPlayChance voChance, int globalCooldown, int priority, bool blocksSequence)
        {
            this.key = key;
            this.switchValue = switchValue;
            this.voChance = voChance;
            this.globalCooldown = globalCooldown;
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
        /// Enum fields are sized by the length of their name strings, matching how Save writes
        /// them.
        /// </summary>
        public int Size()
        {
            return 0
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.key.ToString())   // key
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.switchValue.ToString())   // switchValue
                   + ZENVORIA.Util.Serialization.StorageSpaceString(this.voChance.ToString())   // voChance
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT  // globalCooldown
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT  // priority
                   + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL; // blocksSequence
                
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Writes enums as names and not as numbers, so renaming an enum member makes older data
        /// fail to load, because Enum.Parse throws on an unknown name.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutString(this.key.ToString());
            stream.PutString(this.switchValue.ToString());
            stream.PutString(this.voChance.ToString());
            stream.PutInt(this.globalCooldown);
            stream.PutInt(this.priority);
            stream.PutBool(this.blocksSequence);
        }

        /// <summary>
        /// Reads all fields into locals first, then replaces the whole struct in one assignment; a
        /// failed parse leaves the struct unchanged.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            ComputerVOEvents voEvent = (ComputerVOEvents)Enum.Parse(typeof(ComputerVOEvents), stream.GetString());
            AudioSwitch_dialog_lines_computer_ai switchv = (AudioSwitch_dialog_lines_computer_ai) Enum.Parse(typeof(AudioSwitch_dialog_lines_computer_ai), stream.GetString());
            VOPlayChance voplay = (VOPlayChance)Enum.Parse(typeof(VOPlayChance), stream.GetString());
            int globalcool = stream.GetInt();
            int priority = stream.GetInt();
            bool blocks = stream.GetBool();
            this = new ComputerVOEntryData(voEvent, switchv, voplay, globalcool, priority, blocks);
        }

        public void LoadComplete()
        {
            
        }
    }
}
