/*
 * Holds an AI unit's behavior settings: a dictionary of typed values keyed by
 * BehaviorVariableName, lists of target-priority and ignore records, and magic-knowledge lists of
 * target GUIDs and tag filters. AI orders enter through IssueAIOrder, which turns each order type
 * into variable writes, record additions or resets. Lookups can be layered, because
 * GetVariableWithMood checks a per-mood child scope before falling back to this scope's own
 * dictionary. JSON carries only the variable dictionary, while save games go through Dehydrate and
 * Hydrate, which convert enum keys to ints and back. TagSetAndMatchAllFlag pairs a tag set with an
 * all-or-any rule and tests a unit's encounter tags against it.
 */
using System.Collections.Generic;
using BattleTech;
using BattleTech.Save.Test;
using fastJSON;
using UnityEngine;
using ZENVORIA.Math;
using ZENVORIA.Util;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using BattleTech.UI;

[SerializableContract( "TagSetAndMatchAllFlag" )]
public class TagSetAndMatchAllFlag : IGuid
{
    [SerializableMember( SerializationTarget.SaveGame )]
    public TagSet TagSet;
    [SerializableMember(SerializationTarget.SaveGame)]
    public bool MustMatchAll;

    #region IGuid
    [SerializableMember(SerializationTarget.SaveGame)]
    public string GUID { get; private set; }

    public void SetGuid(string newGuid)
    {
        GUID = newGuid;
    }
    #endregion

    public TagSetAndMatchAllFlag( TagSet tagSet, bool mustMatchAll )
    {
        this.TagSet = tagSet;
        this.MustMatchAll = mustMatchAll;
    }

    /// <summary>
    /// Parameterless path leaves TagSet null until its fields are filled in; the pre- and
    /// post-serialization hooks below log when it is still null at those points.
    /// </summary>
    private TagSetAndMatchAllFlag() { }

    /// <summary>
    /// Counts how many tags of this set appear in the unit's EncounterTags, then applies the rule.
    /// Example: set {a, b} and a unit tagged only a gives 1 match, so this is true when
    /// MustMatchAll is false and false when it is true (1 != 2). An empty set gives 0 matches, so
    /// it matches every unit under MustMatchAll and no unit otherwise.
    /// </summary>
    public bool MatchesUnit(ICombatant unit)
    {
        int numMatches = 0;
        for (int i=0; i<TagSet.Count; i++)
        {
            string tag = TagSet[i];
            if (unit.EncounterTags.Contains(tag))
                ++numMatches;
        }

        if ((this.MustMatchAll && numMatches == this.TagSet.Count)
            || (!this.MustMatchAll && numMatches > 0))
        {
            return true;
        }
        return false;
    }

    [PreSerialization]
    void PreSerialization()
    {
        if (TagSet == null)
            Debug.LogError("PreSerialization has NULL TAGSET");
    }

    [PostDeserialization]
    void PostDeserialize()
    {
        if (TagSet == null)
            Debug.LogError("PostDeserialize has NULL TAGSET");
    }
}

[SerializableContract("BehaviorVariableScope")]
public class BehaviorVariableScope : IJsonTemplated, IGuid
{
    [JsonIgnore]
    public List<ITargetPriorityRecord>           TargetPriorityRecords { get; private set; }
    [JsonIgnore]
    public List<ITargetPriorityRecord>           IgnoreTargetRecords   { get; private set; }

    /// <summary>
    /// The only member that JSON writes; every other collection is marked JsonIgnore and travels
    /// through the save-game path.
    /// </summary>
    [JsonSerialized]
    private Dictionary<BehaviorVariableName, BehaviorVariableValue> behaviorVariables;

    /// <summary>
    /// Builds a new list from the keys on each call, so changing the returned list does not change
    /// the scope.
    /// </summary>
    public List<BehaviorVariableName>            VariableNames { get { return new List<BehaviorVariableName>(this.behaviorVariables.Keys); } }
    
