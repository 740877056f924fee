/*
 * Holds one map with its list of encounter layers and tracks which encounter, if any, is active by
 * an index into that list, with -1 meaning none. The map and the encounter list are marked for
 * network serialization; the active index is not.
 */
using BattleTech.Serialization;
using System;
using System.Collections.Generic;

namespace BattleTech.Data
{
	[SerializableContract("Map and Encounters")]
	public class MapAndEncounters
	{
		private global::System.Collections.Generic.List<EncounterLayer_MDD> _encounters;

		/// <summary>
		/// Checked against the current list on every read, so an out-of-range index simply reads as
		/// no active encounter.
		/// </summary>
		private int _activeEncounterIdx = -1;

		[SerializableMember(SerializationTarget.Networking)]
		public Map_MDD Map { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		private global::System.Collections.Generic.List<EncounterLayer_MDD> SerializedEncounters
		{
			get
			{
				return this._encounters;
			}
			set
			{
				this._encounters = value;
			}
		}

		public bool HasActiveEncounter
		{
			get
			{
				return this._activeEncounterIdx >= 0 && this._activeEncounterIdx < this._encounters.Count;
			}
		}

		public EncounterLayer_MDD ActiveEncounter
		{
			get
			{
				if (this._activeEncounterIdx < 0 || this._activeEncounterIdx >= this._encounters.Count)
				{
					return null;
				}
				return this._encounters[this._activeEncounterIdx];
			}
			set
			{
				// IndexOf finds the first equal entry; a value not in the list, or null, sets the
				// index to -1.
				this._activeEncounterIdx = ((value != null) ? this._encounters.IndexOf(value) : -1);
			}
		}

		public EncounterLayer_MDD[] Encounters
		{
			get
			{
				// Returns a copy, so changing the array does not change the stored list.
				return this._encounters.ToArray();
			}
		}

		public MapAndEncounters()
		{
			this._encounters = new global::System.Collections.Generic.List<EncounterLayer_MDD>();
		}

		public MapAndEncounters(Map_MDD map)
		{
			this.Map = map;
			this._encounters = new global::System.Collections.Generic.List<EncounterLayer_MDD>();
		}

		public string[] EncounterFriendlyNames()
		{
			return this._encounters.ConvertAll<string>(new global::System.Converter<EncounterLayer_MDD, string>((EncounterLayer_MDD x) => x.FriendlyName)).ToArray();
		}

		public string[] EncounterGUIDs()
		{
			return this._encounters.ConvertAll<string>(new global::System.Converter<EncounterLayer_MDD, string>((EncounterLayer_MDD x) => x.EncounterLayerGUID)).ToArray();
		}

		public void AddEncounter(EncounterLayer_MDD encounter)
		{
			this._encounters.Add(encounter);
		}
	}
}
