/*
 * Pairs a lance spawner reference with a destroy-lance objective reference and handles their
 * validation and persistence. It subscribes to no messages of its own. Validate appends each
 * reference's findings to the base results, labelled by field. Size, Save and Load all walk the
 * base state, then the spawner, then the objective, in one fixed order.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Designed {
  [SerializableContract("DestroyWholeLanceChunk")]
  public class DestroyWholeLanceChunk : DesignedChunkGameLogic {

    [SerializableMember(SerializationTarget.All)]
    public Framework.LanceSpawnerRef lanceSpawner = new Framework.LanceSpawnerRef();

    [SerializableMember(SerializationTarget.All)]
    public Framework.DestroyLanceObjectiveRef destroyObjective = new Framework.DestroyLanceObjectiveRef();

    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
    {
      var results = base.Validate(encounterObjectDict);

      results.AddRange(lanceSpawner.Validate(encounterObjectDict, this, DisplayName, "LanceSpawner"));
      results.AddRange(destroyObjective.Validate(encounterObjectDict, this, DisplayName, "DestroyObjective"));

      return results;
    }

    public override bool ShouldSave()
    {
        return true;
    }

    public override int Size()
    {
      // The sum has to match what Save writes, so adding a field means updating Size, Save and
      // Load together.
      return base.Size() + lanceSpawner.Size() + this.destroyObjective.Size();
    }

    public override void Save(SerializationStream stream)
    {
      base.Save(stream);

      lanceSpawner.Save(stream);
      this.destroyObjective.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
      base.Load(stream);
      // Reads back in the same order Save wrote.
      lanceSpawner.Load(stream);
      this.destroyObjective.Load(stream);
    }

    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<DestroyWholeLanceChunk>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<DestroyWholeLanceChunk>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      // The template comes from a fresh instance, so it shows the two default-constructed
      // references.
      return JSONSerializationUtility.ToJSON<DestroyWholeLanceChunk>(new DestroyWholeLanceChunk());
    }
  }
}
