/*
 * Provides minimal tagged objects for tests: each object gets an empty tag set and a GUID from a
 * shared static factory, and the unit spawner, route and region subclasses differ only in the
 * object type they report. A desync message type is also defined, but only its message type can be
 * read; its JSON members throw.
 */
using System;
using BattleTech;
using ZENVORIA.Collections;

abstract class TestGameObject : ITaggedItem, IGuid
{
    /// <summary>
    /// This must be assigned before any object is constructed, because the constructor calls it and
    /// a null factory throws NullReferenceException.
    /// </summary>
    public static GUIDFactory GUIDFactory;
    protected TagSet encounterTags;
    protected string guid;

    public abstract TaggedObjectType Type { get; }

    public TagSet EncounterTags
    {
        get => this.encounterTags;
        set => this.encounterTags = value;
    }

    public string GUID => this.guid;

    private string displayName;

    public string DisplayName { get; set; }

    public TestGameObject()
    {
        this.encounterTags = new TagSet();
        // The GUID is drawn once per instance here, and no other code in this class changes it
        // afterwards.
        this.guid = GUIDFactory.GetGUID();
    }

    public void SetGuid(string newGuid)
    {
       throw new NotImplementedException("this is not used"); 
    }
}

class TestSpawner : TestGameObject
{
    public override TaggedObjectType Type => TaggedObjectType.UnitSpawner;
}

class TestRoute : TestGameObject
{
    public override TaggedObjectType Type => TaggedObjectType.Route;
}

class TestRegion : TestGameObject
{
    public override TaggedObjectType Type => TaggedObjectType.Region;
}

public class DesyncDetectedMessage : MessageCenterMessage
{
    public override MessageCenterMessageType MessageType => MessageCenterMessageType.DesyncDetectedMessage;

    public override void FromJSON(string json)
    {
        throw new NotImplementedException();
    }

    public override string ToJSON()
    {
        throw new NotImplementedException();
    }

    public override string GenerateJSONTemplate()
    {
        throw new NotImplementedException();
    }
}
