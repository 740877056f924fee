/*
 * Shows at most one of three flashpoint buttons for a chosen flashpoint and forwards button
 * presses to callbacks that the owner supplies. Init must run first. It stores the sim state and
 * both callbacks, then hides and disables every button. RefreshFlashpointButtons picks the button
 * to show and stores the flashpoint, so that OnReceiveButtonPress can pass that flashpoint to the
 * matching callback. Only the "InProgress" and "Flashpoint" press names reach a callback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI;

public class SGFlashpointButtonController : MonoBehaviour
{
	[SerializeField]
	private GameObject flashpointButtonObject;

	[SerializeField]
	private HBSDOTweenButton flashpointButton;

	[SerializeField]
	private GameObject flashpointInProgressButtonObject;

	[SerializeField]
	private HBSDOTweenButton flashpointInProgressButton;

	[SerializeField]
	private GameObject flashpointCampaignButtonObject;

	[SerializeField]
	private HBSDOTweenButton flashpointCampaignButton;

	/// <summary>
	/// Set by the last RefreshFlashpointButtons call and handed to both callbacks; a press before
	/// any refresh passes null.
	/// </summary>
	private Flashpoint theFlashpoint;

	private SimGameState theSim;

	private StarSystem theSystem;

	/// <summary>
	/// Set once in Init; a null callback makes the matching press do nothing.
	/// </summary>
	private UnityAction<Flashpoint> FlashpointBeginButtonResponse;

	private UnityAction<Flashpoint> FlashpointInProgressButtonResponse;

	public void Init(SimGameState sim, UnityAction<Flashpoint> FlashpointBeginCallback, UnityAction<Flashpoint> FlashpointInProgressCallback)
	{
		theSim = sim;
		FlashpointBeginButtonResponse = FlashpointBeginCallback;
		FlashpointInProgressButtonResponse = FlashpointInProgressCallback;
		flashpointButton.SetState(ButtonState.Disabled);
		flashpointButtonObject.SetActive(value: false);
		flashpointInProgressButton.SetState(ButtonState.Disabled);
		flashpointInProgressButtonObject.SetActive(value: false);
		flashpointCampaignButton.SetState(ButtonState.Disabled);
		flashpointCampaignButtonObject.SetActive(value: false);
	}

	/// <summary>
	/// A null flashpoint hides everything. The sim's active flashpoint shows the in-progress
	/// button, a flashpoint whose Def has isHeavyMetalCampaign shows the campaign button, and any
	/// other shows the begin button. The active check runs first, so an active campaign flashpoint
	/// gets the in-progress button.
	/// </summary>
	public void RefreshFlashpointButtons(Flashpoint FP, StarSystem system)
	{
		theFlashpoint = FP;
		theSystem = system;
		if (FP == null)
		{
			flashpointButton.SetState(ButtonState.Disabled);
			flashpointButtonObject.SetActive(value: false);
			flashpointInProgressButton.SetState(ButtonState.Disabled);
			flashpointInProgressButtonObject.SetActive(value: false);
			flashpointCampaignButton.SetState(ButtonState.Disabled);
			flashpointCampaignButtonObject.SetActive(value: false);
			return;
		}
		// Reads theSim, so Init must have run before any non-null refresh.
		if (FP == theSim.ActiveFlashpoint)
		{
			flashpointInProgressButtonObject.SetActive(value: true);
			flashpointInProgressButton.SetState(ButtonState.Enabled);
			flashpointButtonObject.SetActive(value: false);
			flashpointButton.SetState(ButtonState.Disabled);
			flashpointCampaignButtonObject.SetActive(value: false);
			flashpointCampaignButton.SetState(ButtonState.Enabled);
			return;
		}
		if (FP.Def.isHeavyMetalCampaign)
		{
			flashpointCampaignButtonObject.SetActive(value: true);
			flashpointCampaignButton.SetState(ButtonState.Enabled);
			flashpointInProgressButtonObject.SetActive(value: false);
			flashpointInProgressButton.SetState(ButtonState.Disabled);
			flashpointButtonObject.SetActive(value: false);
			flashpointButton.SetState(ButtonState.Disabled);
			return;
		}
		flashpointButtonObject.SetActive(value: true);
		flashpointButton.SetState(ButtonState.Enabled);
		flashpointInProgressButtonObject.SetActive(value: false);
		flashpointInProgressButton.SetState(ButtonState.Disabled);
		flashpointCampaignButtonObject.SetActive(value: false);
		flashpointCampaignButton.SetState(ButtonState.Enabled);
	}

	/// <summary>
	/// Names are matched exactly. Any other string, including a campaign button press, is ignored.
	/// </summary>
	public void OnReceiveButtonPress(string button)
	{
		if (button == "InProgress")
		{
			if (FlashpointInProgressButtonResponse != null)
			{
				FlashpointInProgressButtonResponse(theFlashpoint);
			}
		}
		else if (button == "Flashpoint" && FlashpointBeginButtonResponse != null)
		{
			FlashpointBeginButtonResponse(theFlashpoint);
		}
	}
}
