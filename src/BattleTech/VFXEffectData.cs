/*
 * Describes a visual effect to play: its name, where and how it attaches, whether it faces the
 * attacker, whether it plays once, and its duration. Save and Load use one fixed order (a string,
 * then a bool, an int, three bools and a float), and Size adds the matching storage widths. Any
 * new field must go into all three methods at the same position.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("VFXEffectData")]
	public class VFXEffectData : ISaveable
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public string vfxName;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool attachToImpactPoint;

		/// <summary>
		/// Stored as a plain int and written with PutInt, not as an enum name.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGame)]
		public int location;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool isAttached;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool facesAttacker;

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool isOneShot;

		[SerializableMember(SerializationTarget.SaveGame)]
		public float duration;

		public int Size()
		{
			return 0 + ZENVORIA.Util.Serialization.StorageSpaceString(vfxName) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
		}

		public bool ShouldSave()
		{
			return true;
		}

		public void Save(SerializationStream stream)
		{
			stream.PutString(vfxName);
			stream.PutBool(attachToImpactPoint);
			stream.PutInt(location);
			stream.PutBool(isAttached);
			stream.PutBool(facesAttacker);
			stream.PutBool(isOneShot);
			stream.PutFloat(duration);
		}

		public void Load(SerializationStream stream)
		{
			vfxName = stream.GetString();
			attachToImpactPoint = stream.GetBool();
			location = stream.GetInt();
			isAttached = stream.GetBool();
			facesAttacker = stream.GetBool();
			isOneShot = stream.GetBool();
			duration = stream.GetFloat();
		}

		public void LoadComplete()
		{
		}
	}
}
