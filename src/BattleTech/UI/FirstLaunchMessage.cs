/*
 * Shows a first-launch message panel. Close and Activate both mark the message as done through
 * FirstRun and then pool the panel, and Activate also opens the profile switch popup first. Escape
 * acts as Close and Enter acts as Activate.
 */
using ZENVORIA;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_firstLaunchMessage")]
	public class FirstLaunchMessage : UIModule
	{
		public override void Init()
		{
			base.Init();

			ForceRefreshImmediate();
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			if (button == "Close")
			{
				FirstRun.FirstLaunchMessageRunComplete(true);
				Pool();
			}
			else if (button == "Activate")
			{
				FirstRun.FirstLaunchMessageRunComplete(true);
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ProfileSwitchPopup>();
				Pool();
			}
		}

		public override bool HandleEscapeKeypress()
		{
			ReceiveButtonPress("Close");
			return true;
		}

		public override bool HandleEnterKeypress()
		{
			ReceiveButtonPress("Activate");
			return true;
		}
	}
}
