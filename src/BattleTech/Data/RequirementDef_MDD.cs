/*
 * Requirement lists and the requirement definitions they contain, each loading related data the
 * first time it is read. A list fetches its RequirementDef rows by list ID through the shared
 * MetadataDatabase instance, unless TryPopulateRequirements was called earlier with another
 * database. Each def fetches its requirement and exclusion tag sets through GetOrCreateTagSet and
 * caches them. List type and event scope entries are built from enum casts of the stored IDs
 * rather than read from the database.
 */
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Data {
	public class RequirementList_MDD {
		private List<RequirementDef_MDD> _requirements;
		private RequirementListType_MDD _requirementListType;
		public string RequirementListID { get; private set; }
		public long RequirementListTypeID { get; private set; }

		public RequirementList_MDD() { }

		public RequirementList_MDD(string requirementListID, long requirementListTypeID) {
			RequirementListID = requirementListID;
			RequirementListTypeID = requirementListTypeID;

		}

		/// <summary>
		/// When the list ID is null or empty, the cache stays null. Each read then retries the load
		/// and returns a new empty list, so items added to that list are not kept.
		/// </summary>
		public List<RequirementDef_MDD> Requirements {
			get {
				if (_requirements == null) {
					TryPopulateRequirements(MetadataDatabase.Instance);
				}
				return _requirements != null ? _requirements : new List<RequirementDef_MDD>();
			}
		}

		/// <summary>
		/// Fills the cache from the given database and replaces any earlier contents. The
		/// Requirements property calls this with the shared instance when nothing is cached.
		/// </summary>
		public void TryPopulateRequirements(MetadataDatabase mdd) {
			if (!string.IsNullOrEmpty(RequirementListID)) {
				_requirements = mdd.Query<RequirementDef_MDD>(
					"SELECT * FROM RequirementDef WHERE RequirementListID = @RequirementListID",
					new { RequirementListID = this.RequirementListID }).ToList<RequirementDef_MDD>();
			}
		}

		public RequirementListType_MDD RequirementListTypeEntry {
			get {
				if (_requirementListType == null) {
					RefreshRequirementListType();
				}
				return _requirementListType;
			}
		}

		public void RefreshRequirementListType() {
			// The entry's name is the enum member name, or the number itself when the ID is not a
			// defined member.
			RequirementListType rlt = (RequirementListType)RequirementListTypeID;
			_requirementListType = new RequirementListType_MDD(RequirementListTypeID, rlt.ToString());
		}
	}

	public class RequirementDef_MDD {
		private TagSet_MDD _requirementTagSet;
		private TagSet_MDD _exclusionTagSet;
		private EventScope_MDD _eventScope;
		public string RequirementDefID { get; private set; }
		public string RequirementListID { get; private set; }
		public long EventScopeID { get; private set; }
		public string RequirementTagSetID { get; private set; }
		public string ExclusionTagSetID { get; private set; }
		public RequirementDef_MDD() { }

		/// <summary>
		/// This overload leaves RequirementListID null.
		/// </summary>
		public RequirementDef_MDD(string requirementDefID, long eventScopeID, string requirementTagSetID, string exclusionTagSetID) {
			RequirementDefID = requirementDefID;
			EventScopeID = eventScopeID;
			RequirementTagSetID = requirementTagSetID;
			ExclusionTagSetID = exclusionTagSetID;
		}

		public RequirementDef_MDD(string requirementDefID, string requirementListID, long eventScopeID, string requirementTagSetID, string exclusionTagSetID)
			: this(requirementDefID, eventScopeID, requirementTagSetID, exclusionTagSetID) {
			RequirementListID = requirementListID;
		}

		public TagSet_MDD RequirementTagSetEntry {
			get {
				if (_requirementTagSet == null) {
					// Cached after the first read. The requirement set and the exclusion set of
					// one def are requested with different TagSetType values.
					_requirementTagSet = MetadataDatabase.Instance.GetOrCreateTagSet(RequirementTagSetID, TagSetType.RequirementDefRequirement);
				}
				return _requirementTagSet;
			}
		}

		public TagSet_MDD ExclusionTagSetEntry {
			get {
				if (_exclusionTagSet == null) {
					_exclusionTagSet = MetadataDatabase.Instance.GetOrCreateTagSet(ExclusionTagSetID, TagSetType.RequirementDefExclusion);
				}
				return _exclusionTagSet;
			}
		}

		public EventScope_MDD EventScope {
			get {
				if (_eventScope == null) {
					RefreshEventScope();
				}
				return _eventScope;
			}
		}

		public void RefreshEventScope() {
			// Uses the same enum-cast scheme as the list type: the name comes from EventScope's
			// ToString.
			EventScope es = (EventScope)EventScopeID;
			_eventScope = new EventScope_MDD(EventScopeID, es.ToString());
		}
	}
}
