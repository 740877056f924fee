/*
 * Binds a debug script command that opens the RectSizeTests UI module.
 */
namespace BattleTech.UI
{
	[ZENVORIA.Scripting.Attributes.ScriptBinding("dbg")]
	public static class RectSizeTestsHelper
	{
		[ZENVORIA.Scripting.Attributes.ScriptBinding("rect_size_tests")]
		public static void Show()
		{
			ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<RectSizeTests>("");
		}
	}
}
