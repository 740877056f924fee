/*
 * Defines an AI order that carries a tag set and a flag for whether all tags or any one tag must
 * match, and it reports itself as the IgnoreTarget order type. Validate reports a missing or empty
 * tag set. Size, Save and Load share one binary layout: the base fields, then the tag set, then
 * the match flag. The JSON methods hand the whole object to JSONSerializationUtility.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Framework;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

[SerializableContract("IgnoreTaggedTargetsAIOrder")]
public class IgnoreTaggedTargetsAIOrder : AIOrder
{ 
    public IgnoreTaggedTargetsAIOrder() { }

    /// <summary>
    /// Keeps the given TagSet reference as it is, without copying its tags.
    /// </summary>
    public IgnoreTaggedTargetsAIOrder(TagSet tagSet, bool mustMatchAllTags)
    {
        this.TargetTagSet = tagSet;
        this.MustMatchAllTags = mustMatchAllTags;
    }

    [Tooltip("Target TagSet")]
    [SerializableMember(SerializationTarget.All)]
    public TagSet TargetTagSet;

    [Tooltip("If true, all tags must match for this to match. If false, if any tags match, it matches.")]
    [SerializableMember(SerializationTarget.All)]
    public bool MustMatchAllTags;


    public override AIOrder.OrderTypeEnum OrderType
    {
        // Code that switches on OrderType sees this order as IgnoreTarget, with no separate
        // tag-based value.
        get { return AIOrder.OrderTypeEnum.IgnoreTarget; }
    }


    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
    {
        List<EncounterObjectValidationEntry> result = base.Validate(encounterObjectDict, containingObject);
        // A null tag set and an empty one are both reported under the field name TargetTagSet.
        if (TargetTagSet == null || TargetTagSet.Count == 0)
        {
            EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, this.name, "TargetTagSet");
            result.Add(entry);
        }

        return result;
    }

    /// <summary>
    /// Must equal what Save writes: the base fields, the tag set's own size and one bool slot.
    /// TargetTagSet has to be non-null when this is called.
    /// </summary>
    public override Int32 Size()
    {
        return base.Size() +
               this.TargetTagSet.Size() +
               ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        this.TargetTagSet.Save(stream);
        // The flag follows the tag set in the stream; Load reads them in the same order.
        stream.PutBool(this.MustMatchAllTags);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // A new TagSet is created before loading, so the order never shares a set with the one it
        // held before.
        this.TargetTagSet = new TagSet();
        this.TargetTagSet.Load(stream);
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
        // Produces the JSON of a default instance, in which TargetTagSet has not been assigned.
        return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<IgnoreTaggedTargetsAIOrder>());
    }
}