    [JsonIgnore]
    [SerializableMember(SerializationTarget.SaveGame)]
    public List<string>                          MagicKnowledgeTargetGUIDs;

    [JsonIgnore]
    public List<TagSetAndMatchAllFlag>           MagicKnowledgeTagSets;

    [JsonIgnore]
    public Dictionary<AIMood, BehaviorVariableScope> ScopesByMood;

    /// <summary>
    /// Overwrites an existing entry or adds a new one, so a name never appears twice.
    /// </summary>
    public void SetVariable( BehaviorVariableName name, BehaviorVariableValue value )
    {
        if ( this.behaviorVariables.ContainsKey( name ) )
        {
            this.behaviorVariables[ name ] = value;
            return;
        }

        this.behaviorVariables.Add( name, value );
    }

    /// <summary>
    /// Clears the variables, both record lists and both magic-knowledge lists. ScopesByMood and
    /// GUID are left as they are.
    /// </summary>
    public void Reset()
    {
        this.behaviorVariables.Clear();
        this.TargetPriorityRecords.Clear();
        this.IgnoreTargetRecords.Clear();
        this.MagicKnowledgeTargetGUIDs.Clear();
        this.MagicKnowledgeTagSets.Clear();
    }

    /// <summary>
    /// Returns null for a name that was never set or was removed, so callers must check before
    /// reading the value.
    /// </summary>
    public BehaviorVariableValue GetVariable( BehaviorVariableName name )
    {
        if ( this.behaviorVariables.ContainsKey( name ) )
            return this.behaviorVariables[ name ];

        return null;
    }

    /// <summary>
    /// Looks in the scope for this mood first, and only that scope's own dictionary, since its
    /// GetVariable ignores its own mood table. Example: if the mood scope has no entry for the
    /// name, the value comes from this scope; if neither has it, the result is null.
    /// </summary>
    public BehaviorVariableValue GetVariableWithMood( BehaviorVariableName name, AIMood mood )
    {
        if (ScopesByMood.ContainsKey(mood))
        {
            var variableFromMoodBBV = ScopesByMood[mood].GetVariable(name);
            if (variableFromMoodBBV != null)
                return variableFromMoodBBV;
        }
        if (this.behaviorVariables.ContainsKey(name))
            return this.behaviorVariables[name];

        return null;
    }

    /// <summary>
    /// Does nothing when the name is absent.
    /// </summary>
    public void RemoveVariable( BehaviorVariableName name )
    {
        if ( this.behaviorVariables.ContainsKey( name ) )
        {
            this.behaviorVariables.Remove( name );
        }
    }

    // Magic Knowledge ------------------------------------------------
    #region MagicKnowledge
    public void AddMagicKnowledge(string targetGUID)
    {
        // Keeps the GUID list free of duplicates.
        if (!MagicKnowledgeTargetGUIDs.Contains(targetGUID))
            MagicKnowledgeTargetGUIDs.Add(targetGUID);
    }
    public void AddMagicKnowledge(TagSet targetTagSet, bool mustMatchAll)
    {
        // Contains relies on this type's Equals, which it does not override, so it compares object
        // references.
        TagSetAndMatchAllFlag magicKnowledge = new TagSetAndMatchAllFlag(targetTagSet, mustMatchAll);
        if (!MagicKnowledgeTagSets.Contains(magicKnowledge))
            MagicKnowledgeTagSets.Add(magicKnowledge);
    }

    public void RemoveMagicKnowledge(string targetGUID)
    {
        if (MagicKnowledgeTargetGUIDs.Contains(targetGUID))
            MagicKnowledgeTargetGUIDs.Remove(targetGUID);
    }
    public void RemoveMagicKnowledge(TagSet targetTagSet, bool mustMatchAll)
    {
        // Removes every entry whose flag equals mustMatchAll and whose TagSet is equal by
        // object.Equals, so it can remove several entries or none.
        MagicKnowledgeTagSets.RemoveAll(m => m.MustMatchAll == mustMatchAll && Equals(m.TagSet, targetTagSet));
    }

