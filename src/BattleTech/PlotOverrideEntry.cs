/*
 * Stores a plot name and plot variant for the save game; ShouldSave always returns true, and Size
 * sums the storage space of the two strings.
 */
using System;
using ZENVORIA.Util;
using BattleTech.Serialization;

namespace BattleTech
{
	[Serializable]
	[SerializableContract("PlotOverrideEntry")]
	public class PlotOverrideEntry : ISaveable
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public string plotName;

		[SerializableMember(SerializationTarget.SaveGame)]
		public string plotVariant;

		public bool ShouldSave()
		{
			return true;
		}

		public int Size()
		{
			return 0 + ZENVORIA.Util.Serialization.StorageSpaceString(plotName) + ZENVORIA.Util.Serialization.StorageSpaceString(plotVariant);
		}

		public void Save(SerializationStream stream)
		{
			// Load reads the strings back in this same order, so the two methods must change
			// together.
			stream.PutString(plotName);
			stream.PutString(plotVariant);
		}

		public void Load(SerializationStream stream)
		{
			plotName = stream.GetString();
			plotVariant = stream.GetString();
		}

		public void LoadComplete()
		{
		}
	}
}
