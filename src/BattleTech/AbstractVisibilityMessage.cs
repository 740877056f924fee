/*
 * Base for messages that report one unit's visibility to another. It holds a
 * VisibilityLevelAndAttribution and passes the spotting unit GUID and the target GUID to
 * EncounterObjectMessage. It then extends the binary format with the visibility level and three
 * spotting GUIDs. Size, Save and Load must cover the same fields in the same order.
 */
namespace BattleTech {
  public abstract class AbstractVisibilityMessage : EncounterObjectMessage {

    /// <summary>
    /// Exposes the inherited affectedObjectGuid read-only under a target-focused name.
    /// </summary>
    public string TargetUnitGUID {
      get {
        return this.affectedObjectGuid;
      }
    }

    public VisibilityLevelAndAttribution VisibilityLevelAndAttribution;

    public AbstractVisibilityMessage(VisibilityLevelAndAttribution visibilityLevelAndAttribution, string targetUnitGUID) :
      base(visibilityLevelAndAttribution.SpottingUnitGUID, targetUnitGUID) {
      this.VisibilityLevelAndAttribution = visibilityLevelAndAttribution;
    }

    /// <summary>
    /// Sums exactly what Save writes after the base fields: one int for the level plus the team,
    /// lance and unit strings. Adding a field to Save without a matching term here makes the size
    /// wrong.
    /// </summary>
    public override int Size() {
      return base.Size() 
        + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT
        + ZENVORIA.Util.Serialization.StorageSpaceString(this.VisibilityLevelAndAttribution.SpottingTeamGUID)
        + ZENVORIA.Util.Serialization.StorageSpaceString(this.VisibilityLevelAndAttribution.SpottingLanceGUID)
        + ZENVORIA.Util.Serialization.StorageSpaceString(this.VisibilityLevelAndAttribution.SpottingUnitGUID);
    }

    public override void Save(ZENVORIA.Util.SerializationStream stream) {
      base.Save(stream);
      stream.PutInt((int)this.VisibilityLevelAndAttribution.VisibilityLevel);
      stream.PutString(this.VisibilityLevelAndAttribution.SpottingTeamGUID);
      stream.PutString(this.VisibilityLevelAndAttribution.SpottingLanceGUID);
      stream.PutString(this.VisibilityLevelAndAttribution.SpottingUnitGUID);
    }

    public override void Load(ZENVORIA.Util.SerializationStream stream) {
      base.Load(stream);

      int visLvlValue = stream.GetInt();
      string spottingTeam = stream.GetString();
      string spottingLance = stream.GetString();
      string spottingUnit = stream.GetString();
      // Line of fire and the position vector are never saved, so every loaded message holds
      // LineOfFireLevel.NotSet and Vector3.zero whatever the sender had. An int matching no
      // VisibilityLevel member is still cast without error.
      this.VisibilityLevelAndAttribution = new VisibilityLevelAndAttribution(
          (VisibilityLevel)visLvlValue,
          LineOfFireLevel.NotSet,
          UnityEngine.Vector3.zero,
          spottingTeam,
          spottingLance,
          spottingUnit
      );
    }
  }
}
