/*
 * Turns an ordered list of (type, key, value) entries into sound-engine calls and stores that list
 * in binary and JSON form. Play walks the entries in list order, builds each state, switch, RTPC,
 * trigger or event name by formatting the key and value into a fixed prefix pattern, and passes it
 * to WwiseManager. When isMusicEvent is set, some music, player and mission states are also
 * written into static fields on AudioEventManager. Size, Save and Load share one field order, so
 * they must change together.
 */
using System.Collections.Generic;
using ZENVORIA.Util;

namespace BattleTech
{
    public class AudioEvent : ISaveable, IJsonTemplated
    {
        /// <summary>
        /// Save writes each entry's type as its int value, so reordering or inserting members
        /// changes what already-saved data loads as.
        /// </summary>
        public enum AudioEventType { Event, State, Switch, RTPC, Trigger }

        public struct AudioEventData
        {
            public AudioEventType eventType;
            public string key;
            public string value;

            public AudioEventData(AudioEventType eventType, string key, string value)
            {
                this.eventType = eventType;
                this.key = key;
                this.value = value;
            }
        }

        /// <summary>
        /// AudioEventDef.Load uses this name as the dictionary key when it rebuilds its event
        /// table.
        /// </summary>
        public string name;
        public string comment;

        // this flag determines whether the event is played on the MusicAudioObject or GlobalAudioObject
        // and whether the music state is stored in the manager
        public bool isMusicEvent;

        /// <summary>
        /// The entries are applied in list order by Play, so the order here is the order the sound
        /// calls are made.
        /// </summary>
        public List<AudioEventData> eventData;

        /// <summary>
        /// Empty strings and an empty list let Play, Size and Save run on a fresh instance without
        /// null checks.
        /// </summary>
        public AudioEvent()
        {
            name = "";
            comment = "";
            isMusicEvent = false;
            eventData = new List<AudioEventData>();
        }

        /// <summary>
        /// Appends to the end, so entries play in the order they were added.
        /// </summary>
        public void AddEventData(AudioEventType eventType, string key, string value)
        {
            AudioEventData ae = new AudioEventData(eventType, key, value);
            eventData.Add(ae);
        }

        public void Play(AkGameObj audioObject, AkCallbackManager.EventCallback audioEventCallback = null)
        {
            // A null target falls back to the shared music or global object, chosen by
            // isMusicEvent.
            if (audioObject == null)
            {
                audioObject = (isMusicEvent) ? WwiseManager.MusicAudioObject : WwiseManager.GlobalAudioObject;
            }

            // Finds the last Event entry; only that post gets the callback. For entries [Event,
            // State, Event], eventIndex ends at 2. With no Event entries it stays -1, and the
            // callback is never passed on.
            int eventIndex = -1;
            for (int i = 0; i < eventData.Count; ++i)
            {
                if (eventData[i].eventType == AudioEventType.Event)
                {
                    eventIndex = i;
                }
            }

            for (int i = 0; i < eventData.Count; ++i)
            {
                AudioEventData ae = eventData[i];

                switch (ae.eventType)
                {
                    case AudioEventType.State:

                        string stateListName = string.Format("AudioStateList_{0}", ae.key);
                        // For key "Music_State" and value "A", this gives list
                        // "AudioStateList_Music_State" and state "AudioState_Music_State_A".
                        string stateName = string.Format("AudioState_{0}_{1}", ae.key, ae.value);

                        if (isMusicEvent)
                        {
                            // store off the music state in the manager
                            if (ae.key == "Music_State")
                            {
                                // Enum.Parse throws ArgumentException when the value is not a
                                // member name, which stops the rest of the entries from playing.
                                AudioEventManager.musicCurrentMusicState = (AudioState_Music_State)System.Enum.Parse(typeof(AudioState_Music_State), ae.value);
                            }
                            else if (ae.key == "Player_State")
                            {
                                AudioEventManager.musicCurrentPlayerState = (AudioState_Player_State)System.Enum.Parse(typeof(AudioState_Player_State), ae.value);
                            }
                        }
                        WwiseManager.SetState(stateListName, stateName);
                        break;
                    case AudioEventType.Switch:

                        string switchListName = string.Format("AudioSwitchList_{0}", ae.key);
                        // For key "Mission_Status" and value "B", this gives
                        // "AudioSwitchList_Mission_Status" and "AudioSwitch_Mission_Status_B".
                        string switchName = string.Format("AudioSwitch_{0}_{1}", ae.key, ae.value);

                        if (isMusicEvent && ae.key == "Mission_Status")
                        {
                            // store off the music state in the manager
                            AudioEventManager.musicCurrentMissionStatus = (AudioSwitch_Mission_Status)System.Enum.Parse(typeof(AudioSwitch_Mission_Status), ae.value);
                        }

                        WwiseManager.SetSwitch(switchListName, switchName, audioObject);
                        break;
                    case AudioEventType.RTPC:
                        string rtpcListName = string.Format("AudioRTPCList_{0}", ae.key);
                        // Convert.ToSingle parses with the current culture and throws
                        // FormatException on text that is not a number.
                        float rtpcValue = System.Convert.ToSingle(ae.value);

                        // music RTPCs need to be global. this makes it so they're not player-specific
                        if (isMusicEvent)
                        {
                            audioObject = null;
                        }

                        WwiseManager.SetRTPC(rtpcListName, rtpcValue, audioObject);
                        break;
                    case AudioEventType.Event:

                        // Key "Play" and value "Hit" post the event "Play_Hit".
                        string eventName = string.Format("{0}_{1}", ae.key, ae.value);
                        WwiseManager.PostEvent(eventName, audioObject, (i == eventIndex) ? audioEventCallback : null);
                        break;

                    case AudioEventType.Trigger:
                        // triggers are always posted on the music audio object
                        string triggerName = string.Format("AudioTriggerList_{0}", ae.key);
                        WwiseManager.PostTrigger(triggerName, WwiseManager.MusicAudioObject);
                        break;
                }
            }
        }

