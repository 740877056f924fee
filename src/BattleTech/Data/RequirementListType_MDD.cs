/*
 * Pairs a requirement list type ID with its name and exposes the ID as a RequirementListType
 * value, cast once and then cached.
 */
namespace BattleTech.Data {
  public class RequirementListType_MDD {
    RequirementListType? _type;

    public long RequirementListTypeID { get; private set; }
    public string Name { get; private set; }

    public RequirementListType_MDD() {}
    public RequirementListType_MDD(long id, string name) {
      RequirementListTypeID = id;
      Name = name;
    }

    public RequirementListType Type {
      get {
        if (string.IsNullOrEmpty(Name)) {
          // An empty or null name always gives INVALID_UNSET, checked before the cache.
          return RequirementListType.INVALID_UNSET;
        }

        if (_type == null) {
          _type = (RequirementListType)RequirementListTypeID; 
        }
        return _type.Value;
      }
    }
  }
}
