/*
 * Saves and loads an effect's tag list as a count followed by each tag string, with Size adding up
 * the same layout.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>Tags an effect puts on its target.</summary>
    [SerializableContract("TagEffectData")]
    public class TagEffectData : ISaveable
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string[] tagList = new string[0];

        public int Size()
        {
            int size = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < tagList.Length; i++)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceString(tagList[i]);
            }
            return size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // The count goes first because Load needs it to size the array before reading any
            // strings.
            stream.PutInt(tagList.Length);
            for (int i = 0; i < tagList.Length; i++)
            {
                stream.PutString(tagList[i]);
            }
        }

        public void Load(SerializationStream stream)
        {
            // Replaces the default empty array; a stored count of zero yields an empty list again.
            tagList = new string[stream.GetInt()];
            for (int i = 0; i < tagList.Length; i++)
            {
                tagList[i] = stream.GetString();
            }
        }

        public void LoadComplete()
        {
        }
    }
}
