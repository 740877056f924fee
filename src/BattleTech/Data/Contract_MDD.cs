/*
 * Holds one Contract row from the metadata database, with lazily resolved lookups for its contract
 * type and encounter play style. The type row is fetched from MetadataDatabase.Instance. The
 * play-style entry is built locally from the EncounterPlayStyle enum with no query. The
 * constructor sets the identity fields. Update replaces the descriptive fields but not ContractID,
 * ContractTypeID or RequirementListID.
 */
namespace BattleTech.Data {
    public class Contract_MDD {
        private ContractType_MDD _contractTypeRow;
        private EncounterPlayStyle_MDD _encounterPlayStyle;

        public string ContractID { get; private set; }

        public long ContractTypeID { get; private set; }

        public string Name { get; private set; }

        public string ShortDescription { get; private set; }

        public string LongDescription { get; private set; }

        public long Difficulty { get; private set; }

        public long EncounterPlayStyleID { get; private set; }

        public string RequirementListID { get; private set; }

        public long ContractScope { get; private set; }

        /// <summary>
        /// Stored as a number rather than a bool; the extension code converts its flag to 1 for
        /// excluded and 0 otherwise.
        /// </summary>
        public long IsExcludedFromProcedural { get; private set; }

        public Contract_MDD() {
        }

        public Contract_MDD(string contractID, long typeID, long encounterPlayStyleID, string requirementListID, long contractScope, long isExcludedFromProcedural) {
            this.ContractID = contractID;
            this.ContractTypeID = typeID;
            this.EncounterPlayStyleID = encounterPlayStyleID;
            this.RequirementListID = requirementListID;
            this.ContractScope = contractScope;
            this.IsExcludedFromProcedural = isExcludedFromProcedural;
        }

        /// <summary>
        /// Mirrors values already written to the row. The cached play-style entry is not rebuilt
        /// here, so call RefreshEncounterPlayStyle or RefreshAllDependencies when
        /// EncounterPlayStyleID changes.
        /// </summary>
        public void Update(string name, string shortDescription, string longDescription, long difficulty, long encounterPlayStyleID, long contractScopeID, long isExcludedFromProcedural) {
            this.Name = name;
            this.ShortDescription = shortDescription;
            this.LongDescription = longDescription;
            this.Difficulty = difficulty;
            this.EncounterPlayStyleID = encounterPlayStyleID;
            this.ContractScope = contractScopeID;
            this.IsExcludedFromProcedural = isExcludedFromProcedural;
        }

        public ContractType_MDD ContractTypeRow {
            get {
                // Re-fetches when nothing is cached or when the cached row belongs to another type
                // ID, so the row returned matches the current ContractTypeID.
                if(_contractTypeRow == null || _contractTypeRow.ContractTypeID != ContractTypeID) {
                    RefreshContractTypeRow();
                }
                return _contractTypeRow;
            }
        }

        public void RefreshContractTypeRow() {
            // The long ID is narrowed to int for this lookup.
            _contractTypeRow = MetadataDatabase.Instance.SelectContractTypeByID((int)this.ContractTypeID);
        }


        public EncounterPlayStyle_MDD EncounterPlayStyleEntry {
            get {
                if(_encounterPlayStyle == null) {
                    RefreshEncounterPlayStyle();
                }
                return _encounterPlayStyle;
            }
        }
        public void RefreshEncounterPlayStyle() {
            // Enum ToString gives the member name, or the number as text when the ID matches no
            // member; for example, an unmatched 5 becomes "5".
            _encounterPlayStyle = new EncounterPlayStyle_MDD(EncounterPlayStyleID, ((EncounterPlayStyle)EncounterPlayStyleID).ToString());
        }

        public void RefreshAllDependencies() {
            RefreshContractTypeRow();
            RefreshEncounterPlayStyle();
        }
    }
}
