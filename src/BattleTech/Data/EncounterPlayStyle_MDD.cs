/*
 * Pairs a play style ID with its name and exposes the ID as an EncounterPlayStyle value, cast once
 * and then cached in a nullable field.
 */
namespace BattleTech.Data {
  public class EncounterPlayStyle_MDD {
    EncounterPlayStyle? _encounterPlayStyle;

    public long EncounterPlayStyleID { get; private set; }
    public string Name { get; private set; }

    public EncounterPlayStyle_MDD() {}
    public EncounterPlayStyle_MDD(long encounterPlayStlyeID, string name) {
      EncounterPlayStyleID = encounterPlayStlyeID;
      Name = name;
    }

    EncounterPlayStyle Encounter_PlayStyle {
      get {
        // An empty or null name gives INVALID_UNSET on every read, checked ahead of the cache.
        if (string.IsNullOrEmpty(Name)) {
          return EncounterPlayStyle.INVALID_UNSET;
        }

        if (_encounterPlayStyle == null) {
          _encounterPlayStyle = (EncounterPlayStyle)EncounterPlayStyleID; 
        }
        return _encounterPlayStyle.Value;
      }
    }
  }
}
