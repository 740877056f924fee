/*
 * Profile kinds, Online or Local, tagged with the serialization name "Profile Type".
 */
using BattleTech.Serialization;

namespace BattleTech.Save.Profiles
{
	[SerializableEnum("Profile Type")]
	public enum ProfileType
	{
		Online,
		Local
	}
}
