/*
 * Defines an AI order that carries a tag set, a flag for whether all tags or any one tag must
 * match, and a flag for whether magic knowledge is added or removed. Validate reports a missing or
 * empty tag set. Size, Save and Load share one binary layout: the base fields, then the tag set,
 * then AddMagicKnowledge, then MustMatchAllTags. The JSON methods hand the whole object to
 * JSONSerializationUtility.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Framework;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

[SerializableContract("AddMagicKnowledgeByTagAIOrder")]
public class AddMagicKnowledgeByTagAIOrder : AIOrder
{
    /// <summary>
    /// Sets the same default as the field initializer, so a newly created order adds knowledge
    /// unless it is told otherwise.
    /// </summary>
    public AddMagicKnowledgeByTagAIOrder()
    {
        this.AddMagicKnowledge = true;
    }

    [Tooltip("tagset to add or remove magic knowledge of.")]
    [SerializableMember(SerializationTarget.All)]
    public TagSet TargetTagSet;

    [Tooltip("If true, all tags must match for this to match. If false, if any tags match, it matches.")]
    [SerializableMember(SerializationTarget.All)]
    public bool MustMatchAllTags;

    [Tooltip("True: add knowledge of this unit. False: remove knowledge of this unit.")]
    [SerializableMember(SerializationTarget.All)]
    public bool AddMagicKnowledge = true;

    public override AIOrder.OrderTypeEnum OrderType
    {
        get { return AIOrder.OrderTypeEnum.AddMagicKnowledgeByTag; }
    }


    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
    {
        List<EncounterObjectValidationEntry> result = base.Validate(encounterObjectDict, containingObject);
        // A null set and a set with zero tags are both reported as the missing required field
        // TargetTagSet. The base validation entries are kept ahead of this one.
        if (TargetTagSet == null || TargetTagSet.Count == 0)
        {
            EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, this.name, "TargetTagSet");
            result.Add(entry);
        }

        return result;
    }

    /// <summary>
    /// The sum must match the bytes Save writes: the base fields, the tag set's own size and two
    /// bool slots. Size and Save both read TargetTagSet, so it has to be set first.
    /// </summary>
    public override Int32 Size()
    {
        return base.Size() +
               this.TargetTagSet.Size() +
               ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
               ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        this.TargetTagSet.Save(stream);
        // AddMagicKnowledge is written before MustMatchAllTags, which is the reverse of their
        // declaration order. Load reads them in this same order, so the two methods have to change
        // together.
        stream.PutBool(this.AddMagicKnowledge);
        stream.PutBool(this.MustMatchAllTags);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // A fresh TagSet is created and then filled from the stream, so any tags the order held
        // before are dropped.
        this.TargetTagSet = new TagSet();
        this.TargetTagSet.Load(stream);
        this.AddMagicKnowledge = stream.GetBool();
        this.MustMatchAllTags = stream.GetBool();
    }

    public override String ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(String json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override String GenerateJSONTemplate()
    {
        // The template is the JSON of a default instance made through
        // ScriptableObject.CreateInstance, so it shows each serialized field with its default
        // value.
        return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<AddMagicKnowledgeByTagAIOrder>());
    }
}
