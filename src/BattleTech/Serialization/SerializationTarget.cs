/*
 * Flag targets: All is 0xF, Persistence is SaveGame|Exported, and SaveGameAndMetaData is
 * SaveGame|MetaData.
 */
using System;

namespace BattleTech.Serialization
{
	[Flags]
	public enum SerializationTarget
	{
		Networking = 1,
		SaveGame = 2,
		Exported = 4,
		MetaData = 8,
		All = 0xF,
		Persistence = 0x6,
		SaveGameAndMetaData = 0xA
	}
}
