/*
 * Describes how a contract controls one encounter chunk: which chunk, whether the contract enables
 * it, which contract chunk groups control it, and requirements that can decide enabling.
 * RunMadLibs evaluates those requirements against the simulation and sets enableChunkFromContract.
 * Instances round-trip through JSON and can be copied with their own lists and chunk reference.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Util;
using BattleTech.Common;

namespace BattleTech.Framework
{
  [Serializable]
  public class ChunkOverride : IJsonTemplated, Common.ICopyable<ChunkOverride>
  {
    public String name;
    public EncounterChunkRef encounterChunk;
    public bool enableChunkFromContract;
    public List<String> controlledByContractChunkGroupList = new List<string>();
    public List<RequirementDef> requirementList = new List<RequirementDef>();


    public void ExportContractFromEditor()
    {
    }

    public ChunkOverride()
    {
      this.encounterChunk = new EncounterChunkRef();
    }

    /// <summary>
    /// Takes the chunk's name, a reference to it and a separate copy of its group list;
    /// enableChunkFromContract stays false and requirementList stays empty.
    /// </summary>
    public ChunkOverride(EncounterChunkGameLogic encounterChunk)
    {
      this.name = encounterChunk.name;
      this.encounterChunk = new EncounterChunkRef(encounterChunk);
      this.controlledByContractChunkGroupList = new List<string>(encounterChunk.controlledByContractChunkGroupList);
    }

    public String GUID
    {
      get
      {
        if (encounterChunk == null) { return String.Empty; }
        return encounterChunk.EncounterObjectGuid;
      }
    }

    /// <summary>
    /// With an empty requirementList the current enableChunkFromContract value is kept as loaded.
    /// Otherwise the flag becomes exactly whether the simulation meets every requirement passed, so
    /// requirements override any value loaded from JSON.
    /// </summary>
    public void RunMadLibs(Contract contract)
    {
      if (this.requirementList.Count > 0)
      {
        if (contract.BattleTechGame.Simulation.MeetsRequirements(this.requirementList.ToArray()))
        {
          this.enableChunkFromContract = true;
        }
        else
        {
          this.enableChunkFromContract = false;
        }
      }
    }

    public String ToJSON()
    {
      return JSONSerializationUtility.ToJSON(this);
    }

    public void FromJSON(String json)
    {
      JSONSerializationUtility.FromJSON(this, json);
    }

    public String GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON(new ChunkOverride());
    }

    public ChunkOverride Copy()
    {
      return new ChunkOverride()
      {
        name = this.name,
        encounterChunk = new EncounterChunkRef(this.encounterChunk),
        enableChunkFromContract = this.enableChunkFromContract,
        controlledByContractChunkGroupList = new List<string>(this.controlledByContractChunkGroupList),
        requirementList = Utilities.Cloner.DeepCopy<List<RequirementDef>>(requirementList)
      };
    }
  }
}
