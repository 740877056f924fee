/*
 * Two animation styles, where Angled is 0 and so is the default value.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("DropshipAnimationStyle")]
	public enum DropshipAnimationStyle
	{
		Angled,
		Vertical
	}
}
