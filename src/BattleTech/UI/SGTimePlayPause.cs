/*
 * Runs the sim game's play/pause time widget. SetTimeMoving fans each change of TimeMoving out to
 * audio, the navigation drawer, the toggle button, label text, play and pause icons, the
 * launch-contract button and the arrow animator. SetDay shows the week and day and lights day
 * pips, and event toasts go to the floaty stack. Init must run first because the other members use
 * the sim state it stores.
 */
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using InControl;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_TimeControl-Widget")]
	public class SGTimePlayPause : UIModule
	{
		public void Init(SimGameState sim)
		{
			base.Init();
			simState = sim;
			eventFloatyToasts.Init();
			AnimationManager.Init(sim);
			theButton.SetAlwaysAllowToggle(true);
		}

		private void Start()
		{
			TimeMoving = false;
		}

		public void UpdateAnimation(float ElapsedTime)
		{
			AnimationManager.UpdateAnimation(ElapsedTime);
		}

		private void UpdateText()
		{
			if (TimeMoving)
			{
				textField.SetText("Timeline Advancing", new object[0]);
				return;
			}
			textField.SetText("Timeline PAUSED", new object[0]);
		}

		/// <summary>
		/// Escape pauses time and opens the options menu, always reporting the key as handled.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			SetTimeMoving(false, true);
			LazySingletonBehavior<UIManager>.Instance.GetFirstModule<SGOptionsMenuWidget>().ShowOptionsMenu();
			return true;
		}

		public override bool HandleEnterKeypress()
		{
			return ClickButtonIfVisible(LaunchContractButton.GetComponentInChildren<ZENVORIAButton>());
		}

		public override void ReceiveButtonPress(string button)
		{
			if (button != null)
			{
				// LaunchContract prepares the breadcrumb for the active travel contract and hides
				// its button; ToggleTime flips time; null and any other name go to the base
				// handler.
				if (!(button == "LaunchContract"))
				{
					if (button == "ToggleTime")
					{
						ToggleTime();
						return;
					}
				}
				else
				{
					simState.PrepareBreadcrumb(simState.ActiveTravelContract);
					LaunchContractButton.gameObject.SetActive(false);
					return;
				}
			}
			base.ReceiveButtonPress(button);
		}

		public void ToggleTime()
		{
			SetTimeMoving(!TimeMoving, true);
		}

		public void AddEventToast(Localize.Text text)
		{
			eventFloatyToasts.AddFloatieToQueue(text, FloatieMessage.MessageNature.Neutral);
		}

		public void SetTimeMoving(bool isPlaying, bool updateMusic = true)
		{
			// Returning on an unchanged value keeps the audio triggers and tweens below from being
			// posted again for a repeated request.
			if (isPlaying == TimeMoving)
			{
				return;
			}
			TimeMoving = isPlaying;
			// Audio, the nav drawer and the toggle state change only while the current room is the
			// ship; label, icons, launch button and animation update in every room.
			if (simState.CurRoomState == DropshipLocation.SHIP)
			{
				simState.RoomManager.SetNavDrawerCollapsed(isPlaying);
				if (isPlaying)
				{
					WwiseManager.PostTrigger<AudioTriggerList>(AudioTriggerList.Argo_TimeAdvancing, WwiseManager.MusicAudioObject);
					if (updateMusic)
					{
						// While the travel manager's post-transition state is WARMING_ENGINES the
						// jump_travel music switch is used instead of the time-advancing one.
						if (simState.TravelManager.PostTransitionState == SimGameTravelStatus.WARMING_ENGINES)
						{
							AudioEventManager.SetMusicState(AudioState_Music_State.Sim_Game, AudioSwitch_Mission_Status.jump_travel, AudioState_Player_State.alive, false);
						}
						else
						{
							AudioEventManager.SetMusicState(AudioState_Music_State.Sim_Game, AudioSwitch_Mission_Status.Argo_TimeAdvancing, AudioState_Player_State.alive, false);
						}
					}
					WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_sim_travel_loop_play, WwiseManager.GlobalAudioObject, null, null);
					theButton.SetState(ButtonState.Selected, false);
				}
				else
				{
					if (updateMusic)
					{
						AudioEventManager.SetMusicState(AudioState_Music_State.Sim_Game, AudioSwitch_Mission_Status.argo, AudioState_Player_State.alive, false);
					}
					WwiseManager.PostTrigger<AudioTriggerList>(AudioTriggerList.Argo_TimePaused, WwiseManager.MusicAudioObject);
					WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_sim_travel_loop_stop, WwiseManager.GlobalAudioObject, null, null);
					theButton.SetState(ButtonState.Enabled, false);
				}
			}
			UpdateText();
			UpdateLaunchContractButton();
			// While time moves only the pause icon is shown; while paused only the play icon.
			if (TimeMoving)
			{
				PlayImage.gameObject.SetActive(false);
				PauseImage.gameObject.SetActive(true);
			}
			else
			{
				PlayImage.gameObject.SetActive(true);
				PauseImage.gameObject.SetActive(false);
			}
			AnimationManager.AnimationMoving(TimeMoving);
		}

		public void UpdateLaunchContractButton()
		{
			// Shown only while paused with a travel contract whose target system is the current
			// system and the travel state IN_SYSTEM; CheckForLaunchVisbility applies the same
			// test.
			LaunchContractButton.SetActive(!TimeMoving && simState.HasTravelContract && simState.CurSystem.ID == simState.ActiveTravelContract.TargetSystem && simState.TravelState == SimGameTravelStatus.IN_SYSTEM);
		}

		public void CheckForLaunchVisbility()
		{
			if (TimeMoving)
			{
				LaunchContractButton.SetActive(false);
				return;
			}
			LaunchContractButton.SetActive(simState.HasTravelContract && simState.CurSystem.ID == simState.ActiveTravelContract.TargetSystem && simState.TravelState == SimGameTravelStatus.IN_SYSTEM);
		}

		public void SetDay(int daysPassed)
		{
			// daysPassed counts from zero: 9 gives week 2, day 3, so pips 0 to 2 fade in and pips
			// 3 to 6 fade out; DayPips needs at least seven entries.
			int week = daysPassed / 7 + 1;
			int day = daysPassed % 7 + 1;
			timePassedText.SetText("Week {0}  Day {1}", new object[]
			{
				week,
				day
			});
			WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_sim_travel_ping_play, WwiseManager.GlobalAudioObject, null, null);
			for (int i = 0; i < 7; i++)
			{
				if (i < day)
				{
					DayPips[i].DOPlayForwardById("fadeIn");
				}
				else
				{
					DayPips[i].DOPlayBackwardsById("fadeIn");
				}
			}
			CheckForLaunchVisbility();
		}

		[SerializeField]
		private HBSDOTweenToggle theButton;

		[SerializeField]
		private LocalizableText textField;

		[SerializeField]
		private SGTimeFloatyStack eventFloatyToasts;

		[SerializeField]
		private LocalizableText timePassedText;

		[SerializeField]
		private UIColorRefTracker ButtonBGColor;

		[SerializeField]
		private DOTweenAnimation PlayImage;

		[SerializeField]
		private DOTweenAnimation PauseImage;

		[SerializeField]
		private List<DOTweenAnimation> DayPips;

		[SerializeField]
		private DOTweenAnimation RightSideDiamondAnim;

		[SerializeField]
		private DOTweenAnimation LeftSideDiamondAnim;

		[SerializeField]
		private GameObject LaunchContractButton;

		[SerializeField]
		private SGTimeGreebleAnimator AnimationManager;

		private SimGameState simState;

		public bool TimeMoving;
	}
}
