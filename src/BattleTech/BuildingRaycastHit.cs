/*
 * Holds one building hit for a cell and writes or reads it through a SerializationStream as three
 * floats followed by the guid string.
 */
using System;
using fastJSON;
using ZENVORIA.Util;

namespace BattleTech
{
	[Serializable]
	public class BuildingRaycastHit : ISaveable
	{
		public bool enabled = true;
		private bool _hit;
        public float buildingHeight;
		private float buildingFloor;
		public float buildingSteepness;
		public string buildingGuid;
		public int hitIndex;

		[NonSerialized]
		[JsonIgnore]
		public ObstructionGameLogic obstructionGameLogic;

		/// <summary>
		/// Setting WasHit to false also zeroes height and steepness; setting it to true leaves them
		/// as they are.
		/// </summary>
		public bool WasHit {
		    get {return _hit; }
		    set {
		        _hit = value;
		        if (!_hit) {
		            buildingHeight = 0.0f;
		            buildingSteepness = 0.0f;
		        } 
		    }
		}

		/// <summary>
		/// Returns no flags while obstructionGameLogic is unset, which is the case after Load,
		/// because neither Load nor either serializer fills that field.
		/// </summary>
		public TerrainMaskFlags BuildingTerrainMask {
			get
			{
				if (this.obstructionGameLogic == null)
				{
					return TerrainMaskFlags.None;
				}
				return this.obstructionGameLogic.TerrainMask;
			}
		}

		public bool IsRealBuilding { get; internal set; }

		/// <summary>
		/// The byte count has to match what Save writes: three floats plus the storage size of the
		/// string.
		/// </summary>
		public int Size()
		{
			int size = 0;
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
			size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
			return size + ZENVORIA.Util.Serialization.StorageSpaceString(this.buildingGuid);
		}

		public bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// Load reads the same fields in this order; enabled, WasHit, hitIndex and IsRealBuilding
		/// are not stored.
		/// </summary>
		public void Save(SerializationStream stream)
		{
			stream.PutFloat(this.buildingHeight);
			stream.PutFloat(this.buildingFloor);
			stream.PutFloat(this.buildingSteepness);
			stream.PutString(this.buildingGuid);
		}

		public void Load(SerializationStream stream)
		{
			this.buildingHeight = stream.GetFloat();
			this.buildingFloor = stream.GetFloat();
			this.buildingSteepness = stream.GetFloat();
			this.buildingGuid = stream.GetString();
		}

		public void LoadComplete()
		{
		}
	}
}
