/*
 * Defines an AI order that names a guarding lance through a LanceSpawnerRef and sets how fast the
 * guarded unit may move as a percent of the guard's speed. Validate passes the lance reference's
 * own checks through, and ReattachReferences resolves that reference against the encounter's
 * objects. The binary layout is the base fields, then the lance reference, then speedPercent. The
 * JSON methods hand the whole object to JSONSerializationUtility.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Framework;
using ZENVORIA.Util;
using UnityEngine;

[SerializableContract("InformLanceOfGuardAIOrder")]
public class InformLanceOfGuardAIOrder : AIOrder
{
    public InformLanceOfGuardAIOrder(LanceSpawnerRef guardLance, float speedPercent)
    {
        this.guardLance = guardLance;
        this.speedPercent = speedPercent;
    }

    /// <summary>
    /// The constructor body runs after the field initializer, so guardLance ends up null here
    /// rather than holding the new LanceSpawnerRef; Load then assigns a fresh one.
    /// </summary>
    public InformLanceOfGuardAIOrder()
    {
        this.guardLance = null;
        this.speedPercent = 0.0f;
    }

    /// <summary>
    /// The value is a percent, not a fraction: 50 means half the guard's speed, and values above
    /// 100 are allowed.
    /// </summary>
    [Tooltip("Percent (0-100+) of guard speed that the target is allowed to go")]
    [SerializableMember(SerializationTarget.All)]
    public float speedPercent;

    [Tooltip("How far the target (escorted unit) is allowed to get from the guard (escorting) lance")]
    [SerializableMember(SerializationTarget.All)]
    public float tetherDistance;

    [Tooltip("Lance that is doing the guarding")]
    [SerializableMember(SerializationTarget.All)]
    public LanceSpawnerRef guardLance = new LanceSpawnerRef();

    public override AIOrder.OrderTypeEnum OrderType
    {
        get { return AIOrder.OrderTypeEnum.InformLanceOfGuard; }
    }

    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
    {
        List<EncounterObjectValidationEntry> result = base.Validate(encounterObjectDict, containingObject);

        // Adds every entry from the lance reference's own check. Each is tagged with the
        // containing object's name and the label InformLanceOfGuardAIOrder.GuardLance, so an error
        // points to this field.
        result.AddRange(guardLance.Validate(encounterObjectDict, containingObject, containingObject.name,  "InformLanceOfGuardAIOrder.GuardLance"));
        return result;
    }

    /// <summary>
    /// Runs the base reattachment first and then resolves guardLance from the same dictionary of
    /// encounter objects.
    /// </summary>
    public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
    {
        base.ReattachReferences(encounterObjectDictionary);
        this.guardLance.ReattachReference(encounterObjectDictionary);
    }

    /// <summary>
    /// The sum covers the base fields, the lance reference's own size and one float. It has to
    /// match what Save writes.
    /// </summary>
    public override Int32 Size()
    {
        return base.Size() +
               this.guardLance.Size() +
               ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        // The lance reference is written before speedPercent, and Load reads them in the same
        // order.
        this.guardLance.Save(stream);            
        stream.PutFloat(this.speedPercent);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // A new LanceSpawnerRef is created before loading, so the stream fills a fresh reference
        // instead of the one set by a constructor.
        this.guardLance = new LanceSpawnerRef();
        this.guardLance.Load(stream);
        this.speedPercent = stream.GetFloat();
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
        return JSONSerializationUtility.ToJSON(ScriptableObject.CreateInstance<InformLanceOfGuardAIOrder>());
    }
}
