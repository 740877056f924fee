/*
 * Encounter object that owns one conversation, either authored in the editor or drawn at random
 * from a dialog bucket def, and shows it by publishing a TriggerDialog message. On a fresh
 * contract, ContractInitialize runs Init. When loading from a save it skips Init, EncounterResume
 * queues the bucket def load, and InitializeFromSave must run Init afterwards. Contract overrides
 * can switch the source to a bucket or swap in replacement editor lines before Init reads them.
 * Binary Save/Load write base state and then conversationContent, and Size must count the same
 * data.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech;

[SerializableContract("DialogueGameLogic")]
public class DialogueGameLogic : EncounterObjectGameLogic
{
    /// <summary>
    /// JsonIgnore keeps these static constants out of exported JSON.
    /// </summary>
    [JsonIgnore]
    public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/Dialogue.prefab";

    [JsonIgnore]
    public static readonly string missionStartDialogueGuid = "73df8d9c-a274-48fd-98c9-2bd0d7860e83";

    [JsonIgnore]
    public static readonly string missionSuccessDialogueGuid = "4011a4c3-cba2-4d22-b2b3-3b19a3297ab9";

    [JsonIgnore]
    public static readonly string missionFailedDialogueGuid = "d3d33d95-9ed7-4686-b9eb-954ebe51cc02";

    [JsonIgnore]
    public static readonly string autoCompleteDialogueBucketDefId = "DialogBucketDef_Universal_AutoCompleteEscape";

    /// <summary>
    /// Init branches on this value: FromBucket loads dialogBucketDef by dialogBucketId, and
    /// anything else initialises conversationContent directly.
    /// </summary>
    [HideInInspector]
    [SerializableMember(SerializationTarget.All)]
    public DialogueSourceType dialogueSource = DialogueSourceType.FromEditor;

    [ReadOnly]
    [SerializableMember(SerializationTarget.All)]
    public DialogueShownStatus dialogueShownStatus;

    [HideInInspector]
    [SerializableMember(SerializationTarget.All)]
    public ConversationContent conversationContent = new ConversationContent();

    [HideInInspector]
    public int conversationContentIndex;

    [HideInInspector]
    [SerializableMember(SerializationTarget.All)]
    public string conversationContentId;

    /// <summary>
    /// Unlike the other fields, this is not serialized for every target, and Init replaces it with
    /// the DataManager copy whenever the source is FromBucket.
    /// </summary>
    [HideInInspector]
    [SerializableMember(SerializationTarget.Networking | SerializationTarget.Exported | SerializationTarget.MetaData)]
    public DialogBucketDef dialogBucketDef = new DialogBucketDef();

    [HideInInspector]
    public int dialogBucketIndex;

    [HideInInspector]
    [SerializableMember(SerializationTarget.All)]
    public string dialogBucketId;

    [SerializableMember(SerializationTarget.All)]
    [Tooltip("If this dialogue plays at the same time as another dialogue, what order should it play in? Higher priority plays sooner.")]
    public int dialoguePriority = 100;

    [SerializableMember(SerializationTarget.All)]
    [Tooltip("When exporting events the order is kind of random. This lets the user order the chunks into something appropriate.")]
    public int dialogueSortOrder;

    [SerializableMember(SerializationTarget.All)]
    [Tooltip("If this dialogue plays only once during an encounter.")]
    public bool showOnlyOnce;

    public override TaggedObjectType Type => TaggedObjectType.Dialogue;

    public override void BuildItemRegistry(CombatGameState combat)
    {
        base.BuildItemRegistry(combat);
    }

    public override void ContractInitialize()
    {
        base.ContractInitialize();
        // Saved games skip Init here because the bucket def may not be loaded yet;
        // InitializeFromSave runs it later.
        if (!Combat.IsLoadingFromSave)
        {
            Init();
        }
    }

    public override void EncounterResume(LoadRequest loadRequest)
    {
        base.EncounterResume(loadRequest);
        // conversationContent can be null after deserialization, so it is guarded before it is
        // resumed.
        if (conversationContent != null)
        {
            conversationContent.EncounterResume(loadRequest);
        }
        // Only bucket-sourced dialogues with a bucket id need the DialogBucketDef loaded, so that
        // Init can fetch it from DataManager afterwards.
        if (string.IsNullOrEmpty(dialogBucketId) || dialogueSource != DialogueSourceType.FromBucket)
        {
            return;
        }
        loadRequest.AddBlindLoadRequest(BattleTechResourceType.DialogBucketDef, dialogBucketId, false);
    }

    public void InitializeFromSave()
    {
        Init();
    }

    private void Init()
    {
        if (dialogueSource == DialogueSourceType.FromBucket)
        {
            // Relies on the bucket def already being in DataManager, either from the contract data
            // or from the load queued in EncounterResume.
            dialogBucketDef = Combat.DataManager.DialogBucketDefs.Get(dialogBucketId);
            dialogBucketDef.ContractInitialize(Combat);
            // The return value is ignored. If the bucket yields no conversation,
            // conversationContent keeps its previous value.
            SetRandomConversation();
        }
        else
        {
            conversationContent.ContractInitialize(Combat);
        }
    }

    /// <summary>
    /// Returns false and leaves conversationContent untouched when the bucket has no conversation
    /// to give.
    /// </summary>
    public bool SetRandomConversation()
    {
        ConversationContent randomConvo = dialogBucketDef.GetRandomConvo();
        if (randomConvo == null)
        {
            return false;
        }
        conversationContent = randomConvo;
        return true;
    }

    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
    {
        List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
        list.AddRange(conversationContent.Validate(this, DisplayName, encounterObjectDict));
        return list;
    }

    public void TriggerDialogue(bool isInterrupt)
    {
        LogMessage("Playing Dialogue");
        // The second argument is the inverse of isInterrupt, so an interrupting dialogue publishes
        // false.
        TriggerDialog msg = new TriggerDialog(encounterObjectGuid, !isInterrupt);
        Combat.MessageCenter.PublishMessage(msg);
    }

    public void ApplyContractOverride(DialogueOverride dialogueOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
    {
        // A bucket override wins outright and leaves the editor lines alone. The bucket itself is
        // fetched later by Init through dialogBucketId.
        if (!string.IsNullOrEmpty(dialogueOverride.overrideDialogueBucketId))
        {
            dialogueSource = DialogueSourceType.FromBucket;
            dialogBucketId = dialogueOverride.overrideDialogueBucketId;
            return;
        }
        dialogueSource = DialogueSourceType.FromEditor;
        // The override may have more or fewer lines than the existing conversation; the new array
        // is sized to the override.
        DialogueContent[] overrideContents = new DialogueContent[dialogueOverride.dialogueContent.Count];
        DialogueContent[] contents = conversationContent.contents;
        for (int i = 0; i < dialogueOverride.dialogueContent.Count; i++)
        {
            overrideContents[i] = new DialogueContent(dialogueOverride.dialogueContent[i]);
        }
        for (int j = 0; j < overrideContents.Length && j < contents.Length; j++)
        {
            overrideContents[j].dialogueOrigin = contents[j].dialogueOrigin;
        }
        // Only the contents array is replaced, so the ConversationContent object and its other
        // settings stay in place.
        conversationContent.contents = overrideContents;
    }

    public override int Size()
    {
        // Has to match Save, which writes base data followed by conversationContent.
        return base.Size() + conversationContent.Size();
    }

    public override bool ShouldSave()
    {
        return true;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        conversationContent.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // Reads in the same order that Save wrote.
        conversationContent.Load(stream);
    }

    public override string ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        // The template is a freshly constructed instance, so it shows the field defaults, such as
        // priority 100 and source FromEditor.
        return JSONSerializationUtility.ToJSON(new DialogueGameLogic());
    }
}
