/*
 * Counts destroyed units that carry a required tag set. On the death that reaches the configured
 * threshold, it enqueues a spawn of the ambushing lance, plays the enemy reinforcements warning
 * and activates the objective to destroy that lance. AlwaysInit tracks the death handler with the
 * message memory, and SubscribeToMessages then attaches or detaches it, so tracking has to come
 * first. Save writes the running count and Load reads it back, in the same field order that Size
 * accounts for, so a resumed game keeps its progress toward the ambush.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Designed {

  [SerializableContract("AmbushByNumKilledChunk")]
  public class AmbushByNumKilledChunk : DesignedChunkGameLogic {


    [SerializableMember(SerializationTarget.All)]
    public Framework.LanceSpawnerRef ambushingSpawnGroup = new Framework.LanceSpawnerRef();

    [SerializableMember(SerializationTarget.All)]
    public int NumTaggedDeathsToTrigger;

    [SerializableMember(SerializationTarget.All)]
    public TagSet requiredTagsOnTriggeringUnit = new TagSet();

    [SerializableMember(SerializationTarget.All)]
    public Framework.DestroyLanceObjectiveRef destroyAmbushingLanceObjective = new Framework.DestroyLanceObjectiveRef();


    /// <summary>
    /// Progress toward NumTaggedDeathsToTrigger. It only rises while it is below the threshold, so
    /// it stops changing once it reaches it.
    /// </summary>
    [SerializableMember(SerializationTarget.All)]
    private int NumTaggedDeathsSoFar;


    public override void ContractInitialize()
    {
        base.ContractInitialize();
    }



    public string ambushingSpawnGroupGuid
    {
        get { return ambushingSpawnGroup.EncounterObjectGuid; }
    }


    public override void AlwaysInit(CombatGameState combat)
    {
        base.AlwaysInit(combat);

        // Tracking stores the handler so MessageMemory can find it by method name when it restores
        // saved subscriptions.
        messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied);
    }

    protected override void SubscribeToMessages(bool shouldAdd)
    {
        messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied, shouldAdd);

        base.SubscribeToMessages(shouldAdd);
    }

    void OnADudeHathDied(MessageCenterMessage message)
    {
      var dudeMessage = message as ActorDestroyedMessage;
      var destroyedDude = Combat.ItemRegistry.GetItemByGUID(dudeMessage.DestroyedGuid) as ICombatant;

      if (destroyedDude.EncounterTags.ContainsAll(requiredTagsOnTriggeringUnit)) {
        // Because the increment is guarded by the threshold, deaths after the ambush leave the
        // counter unchanged. With a threshold of 3, the first two tagged deaths raise it to 1 and
        // 2, the third makes it 3 and fires the ambush, and a fourth fails this check.
        if (NumTaggedDeathsSoFar < NumTaggedDeathsToTrigger) {
          NumTaggedDeathsSoFar++;

          if (NumTaggedDeathsSoFar >= NumTaggedDeathsToTrigger) {
            // Both the spawn request and the objective activation go through
            // EnqueueLoadAwareMessage, each addressed by an encounter object GUID.
            EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerSpawn(ambushingSpawnGroupGuid));
            AudioEventManager.PlayComputerVO(ComputerVOEvents.Warning_Reinforcements_Enemy);
            EncounterLayerParent.EnqueueLoadAwareMessage(new SignalGameLogic(destroyAmbushingLanceObjective.EncounterObjectGuid, Framework.SignalType.Activate));
          }
        }
      }
    }

    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
    {
        var results = base.Validate(encounterObjectDict);
        EncounterObjectValidationEntry validation;

        // A threshold of zero or less could never pass the counter check in the death handler, so
        // it is reported as needing at least 1.
        if (NumTaggedDeathsToTrigger <= 0)
        {
            validation = EncounterObjectValidationEntry.RequiredMinimumValue(this, DisplayName, "NumTaggedDeathsToTrigger", 1, NumTaggedDeathsToTrigger);
            results.Add(validation);
        }

        results.AddRange(ambushingSpawnGroup.Validate(encounterObjectDict, this, DisplayName, "AmbushingSpawnGroup"));

        // An empty required tag set is reported as a validation error.
        if (requiredTagsOnTriggeringUnit.Count == 0)
        {
            validation = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, DisplayName, "requiredTagsOnTriggeringUnit");
            results.Add(validation);
        }

        results.AddRange(destroyAmbushingLanceObjective.Validate(encounterObjectDict, this, DisplayName, "Destroy Ambushing Lance Objective"));

        return results;
    }


    public override void OnEnterActive()
    {
        base.OnEnterActive();
    }

    public override void OnExitActive()
    {
        base.OnExitActive();
    }

    public override void OnEnterInactive()
    {
        base.OnEnterInactive();
    }

    public override void OnEnterFinished()
    {
        base.OnEnterFinished();
    }

    public override void Trigger(MessageCenterMessage message)
    {
        base.Trigger(message);
    }

    public override int Size()
    {
        // The total must match the bytes Save writes: the base, the two references, the tag set
        // and two ints.
        return base.Size() +
            ambushingSpawnGroup.Size() +
            requiredTagsOnTriggeringUnit.Size() +
            ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // NumTaggedDeathsToTrigger
            ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + // NumTaggedDeathsSoFar
            destroyAmbushingLanceObjective.Size();
    }


    public override bool ShouldSave()
    {
        return true;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);

        // The field order here must match Load exactly, because the stream is read back
        // positionally.
        ambushingSpawnGroup.Save(stream);
        requiredTagsOnTriggeringUnit.Save(stream);
        stream.PutInt(NumTaggedDeathsToTrigger);
        stream.PutInt(NumTaggedDeathsSoFar);
        destroyAmbushingLanceObjective.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);

        ambushingSpawnGroup.Load(stream);
        requiredTagsOnTriggeringUnit.Load(stream);
        NumTaggedDeathsToTrigger = stream.GetInt();
        NumTaggedDeathsSoFar = stream.GetInt();
        destroyAmbushingLanceObjective.Load(stream);
    }



    public override string ToJSON()
    {
        return JSONSerializationUtility.ToJSON<AmbushByNumKilledChunk>(this);
    }

    public override void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON<AmbushByNumKilledChunk>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        // Serializing a fresh instance gives a template with the default-constructed references
        // and an empty tag set.
        return JSONSerializationUtility.ToJSON<AmbushByNumKilledChunk>(new AmbushByNumKilledChunk());
    }
  }
}
