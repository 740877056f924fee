/*
 * Exposes a unit type ID as a cached UnitType value.
 */
namespace BattleTech.Data {
  public class UnitType_MDD {

    UnitType? _unitType;

    public long UnitTypeID { get; private set; }
    public string Name { get; private set; }

    public UnitType_MDD() {}
    public UnitType_MDD(long id, string name) {
      UnitTypeID = id;
      Name = name;
    }

    public UnitType UnitType {
      get {
        // The name is checked only while nothing is cached; an empty name returns UNDEFINED
        // without caching, so each read repeats the check.
        if (_unitType == null) {
          if (string.IsNullOrEmpty(Name)) {
            return UnitType.UNDEFINED;
          }
          _unitType = (UnitType)UnitTypeID;
        }
        return _unitType.Value;
      }
    }
  }
}
