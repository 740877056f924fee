/*
 * Names a building and the encounter tags a building must carry, letting a contract refer to a
 * building by name and required tags. Copy gives the duplicate its own TagSet, so editing one
 * override's tags does not change the other's.
 */
using System;

using BattleTech.Common;
using ZENVORIA.Collections;
using BattleTech.Data;

namespace BattleTech.Framework
{
  [Serializable]
  public class BuildingOverride : Common.ICopyable<BuildingOverride>
  {
    public TagSet requiredTagsOnBuilding = new TagSet(BattletechConstants.EncounterTags);
    public String buildingName = String.Empty;

    public BuildingOverride()
    {
    }

    public BuildingOverride Copy()
    {
      return new BuildingOverride()
      {
        requiredTagsOnBuilding = new ZENVORIA.Collections.TagSet(requiredTagsOnBuilding),
        buildingName = this.buildingName
      };
    }

  }
}
