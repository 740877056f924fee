namespace BattleTech.UI
{
	/// <summary>
	/// The four canvases UIManager keeps modules under: screens, in-world markers, debug panels and
	/// popups.
	/// </summary>
	public enum UIManagerRootType
	{
		UIRoot,
		InWorldRoot,
		DebugRoot,
		PopupRoot
	}
}
