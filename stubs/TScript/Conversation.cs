// Stand-in for the designer scripting engine's isogame conversation data: nodes joined by links, speakers, references.
using System.Collections.Generic;
using ProtoBuf;
using TScript;

namespace isogame
{
    [ProtoContract]
    public class IDRef
    {
        [ProtoMember(1)] public string id;
    }

    /// <summary>Who an action list runs for.</summary>
    public class GenericArgs
    {
        public object source;
        public object target;

        public GenericArgs(object source, object target) { this.source = source; this.target = target; }
    }

    public enum ConversationNodeType { tNormal, tKeypad, tInputString }

    /// <summary>A conversation: its entry links (roots) and its nodes, which links name by index.</summary>
    [ProtoContract]
    public class Conversation
    {
        [ProtoMember(1)] public IDRef idRef;
        [ProtoMember(2)] public string default_speaker_id;
        [ProtoMember(3)] public List<ConversationLink> roots = new List<ConversationLink>();
        [ProtoMember(4)] public List<ConversationNode> nodes = new List<ConversationNode>();
    }

    /// <summary>One line of a conversation: its text, who says it, its actions and its outgoing links.</summary>
    [ProtoContract]
    public class ConversationNode
    {
        [ProtoMember(1, IsRequired = true)] public int index;
        [ProtoMember(2)] public string text = "";
        [ProtoMember(3)] public ConversationNodeType nodeType;
        [ProtoMember(4)] public IDRef sourceInSceneRef;
        [ProtoMember(5)] public string speaker_override_id;
        [ProtoMember(6)] public TsBlock actions;
        [ProtoMember(7)] public List<ConversationLink> branches = new List<ConversationLink>();
    }

    /// <summary>A way on from a node: a response (or "" to follow at once), its conditions and actions, and the next node's index.</summary>
    [ProtoContract]
    public class ConversationLink
    {
        [ProtoMember(1)] public IDRef idRef;
        [ProtoMember(2)] public string responseText = "";
        [ProtoMember(3)] public TsBlock conditions;
        [ProtoMember(4)] public TsBlock actions;
        [ProtoMember(5, IsRequired = true)] public int nextNodeIndex;
        [ProtoMember(6)] public bool onlyOnce;
        [ProtoMember(7)] public bool hideIfUnavailable;
    }

    [ProtoContract]
    public class ConversationSpeaker
    {
        [ProtoMember(1)] public string id;
        [ProtoMember(2)] public string speaker_name;
    }

    [ProtoContract]
    public class ConversationSpeakerList
    {
        [ProtoMember(1)] public List<ConversationSpeaker> speakers = new List<ConversationSpeaker>();
    }

    // Values that script ops test for by type.
    public class PropInstance { }

    public class CustomProperty { }

    public class SceneGoal { }

    public class DimensionInformation { }

    public class ItemDef { }
}
