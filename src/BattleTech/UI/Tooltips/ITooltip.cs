/*
 * Tooltip with a settable 64-bit unsigned ID.
 */
namespace BattleTech.UI.Tooltips
{
	public interface ITooltip
	{
		ulong ID { get; set; }
	}
}
