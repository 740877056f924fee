/*
 * NOT_SET is -1, so the default value 0 is Wipe, not NOT_SET.
 */
namespace BattleTech
{
	public enum HoudiniDestructionType
	{
		NOT_SET = -1,
		Wipe,
		VAT,
		VertexParticle
	}
}
