/*
 * Defines an AI order that names a region by GUID and gives an influence-map weight for avoiding
 * locations inside that region. Validate requires only that the GUID is present. The binary layout
 * is the base fields, then the GUID string, then the float weight; Size, Save and Load have to
 * follow that order. The JSON methods hand the whole object to JSONSerializationUtility.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Framework;
using ZENVORIA.Util;
using UnityEngine;

[SerializableContract("AddRegionToExclusionListAIOrder")]
public class AddRegionToExclusionListAIOrder : AIOrder
{
    public AddRegionToExclusionListAIOrder()
    {
    }

    /// <summary>
    /// Lets code build a populated order directly, without going through JSON or a
    /// SerializationStream.
    /// </summary>
    public AddRegionToExclusionListAIOrder(string regionGUID, float influenceWeight)
    {
        RegionGUID = regionGUID;
        InfluenceWeight = influenceWeight;
    }

    [Tooltip("Region GUID")]
    [SerializableMember(SerializationTarget.All)]
    public string RegionGUID;

    /// <summary>
    /// The weight is stored and serialized exactly as given; nothing in this class checks its sign
    /// or range.
    /// </summary>
    [Tooltip("Weight for influence maps to avoid locations inside excluded regions (probably negative)")]
    [SerializableMember(SerializationTarget.All)]
    public float InfluenceWeight;

    public override AIOrder.OrderTypeEnum OrderType
    {
        get { return AIOrder.OrderTypeEnum.AddRegionToExclusionList; }
    }


    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
    {
        List<EncounterObjectValidationEntry> result = base.Validate(encounterObjectDict, containingObject);
        // Only a null GUID is reported here. An empty string passes this check.
        if (RegionGUID == null)
        {
            EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, this.name, "RegionGUID");
            result.Add(entry);
        }

        return result;
    }

    /// <summary>
    /// StorageSpaceString is given the actual RegionGUID, so the size follows that string, while
    /// the float always takes a fixed slot.
    /// </summary>
    public override Int32 Size()
    {
        return base.Size() +
               ZENVORIA.Util.Serialization.StorageSpaceString(this.RegionGUID) +
               ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        // The string is written before the float, and Load reads them back in that order.
        stream.PutString(this.RegionGUID);
        stream.PutFloat(this.InfluenceWeight);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // Reading in any other order than Save wrote would put the float's bytes into the string
        // and the reverse.
        this.RegionGUID = stream.GetString();
        this.InfluenceWeight = stream.GetFloat();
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
        return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<AddRegionToExclusionListAIOrder>());
    }
}
