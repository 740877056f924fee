using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>An encounter object that can be found by type, guid (from IGuid) and tags.</summary>
    public interface ITaggedItem : IGuid
    {
        TaggedObjectType Type { get; }

        string DisplayName { get; }

        TagSet EncounterTags { get; }
    }
}