        /// <summary>
        /// Byte count that must match what Save writes: two strings, a bool, a count, then an int
        /// and two strings per entry.
        /// </summary>
        public int Size()
        {

            int size = 0;

            size += ZENVORIA.Util.Serialization.StorageSpaceString(name);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(comment);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // list count of audio event data

            for (int i = 0; i < eventData.Count; ++i)
            {
                size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // audio event data enum to int
                size += ZENVORIA.Util.Serialization.StorageSpaceString(eventData[i].key);
                size += ZENVORIA.Util.Serialization.StorageSpaceString(eventData[i].value);
            }
            return size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Write order is name, comment, flag, count, then each entry's type, key and value, and
        /// Load reads in the same order.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            // write out name
            stream.PutString(name);
            stream.PutString(comment);
            stream.PutBool(isMusicEvent);
            stream.PutInt(eventData.Count);
            for (int i = 0; i < eventData.Count; ++i)
            {
                stream.PutInt((int)eventData[i].eventType);
                stream.PutString(eventData[i].key);
                stream.PutString(eventData[i].value);
            }
        }

        public void Load(SerializationStream stream)
        {
            name = stream.GetString();
            comment = stream.GetString();
            isMusicEvent = stream.GetBool();
            int eventDataCount = stream.GetInt();

            // Replaces the list rather than appending, so loading into a used instance leaves no
            // stale entries.
            eventData = new List<AudioEventData>();
            for (int i = 0; i < eventDataCount; ++i)
            {
                AudioEventData ed = new AudioEventData();
                // The int is cast with no range check; a value outside the enum is kept, and
                // Play's switch skips it.
                ed.eventType = (AudioEventType)stream.GetInt();
                ed.key = stream.GetString();
                ed.value = stream.GetString();
                eventData.Add(ed);
            }
        }

        /// <summary>
        /// No post-load work is needed.
        /// </summary>
        public void LoadComplete()
        {
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AudioEvent>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AudioEvent>(this, json);
        }

        /// <summary>
        /// Builds a default instance with only a placeholder name set, to serve as the JSON
        /// template.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            AudioEvent globalDef = new AudioEvent();
            globalDef.name = "audioevent_template";

            return JSONSerializationUtility.ToJSON<AudioEvent>(globalDef);
        }


    }

}
