/*
 * Holds a reference to an artillery objective plus the visual-effect type chosen for it, so a
 * contract can override that objective's artillery effect. Instances can be built from the live
 * objective, copied, and identified by the referenced objective's GUID.
 */
using BattleTech.Designed;
using System;

namespace BattleTech.Framework
{

  [Serializable]
  public class ArtilleryObjectiveOverride : Common.ICopyable<ArtilleryObjectiveOverride>
  {
    public ArtilleryObjectiveRef objective;
    public ArtilleryVFXType artilleryVFXType;

    public ArtilleryObjectiveOverride() { }

    public ArtilleryObjectiveOverride(ArtilleryObjective artilleryObjectiveGameLogic)
    {
      this.objective = new ArtilleryObjectiveRef(artilleryObjectiveGameLogic);
      this.artilleryVFXType = artilleryObjectiveGameLogic.artilleryVFXType;
    }

    public String GUID
    {
      get
      {
        // With no objective reference the GUID is the empty string rather than a null access.
        if (objective == null) { return String.Empty; }
        return objective.EncounterObjectGuid;
      }
    }

    public ArtilleryObjectiveOverride Copy()
    {
      // The copy gets its own ArtilleryObjectiveRef built from this one, so changing the copy's
      // reference does not touch the original.
      return new ArtilleryObjectiveOverride()
      {
        objective = new ArtilleryObjectiveRef(this.objective),
        artilleryVFXType = this.artilleryVFXType
      };
    }

    internal void ExportContractFromEditor() { }

  }
}
