using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>An encounter object that can be found by type, guid and tags.</summary>
    public interface ITaggedItem
    {
        TaggedObjectType Type { get; }

        string GUID { get; }

        string DisplayName { get; }

        TagSet EncounterTags { get; }
    }
}
