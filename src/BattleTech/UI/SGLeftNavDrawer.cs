/*
 * Left navigation drawer. It initialises its navigation widget, registers that widget with the
 * room manager and keeps a collapsed flag that its toggle button shows. SetCollapsed sets the flag
 * from outside, and the "CollapseDrawer" press flips it.
 */
using UnityEngine;

namespace BattleTech.UI;

[UIModule.PrefabNameAttr("uixPrfIndc_SIM_leftNavDrawer")]
public class SGLeftNavDrawer : UIModule
{
	[SerializeField]
	private SGNavigationWidgetLeft theLeftNav;

	[SerializeField]
	private HBSDOTweenToggle collapseButton;

	private SimGameState simState;

	private bool bIsCollapsed;

	public void Init(SimGameState theSim, SGRoomManager theManager)
	{
		// The base UIModule Init runs before anything else is set.
		Init();
		simState = theSim;
		theLeftNav.Init(theSim, theManager);
		theManager.SetLeftNavWidget(theLeftNav);
		bIsCollapsed = false;
	}

	public void SetCollapsed(bool isCollapsed)
	{
		bIsCollapsed = isCollapsed;
		if (isCollapsed)
		{
			collapseButton.SetState(ButtonState.Selected);
		}
		else
		{
			WwiseManager.PostEvent(AudioEventList_ui.ui_sim_menu_appear, WwiseManager.GlobalAudioObject);
			collapseButton.SetState(ButtonState.Enabled);
		}
	}

	/// <summary>
	/// Opening by this press also stops moving time, which SetCollapsed(false) does not do; both
	/// play the menu-appear sound. Every press, matched or not, is passed on to the base class.
	/// </summary>
	public override void ReceiveButtonPress(string buttonName)
	{
		if (buttonName == "CollapseDrawer")
		{
			bIsCollapsed = !bIsCollapsed;
			if (bIsCollapsed)
			{
				collapseButton.SetState(ButtonState.Selected);
			}
			else
			{
				if (simState.TimeMoving)
				{
					simState.SetTimeMoving(value: false);
				}
				WwiseManager.PostEvent(AudioEventList_ui.ui_sim_menu_appear, WwiseManager.GlobalAudioObject);
				collapseButton.SetState(ButtonState.Enabled);
			}
		}
		base.ReceiveButtonPress(buttonName);
	}

	public override void OnPooled()
	{
		base.OnPooled();
	}
}