    public void ResetMagicKnowledge()
    {
        // Clears only the GUID list; MagicKnowledgeTagSets keeps its entries.
        MagicKnowledgeTargetGUIDs.Clear();
    }
    #endregion
    // End Magic Knowledge --------------------------------------------

    public bool IssueAIOrder( AIOrder order )
    {
        // Dispatches on OrderType and casts with 'as' to the concrete order class. The result is
        // true when the order changed this scope or is accepted as a no-op, and false when the
        // cast or type is not recognized.
        Debug.Log( "handling order: " + order );
        switch (order.OrderType)
        {
            case AIOrder.OrderTypeEnum.SetPatrolRoute:
                var patrolRouteAIOrder = order as SetPatrolRouteAIOrder;
                SetVariable(BehaviorVariableName.String_RouteGUID, new BehaviorVariableValue(patrolRouteAIOrder.routeToFollowGuid));
                // Started and completed are reset to false so the newly assigned route is followed
                // from its beginning.
                SetVariable(BehaviorVariableName.Bool_RouteStarted, new BehaviorVariableValue(false));
                SetVariable(BehaviorVariableName.Bool_RouteCompleted, new BehaviorVariableValue(false));
                SetVariable(BehaviorVariableName.Bool_RouteFollowingForward, new BehaviorVariableValue(patrolRouteAIOrder.forward));
                SetVariable(BehaviorVariableName.Bool_RouteShouldSprint, new BehaviorVariableValue(patrolRouteAIOrder.shouldSprint));
                SetVariable(BehaviorVariableName.Bool_RouteStartAtClosestPoint, new BehaviorVariableValue(patrolRouteAIOrder.startAtClosestPoint));
                return true;
            case AIOrder.OrderTypeEnum.PreferTarget:

                // A PreferTarget order may be one of three concrete classes. They are tried in
                // turn, the first match adds one record, and false is returned when none match.
                RegionTargetPriorityAIOrder regionTargetPriorityAIOrder = order as RegionTargetPriorityAIOrder;
                if (regionTargetPriorityAIOrder != null)
                {
                    this.TargetPriorityRecords.Add(new RegionTargetPriorityRecord(regionTargetPriorityAIOrder.RegionGUID, regionTargetPriorityAIOrder.Priority));
                    return true;
                }

                UnitTargetPriorityAIOrder unitTargetPriorityAIOrder = order as UnitTargetPriorityAIOrder;
                if (unitTargetPriorityAIOrder != null)
                {
                    this.TargetPriorityRecords.Add(new UnitTargetPriorityRecord(unitTargetPriorityAIOrder.TargetUnitGUID, unitTargetPriorityAIOrder.Priority));
                    return true;
                }

                TaggedUnitTargetPriorityAIOrder taggedUnitTargetPriorityAIOrder = order as TaggedUnitTargetPriorityAIOrder;
                if (taggedUnitTargetPriorityAIOrder != null)
                {
                    this.TargetPriorityRecords.Add(new TaggedUnitTargetPriorityRecord(taggedUnitTargetPriorityAIOrder.TargetTagSet, taggedUnitTargetPriorityAIOrder.Priority, taggedUnitTargetPriorityAIOrder.MustMatchAllTags));
                    return true;
                }
                
                return false;

            case AIOrder.OrderTypeEnum.IgnoreTarget:
                IgnoreTaggedTargetsAIOrder ignoreTaggedTargetsAIOrder = order as IgnoreTaggedTargetsAIOrder;
                if (ignoreTaggedTargetsAIOrder != null)
                {
                    // Ignore entries reuse the tagged priority record with priority 0 and go to
                    // IgnoreTargetRecords, not TargetPriorityRecords.
                    this.IgnoreTargetRecords.Add(new TaggedUnitTargetPriorityRecord(ignoreTaggedTargetsAIOrder.TargetTagSet, 0, ignoreTaggedTargetsAIOrder.MustMatchAllTags));
                    return true;
                }
                return false;

            case AIOrder.OrderTypeEnum.MoveToLocation:
                var moveToLocationOrder = order as MoveToLocationAIOrder;
                SetVariable(BehaviorVariableName.Bool_RouteShouldSprint, new BehaviorVariableValue(moveToLocationOrder.shouldSprint));
                SetVariable(BehaviorVariableName.Bool_RouteWithLance, new BehaviorVariableValue(moveToLocationOrder.withLance));
                if (moveToLocationOrder != null)
                {
                    // beforeAttack and withLance together select one of four destination
                    // variables. Example: beforeAttack false and withLance true writes
                    // String_LancePostAttackDestinationGUID.
                    if (moveToLocationOrder.beforeAttack)
                    {
                        if (moveToLocationOrder.withLance)
                        {
                            SetVariable(BehaviorVariableName.String_LancePreAttackDestinationGUID, new BehaviorVariableValue(moveToLocationOrder.routePointGUID));
                        }
                        else
                        {
                            SetVariable(BehaviorVariableName.String_UnitPreAttackDestinationGUID, new BehaviorVariableValue(moveToLocationOrder.routePointGUID));
                        }
                    }
                    else
                    {
                        if (moveToLocationOrder.withLance)
                        {
                            SetVariable(BehaviorVariableName.String_LancePostAttackDestinationGUID, new BehaviorVariableValue(moveToLocationOrder.routePointGUID));
                        }
                        else
                        {
                            SetVariable(BehaviorVariableName.String_UnitPostAttackDestinationGUID, new BehaviorVariableValue(moveToLocationOrder.routePointGUID));
                        }
                    }
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.StayInsideRegion:
                var stayInsideRegion = order as StayInsideRegionAIOrder;
                if (stayInsideRegion != null)
                {
                    // A null or empty region GUID removes the restriction rather than storing an
                    // empty value.
                    if (stayInsideRegion.regionGUID == null || stayInsideRegion.regionGUID == string.Empty)
                    {
                        RemoveVariable(BehaviorVariableName.String_StayInsideRegionGUID);
                    }
                    else
                    {
                        SetVariable(BehaviorVariableName.String_StayInsideRegionGUID, new BehaviorVariableValue(stayInsideRegion.regionGUID));
                    }

                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }
                
            case AIOrder.OrderTypeEnum.SetBehaviorValue:
                var bvOrder = order as SetBehaviorVariableAIOrder;
                if (bvOrder != null)
                {
                    var nameEnum = bvOrder.VariableName;
                    // The enum name's text before its first underscore picks which typed field of
                    // the order is stored. Example:
                    // Float_PreferProximityToTaggedTargetFactorWeight gives the prefix "Float", so
                    // FloatValue is used.
                    var name = nameEnum.ToString();

                    var delimiterIndex = name.IndexOf('_');
                    // A name without an underscore has no type prefix, so the order is rejected
                    // with false.
                    if (delimiterIndex == -1)
                    {
                        Debug.LogError("don't understand variable: " + name);
                        return false; //don't understand this value
                    }
                    var type = name.Substring(0, delimiterIndex);
                    if (type == "Bool")
                    {
                        SetVariable(nameEnum, new BehaviorVariableValue(bvOrder.BoolValue));
                    }
                    else if (type == "Float")
                    {
                        SetVariable(nameEnum, new BehaviorVariableValue(bvOrder.FloatValue));
                    }
                    else if (type == "Int")
                    {
                        SetVariable(nameEnum, new BehaviorVariableValue(bvOrder.IntValue));
                    }
                    else if (type == "String")
                    {
                        SetVariable(nameEnum, new BehaviorVariableValue(bvOrder.StringValue));
                    }
                    else
                    {
                        // An unknown prefix stores nothing but still falls through to return true.
                        Debug.LogError("don't understand varaiable: " + name);
                    }

                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.ResetAllBehaviorValues:
                // Clears only the variable dictionary; priority records and magic knowledge stay.
                behaviorVariables.Clear();
                return true;

            case AIOrder.OrderTypeEnum.RemoveBehaviorValue:
                var rmvbvOrder = order as RemoveBehaviorVariableAIOrder;
                if (rmvbvOrder != null)
                {
                    var nameEnum = rmvbvOrder.VariableName;
                    // Dictionary.Remove returns false for an absent key, so removing an unset
                    // variable still counts as handled.
                    behaviorVariables.Remove(nameEnum);
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.AddMagicKnowledgeByTag:
                var unitTAKOrder = order as AddMagicKnowledgeByTagAIOrder;
                if (unitTAKOrder != null)
                {
                    TagSet magicKnowledgeTagSet = unitTAKOrder.TargetTagSet;
                    // The order's AddMagicKnowledge flag chooses between adding and removing the
                    // tag-set entry.
                    if (unitTAKOrder.AddMagicKnowledge)
                        AddMagicKnowledge(magicKnowledgeTagSet, unitTAKOrder.MustMatchAllTags);
                    else
                        RemoveMagicKnowledge(magicKnowledgeTagSet, unitTAKOrder.MustMatchAllTags);
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.ResetMagicKnowledge:
                var resetMagicKnowledgeOrder = order as ResetMagicKnowledgeAIOrder;
                if (resetMagicKnowledgeOrder != null)
                {
                    ResetMagicKnowledge();
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.ResetAllKnowledge:
                var resetAllKnowledgeOrder = order as ResetAllKnowledgeAIOrder;
                if (resetAllKnowledgeOrder != null)
                {
                    // After Reset the dictionary holds exactly one entry, Bool_Alerted set to
                    // false.
                    Reset();
                    SetVariable(BehaviorVariableName.Bool_Alerted, new BehaviorVariableValue(false));
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            case AIOrder.OrderTypeEnum.SetBehaviorTree:
                // Accepted without changing this scope.
                return true;

            case AIOrder.OrderTypeEnum.ProximityByTag:
                var proximityByTagAIOrder = order as ProximityByTagAIOrder;
                if (proximityByTagAIOrder != null)
                {
                    SetVariable(BehaviorVariableName.Float_PreferProximityToTaggedTargetFactorDistance,
                        new BehaviorVariableValue(proximityByTagAIOrder.Distance));
                    // Only the first tag of the order's tag set is kept, stored as a plain string.
                    SetVariable(BehaviorVariableName.String_PreferProximityToTaggedTargetFactorTag,
                        new BehaviorVariableValue(proximityByTagAIOrder.TargetTagSet[0]));
                    SetVariable(BehaviorVariableName.Float_PreferProximityToTaggedTargetFactorWeight,
                        new BehaviorVariableValue(proximityByTagAIOrder.InfluenceWeight));
                    SetVariable(BehaviorVariableName.Float_SprintPreferProximityToTaggedTargetFactorWeight,
                        new BehaviorVariableValue(proximityByTagAIOrder.SprintInfluenceWeight));
                    return true;
                }
                else
                {
                    Debug.Log("error casting order " + order);
                    return false;
                }

            default:
                // Any order type not listed above is logged and rejected.
                Debug.Log("AI Orders: Don't know what to do with " + order.OrderType);
                return false;
        }
    }

    /// <summary>
    /// Creates every collection up front so that methods and serialization never meet a null
    /// collection on a new scope.
    /// </summary>
    public BehaviorVariableScope()
    {
        behaviorVariables = new Dictionary<BehaviorVariableName, BehaviorVariableValue>();

        TargetPriorityRecords = new List<ITargetPriorityRecord>();

        IgnoreTargetRecords = new List<ITargetPriorityRecord>();
        MagicKnowledgeTargetGUIDs = new List<string>();
        MagicKnowledgeTagSets = new List<TagSetAndMatchAllFlag>();
        ScopesByMood = new Dictionary<AIMood, BehaviorVariableScope>();
    }

    #region IGuid
    [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
    public string GUID { get; private set; }

    public void SetGuid(string guid)
    {
        GUID = guid;
    }
    #endregion

    #region Serializing to SaveGame
    public void Hydrate(SerializableReferenceContainer references)
    {
        // The key strings here must match those written in Dehydrate exactly, or the lookups will
        // not find the saved data.
        Dictionary<int, BehaviorVariableValue> serializableBehaviorVariables = references.GetItemDictionary<int, BehaviorVariableValue>(this, "serializableBehaviorVariables");
        Dictionary<int, BehaviorVariableScope> serializableScopesByMood = references.GetItemDictionary<int, BehaviorVariableScope>(this, "serializableScopesByMood");
        this.TargetPriorityRecords = references.GetItemList<ITargetPriorityRecord>(this, "TargetPriorityRecords");
        this.IgnoreTargetRecords = references.GetItemList<ITargetPriorityRecord>(this, "IgnoreTargetRecords");

        //unbox from ints and TagSets to old dictionary formats to ensure backwards compability
        behaviorVariables = new Dictionary<BehaviorVariableName, BehaviorVariableValue>(serializableBehaviorVariables.Count);
        foreach (var kvp in serializableBehaviorVariables)
        {
            // Casts the int keys back to enums, so a key saved as 5 becomes the
            // BehaviorVariableName whose value is 5. Changing enum numbering between saving and
            // loading would remap entries.
            BehaviorVariableName key = (BehaviorVariableName)kvp.Key;
            BehaviorVariableValue value = kvp.Value;
            behaviorVariables.Add(key, value);
        }

        ScopesByMood = new Dictionary<AIMood, BehaviorVariableScope>(serializableScopesByMood.Count);
        foreach (var kvp in serializableScopesByMood)
        {
            AIMood key = (AIMood)kvp.Key;
            BehaviorVariableScope value = kvp.Value;
            ScopesByMood.Add(key, value);
        }

        // MagicKnowledgeTargetGUIDs is not restored here; it is marked as a save-game member
        // directly.
        MagicKnowledgeTagSets = references.GetItemList<TagSetAndMatchAllFlag>(this, "MagicKnowledgeTagSets");
    }

    /// <summary>
    /// Copies both enum-keyed dictionaries into int-keyed ones before handing them to the
    /// container, along with the three lists, under the names Hydrate reads.
    /// </summary>
    public void Dehydrate(SerializableReferenceContainer references)
    {
        Dictionary<int, BehaviorVariableValue> serializableBehaviorVariables = new Dictionary<int, BehaviorVariableValue>(behaviorVariables.Count);
        Dictionary<int, BehaviorVariableScope> serializableScopesByMood = new Dictionary<int, BehaviorVariableScope>(ScopesByMood.Count);

        foreach (var kvp in behaviorVariables)
        {
            int key = (int)kvp.Key;
            BehaviorVariableValue value = kvp.Value;
            serializableBehaviorVariables.Add(key, value);
        }

        foreach (var kvp in ScopesByMood)
        {
            int key = (int)kvp.Key;
            BehaviorVariableScope value = kvp.Value;
            serializableScopesByMood.Add(key, value);
        }

        references.AddItemDictionary(this, "serializableBehaviorVariables", serializableBehaviorVariables);
        references.AddItemDictionary(this, "serializableScopesByMood", serializableScopesByMood);
        references.AddItemList(this, "TargetPriorityRecords", this.TargetPriorityRecords);
        references.AddItemList(this, "IgnoreTargetRecords", this.IgnoreTargetRecords);
        references.AddItemList(this, "MagicKnowledgeTagSets", MagicKnowledgeTagSets);
    }
    #endregion

    public string ToJSON()
    {
        // Through the attributes above, this writes behaviorVariables only.
        return JSONSerializationUtility.ToJSON( this );
    }

    public void FromJSON( string json )
    {
        // Fills this existing instance from the JSON text rather than creating a new one.
        JSONSerializationUtility.FromJSON( this, json );
    }

    public string GenerateJSONTemplate()
    {
        // Serializes a freshly built empty scope, so the template never reflects this instance's
        // data.
        BehaviorVariableScope scope = new BehaviorVariableScope();
        return JSONSerializationUtility.ToJSON( scope );
    }
}
