/*
 * Holds one encounter layer's metadata row, with each stored field marked for networking
 * serialization and settable only inside the class. Related records are fetched lazily from the
 * MetadataDatabase singleton. The tag set is looked up on first use. The contract type row and
 * contract type value are refreshed together whenever either cache is empty or its ID no longer
 * matches ContractTypeID.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using Dapper;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using BattleTech.Data;
using System.ComponentModel;
using BattleTech.Serialization;
using ZENVORIA.Text;
using UnityEngine.UI;
using BattleTech.Save.Test;
using TMPro;

namespace BattleTech.Data {
	[SerializableContract("Encounter Metadata")]
	public class EncounterLayer_MDD {
		[SerializableMember(SerializationTarget.Networking)]
		public string EncounterLayerID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string MapID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string Name { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string FriendlyName { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string Description { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public long BattleValue { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public long ContractTypeID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string EncounterLayerGUID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string TagSetID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public bool IncludeInBuild { get; private set; }

		public int EstimatedBattleValue {
			get { return (int)BattleValue; }
		}

		private TagSet_MDD _tagSetEntry;
		public TagSet_MDD TagSetEntry {
			get {
				// The tag set is looked up on first access and cached. A null result leaves the
				// cache empty, so the next access looks it up again.
				if (_tagSetEntry == null) {
					_tagSetEntry = MetadataDatabase.Instance.GetOrCreateTagSet(TagSetID, TagSetType.Map);
				}
				return _tagSetEntry;
			}
		}

		private ContractType_MDD _contractTypeRow = null;
		public ContractType_MDD ContractTypeRow {
			get {
				// Re-fetches when nothing is cached or the cached row's ID differs from
				// ContractTypeID, so the row follows the current ID. If the lookup returns null,
				// every access queries again.
				if (_contractTypeRow == null || _contractTypeRow.ContractTypeID != ContractTypeID) {
					RefreshContractTypeData();
				}
				return _contractTypeRow;
			}
		}

		/// <summary>
		/// Both contract-type caches are refreshed in one call, so reading either getter also
		/// updates the other. The row lookup takes the ID narrowed to int, while the enumeration
		/// lookup takes the full long.
		/// </summary>
		public void RefreshContractTypeData() {
			_contractTypeRow = MetadataDatabase.Instance.SelectContractTypeByID((int)ContractTypeID);
			_contractTypeValue = ContractTypeEnumeration.GetContractTypeByInt(ContractTypeID);
		}

		
		private ContractTypeValue _contractTypeValue;
		public ContractTypeValue ContractTypeValue {
			get {
				// Uses the same mismatch check as ContractTypeRow, compared against the cached
				// value's own ID.
				if (_contractTypeValue == null || _contractTypeValue.ID != ContractTypeID) {
					RefreshContractTypeData();
				}
				return _contractTypeValue;
			}
		}
	}
}
