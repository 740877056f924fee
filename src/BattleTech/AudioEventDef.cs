/*
 * Groups AudioEvent objects under an id along with a list of soundbank names, and looks events up
 * by string key. The binary form is the id, the soundbank count and strings, the event count, and
 * then each event's own Save output. Load rebuilds the table by keying each loaded event by its
 * name field rather than by the key it was stored under.
 */
using System.Collections.Generic;
using ZENVORIA.Util;

namespace BattleTech
{
    public class AudioEventDef : ISaveable, IJsonTemplated
    {
        public string id;
        public string[] soundbankList;
        public Dictionary<string, AudioEvent> audioEvents;

        /// <summary>
        /// Non-null defaults let Size and Save loop over both collections on a fresh instance.
        /// </summary>
        public AudioEventDef()
        {
            id = "";
            soundbankList = new string[0];
            audioEvents = new Dictionary<string, AudioEvent>();
        }

        /// <summary>
        /// Returns null when eventID is not present; Dictionary.TryGetValue throws
        /// ArgumentNullException for a null eventID.
        /// </summary>
        public AudioEvent GetAudioEvent(string eventID)
        {
            AudioEvent ae = new AudioEvent();
            if (audioEvents.TryGetValue(eventID, out ae))
            {
                return ae;
            }
            return null;
        }

        /// <summary>
        /// Mirrors Save: the id, a count and each soundbank string, then a count and each event's
        /// own Size.
        /// </summary>
        public int Size()
        {
            int size = 0;

            size += ZENVORIA.Util.Serialization.StorageSpaceString(id);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < soundbankList.Length; ++i)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceString(soundbankList[i]);
            }

            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            // The keys are copied to a list so the table can be indexed by position while summing.
            List<string> keys = new List<string>(audioEvents.Keys);
            for (int i = 0; i < keys.Count; ++i)
            {
                size += audioEvents[keys[i]].Size();
            }
            return size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            stream.PutString(id);

            stream.PutInt(soundbankList.Length);
            for (int i = 0; i < soundbankList.Length; ++i)
            {
                stream.PutString(soundbankList[i]);
            }

            // Events are written in dictionary enumeration order; Load does not depend on that
            // order because each event carries its own name.
            List<string> keys = new List<string>(audioEvents.Keys);
            stream.PutInt(keys.Count);

            for (int i = 0; i < keys.Count; ++i)
            {
                audioEvents[keys[i]].Save(stream);
            }
        }

        public void Load(SerializationStream stream)
        {
            id = stream.GetString();
            int count = stream.GetInt();

            soundbankList = new string[count];
            for (int i = 0; i < count; ++i)
            {
                soundbankList[i] = stream.GetString();
            }

            int audioEventCount = stream.GetInt();
            audioEvents = new Dictionary<string, AudioEvent>();
            for (int i = 0; i < audioEventCount; ++i)
            {
                AudioEvent ae = new AudioEvent();
                ae.Load(stream);
                // Dictionary.Add throws ArgumentException if two loaded events share a name, and
                // an event is found afterwards by its name even if it was saved under a different
                // key.
                audioEvents.Add(ae.name, ae);
            }
        }

        public void LoadComplete()
        {
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<AudioEventDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<AudioEventDef>(this, json);
        }

        /// <summary>
        /// Template instance with a placeholder id and empty collections.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            AudioEventDef globalDef = new AudioEventDef();
            globalDef.id = "audioeventdef_template";

            return JSONSerializationUtility.ToJSON<AudioEventDef>(globalDef);
        }
    }
}
