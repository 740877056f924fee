/*
 * Holds one map's metadata row, with stored fields marked for networking serialization and
 * settable only inside the class. The map name, tag set and biome skin are derived or looked up on
 * first access and cached in private fields. The tag set and biome skin come from the
 * MetadataDatabase singleton. RefreshBiomeSkin forces a new biome skin lookup.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using Dapper;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using System.IO;
using System;
using BattleTech.Data;
using BattleTech.Serialization;
using ZENVORIA.Text;
using UnityEngine.UI;
using BattleTech.Save.Test;
using TMPro;

namespace BattleTech.Data {
	[SerializableContract("Map Metadata")]
	public class Map_MDD {

		private string _mapName = null;
		[SerializableMember(SerializationTarget.Networking)]
		public string MapID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string FriendlyName { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public long Version { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public long BiomeSkinID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string TagSetID { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public string MapPath { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public bool IncludeInBuild { get; private set; }
		[SerializableMember(SerializationTarget.Networking)]
		public int Weight { get; private set; }

		public string MapName {
			get {
				// The name is derived from MapPath once: for "levels/desert_01.unity" it is
				// "desert_01". A null MapPath yields null, so the name is recomputed on each
				// access.
				if (_mapName == null) {
					_mapName = Path.GetFileNameWithoutExtension(MapPath);
				}
				return _mapName;
			}
		}
		private TagSet_MDD _tagSetEntry;
		private TagSet_MDD TagSetEntry {
			get {
				if (_tagSetEntry == null) {
					_tagSetEntry = MetadataDatabase.Instance.GetOrCreateTagSet(TagSetID, TagSetType.Map);
				}
				return _tagSetEntry;
			}
		}

		private BiomeSkin_MDD _biomeSkin = null;
		public BiomeSkin_MDD BiomeSkinEntry {
			get {
				if (_biomeSkin == null) {
					RefreshBiomeSkin();
				}
				return _biomeSkin;
			}
		}

		public void RefreshBiomeSkin() {
			// The stored long is cast to the Biome.BIOMESKIN enum before the lookup. Calling this
			// replaces the cached skin, which the getter otherwise keeps once set.
			_biomeSkin = MetadataDatabase.Instance.GetOrCreateBiomeSkin((Biome.BIOMESKIN)BiomeSkinID);
		}

	}
}
