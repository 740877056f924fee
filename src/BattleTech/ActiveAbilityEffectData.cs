/*
 * Holds the name of an active ability for save games, written and read as a single string so that
 * Size, Save and Load stay in step.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("ActiveAbilityEffectData")]
	public class ActiveAbilityEffectData : ISaveable
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public string abilityName;

		public ActiveAbilityEffectData()
		{
		}

		public ActiveAbilityEffectData(string abilityName)
		{
			this.abilityName = abilityName;
		}

		public int Size()
		{
			// The size is only the storage for that string, matching the single PutString call in
			// Save.
			return 0 + ZENVORIA.Util.Serialization.StorageSpaceString(abilityName);
		}

		public bool ShouldSave()
		{
			return true;
		}

		public void Save(SerializationStream stream)
		{
			stream.PutString(abilityName);
		}

		public void Load(SerializationStream stream)
		{
			abilityName = stream.GetString();
		}

		public void LoadComplete()
		{
		}
	}
}
