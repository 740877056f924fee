/*
 * Fires one trigger response with an Activate signal whenever an actor carrying every tag in
 * CriticalUnitTag is destroyed or enters ArrivalRegion. Both handlers are tracked in AlwaysInit
 * and attached or detached through the message memory in SubscribeToMessages. Nothing here keeps a
 * count or unsubscribes, so each matching death or arrival transmits again.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace BattleTech.Designed {
  public class ArrivedOrDestroyedChunk : DesignedChunkGameLogic {

    /// <summary>
    /// The tags an actor must have all of to count as the critical unit, for either outcome.
    /// </summary>
    public TagSet CriticalUnitTag;

    public RegionGameLogic ArrivalRegion;

    public Framework.TriggerResponse DiedOrArrived;

    public override void ContractInitialize()
    {
      // The response is initialized with this chunk as its owner before the base initialization
      // runs.
      DiedOrArrived.ContractInitialize(this);
      base.ContractInitialize();
    }

    public override void AlwaysInit(CombatGameState combat)
    {
      base.AlwaysInit(combat);
      DiedOrArrived.AlwaysInit(combat);

      messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, CrticalUnitDied);
      messageMemory.TrackMethod(MessageCenterMessageType.OnRegionEntered, CriticalUnitArrived);
    }

    protected override void SubscribeToMessages(bool shouldAdd)
    {
      messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, CrticalUnitDied, shouldAdd);
      messageMemory.Subscribe(MessageCenterMessageType.OnRegionEntered, CriticalUnitArrived, shouldAdd);

      base.SubscribeToMessages(shouldAdd);
    }

    //OnActorDestroyed

    public void CrticalUnitDied(MessageCenterMessage message)
    {
      var dudeMessage = message as ActorDestroyedMessage;
      var destroyedDude = Combat.ItemRegistry.GetItemByGUID(dudeMessage.DestroyedGuid) as AbstractActor;

      // Unlike the arrival check, no region filter applies here, so a tagged actor's destruction
      // anywhere transmits.
      if (destroyedDude.EncounterTags.ContainsAll(CriticalUnitTag))
      {

        DiedOrArrived.Transmit(message, Framework.SignalType.Activate, DisplayName);

      }
    }

    public void CriticalUnitArrived(MessageCenterMessage message)
    {
      var dudeMessage = message as RegionEntered;
      var dude = Combat.ItemRegistry.GetItemByGUID(dudeMessage.ActorGuid) as AbstractActor;

      // Entries into any region other than ArrivalRegion go no further, so their actor's tags are
      // never checked.
      if (ArrivalRegion.encounterObjectGuid == dudeMessage.RegionGuid)
      {
        if (dude.EncounterTags.ContainsAll(CriticalUnitTag))
        {

          DiedOrArrived.Transmit(message, Framework.SignalType.Activate, DisplayName);

        }
      }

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


    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<ArrivedOrDestroyedChunk>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<ArrivedOrDestroyedChunk>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON<ArrivedOrDestroyedChunk>(new ArrivedOrDestroyedChunk());
    }
  }
}
