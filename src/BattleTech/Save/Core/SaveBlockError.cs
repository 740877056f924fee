/*
 * Names the outcomes of save block operations; NONE is 0, the default value.
 */
namespace BattleTech.Save.Core
{
	public enum SaveBlockError
	{
		NONE,
		INVALID_OPERATION,
		INVALID_TYPE,
		CORRUPT_FILE,
		INTERNAL_ERROR,
		NOT_A_BLOCK,
		NO_DATA_FOR_TARGET
	}
}
