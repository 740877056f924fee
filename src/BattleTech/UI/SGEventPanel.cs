/*
 * Drives the modal popup for one simulation event. SetEvent fills in the title, time, art and one
 * response button per event option. A chosen option goes to the SimGameState, and the result set
 * it returns is shown in a results section until the player dismisses the panel. The state moves
 * from EVENT to RESULT, and resultPending blocks a second choice during the short delay before the
 * results appear. Option buttons come either from a serialized list that is reused in place or
 * from the DataManager pool, chosen once in Init, and ClearOptions returns them the same way.
 */
using Harmony;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using SVGImporter;
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Assetbundles;
using BattleTech.Data;
using BattleTech.StringInterpolation;
using BattleTech.UI.TMProWrapper;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI {
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_eventPopup-Widget")]
	public class SGEventPanel : UIModule {
		/// <summary>
		/// EVENT means the options are showing and a choice is awaited; RESULT means the outcome is
		/// showing and the next choice or keypress dismisses the panel.
		/// </summary>
		private enum CurPanelState { EVENT, RESULT };

		[SerializeField] private LocalizableText eventTypeHeader;
		[SerializeField] private LocalizableText eventTime;
		[SerializeField] private LocalizableText eventTitle;
		[SerializeField] private Image eventImage;
		[SerializeField] private GameObject fpCampaignBanner;
		[SerializeField] private GameObject eventOptionsSection;
		[SerializeField] private ScrollRect eventDescriptionScrollArea;
		[SerializeField] private LocalizableText eventDescription;
		[SerializeField] private RectTransform optionParent;
		[SerializeField] private GameObject invisibleButton;
		/// <summary>
		/// When this list is non-empty at Init, these buttons are used instead of pooled prefabs;
		/// buttons in use move from here into optionsList and are moved back by ClearOptions.
		/// </summary>
		[SerializeField] private List<SGEventOption> availableOptionButtons = new List<SGEventOption>();

		[SerializeField] private GameObject eventResultsSection;
		[SerializeField] private LocalizableText resultsCrumb;
		[SerializeField] private LocalizableText resultsTitle;
		[SerializeField] private LocalizableText resultsDescription;
		[SerializeField] private List<LocalizableText> resultTagList;

		[SerializeField] private List<Texture2D> TEMP_textures;

		private List<SGEventOption> optionsList = new List<SGEventOption>();
		private bool useExistingOptionButtons = false;

		private DataManager dm;

		private SimGameEventTracker tracker;
		/// <summary>
		/// Kept so Dismiss can hand it back through Sim.OnEventDismissed.
		/// </summary>
		private SimGameInterruptManager.EventPopupEntry thisEntry;

		private CurPanelState curState;
		/// <summary>
		/// Set by the first choice and reset only by SetEvent, so repeat clicks before the results
		/// appear are ignored.
		/// </summary>
		private bool resultPending;

		/// <summary>
		/// Pool key used both to instantiate option buttons and to return them in ClearOptions.
		/// </summary>
		private const string EVENT_OPTION = "uixPrfBttn_SIM_responseButton";

		public SimGameState Sim { get; private set; }

		/// <summary>
		/// Must run before SetEvent, which relies on dm, Sim and the button-source flag set here.
		/// </summary>
		public void Init(SimGameState sim) {
			dm = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
			base.Init();
			// Fixed from here on: later changes to the list's length, such as those ClearOptions
			// makes, don't switch the button source.
			useExistingOptionButtons = availableOptionButtons != null && availableOptionButtons.Count > 0;
			Sim = sim;
		}

		/// <summary>
		/// Returns every live option button to where it came from and hides all result lines,
		/// leaving the panel ready to be filled again.
		/// </summary>
		private void ClearOptions() {
			if (useExistingOptionButtons) {
				optionsList.ForEach((opt) => opt.gameObject.SetActive(false));
				// Reused buttons go back to the end of the list; SetEvent takes buttons from the
				// front.
				availableOptionButtons.AddRange(optionsList);
			} else {
				for (int i = 0; i < optionsList.Count; i++) {
					dm.PoolGameObject(EVENT_OPTION, optionsList[i].gameObject);
				}
			}
			optionsList.Clear();
			foreach (LocalizableText v in resultTagList) {
				v.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// ClearOptions runs before the base pooling so the buttons are returned, and the event art
		/// is dropped.
		/// </summary>
		public override void OnPooled() {
			ClearOptions();
			base.OnPooled();
			eventImage.sprite = null;
		}

		/// <summary>
		/// The tracker and entry are stored first because option selection and Dismiss use them;
		/// ClearOptions then removes any buttons left from a previous event.
		/// </summary>
		public void SetEvent(SimGameEventDef evt, EventScope scope, SimGameEventTracker tracker, SimGameInterruptManager.EventPopupEntry entry) {
			this.tracker = tracker;
			this.thisEntry = entry;
			ClearOptions();
			uiManager.SetFaderColor(uiManager.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot);
			gameObject.SetActive(true);
			eventOptionsSection.SetActive(true);
			eventResultsSection.SetActive(false);

			int numDaysPassed = UnityGameInstance.BattleTechGame.Simulation.DaysPassed;
			// Both values are one-based: with 15 days passed, week is 15/7+1 = 3 and day is 15%7+1
			// = 2, and with 0 days passed it is week 1, day 1.
			int week = (numDaysPassed / 7) + 1;
			int day = (numDaysPassed % 7) + 1;
			eventTime.SetText("Week {0} - Day {1}", new object[] { week, day });

			// The art arrives through OnEventSpriteReceived, possibly after the rest of the panel
			// has been filled.
			Sim.RequestItem<Sprite>(evt.Description.Icon, new Action<Sprite>(OnEventSpriteReceived), BattleTechResourceType.Sprite);

			string title = Interpolator.Interpolate(evt.Description.Name, Sim.Context, true);
			eventTitle.SetText(title);
			// The same interpolated title is put on the results section now, so it is already in
			// place when SetResultRoutine reveals that section.
			resultsTitle.SetText(title);

			string details = Interpolator.Interpolate(evt.Description.Details, Sim.Context, true);
			eventDescription.SetText(details);

			fpCampaignBanner.SetActive(evt.isFPCampaignEvent);

			// reportEntry may be null, hence the checks; each Push for an option is matched by a
			// Pop at the end of the same iteration.
			SimGameReport.ReportEntry reportEntry = tracker.GetReportEntry(SimGameLogLevel.VERBOSE);
			for (int i = 0; i < evt.Options.Length; i++) {
				SimGameEventOption simGameEventPopup_Option = evt.Options[i];
				if (reportEntry != null) reportEntry.Push("Event Option " + i + ": " + simGameEventPopup_Option.Description.Id);

				SGEventOption option = null;
				if (useExistingOptionButtons) {
					// Takes from the front, so the serialized list must hold at least as many
					// buttons as the event has options.
					option = availableOptionButtons[0];
					availableOptionButtons.Remove(option);
					var optGO = option.gameObject;
					// Sibling index i keeps the on-screen order the same as the order of
					// evt.Options.
					optGO.transform.SetSiblingIndex(i);
					optGO.SetActive(true);
				} else {
					GameObject gameObject = dm.PooledInstantiate(EVENT_OPTION, BattleTechResourceType.UIModulePrefabs, null, null, optionParent);
					gameObject.transform.SetParent(optionParent);
					option = gameObject.GetComponent<SGEventOption>();
				}

				option.Init(Sim, simGameEventPopup_Option);
				// Reused and pooled buttons may still carry a listener from an earlier event;
				// clearing first leaves exactly one call to OnOptionSelected per click.
				option.OptionSelected.RemoveAllListeners();
				option.OptionSelected.AddListener(OnOptionSelected);
				optionsList.Add(option);
				if (reportEntry != null) reportEntry.Pop();
			}
			curState = CurPanelState.EVENT;
			// Reset here so a new event accepts a choice even if the previous panel ended while a
			// result was pending.
			resultPending = false;

			WwiseManager.PostEvent(AudioEventList_ui.ui_sim_event_popup, WwiseManager.GlobalAudioObject, null, null);

			// The layout refresh is deferred to DelayForceRefresh, which runs once the new texts
			// and buttons are in place.
			ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.StartCoroutine(DelayForceRefresh());
		}

		/// <summary>
		/// Waits to the end of the frame, then rebuilds the layout and scrolls the description to
		/// its top (1 is the top of a Unity ScrollRect), so a long text doesn't leave the view
		/// scrolled down.
		/// </summary>
		private System.Collections.IEnumerator DelayForceRefresh() {
			yield return new WaitForEndOfFrame();
			ForceRefreshImmediate();
			eventDescriptionScrollArea.verticalNormalizedPosition = 1;
		}

		private void OnEventSpriteReceived(Sprite sprite) {
			// When no sprite comes back, one texture from TEMP_textures is picked with the
			// simulation's NetworkRandom and wrapped in a full-size sprite with a centred pivot.
			if (sprite == null) {
				// Only if the sprite is missing
				Texture2D texture2D = this.TEMP_textures[Sim.NetworkRandom.Int(0, this.TEMP_textures.Count)];
				sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
			}
			this.eventImage.sprite = sprite;
			eventImage.color = Color.white;
		}

		/// <summary>
		/// Runs as a coroutine on this panel, so the panel's GameObject must be active.
		/// </summary>
		public void SetResult(SimGameEventOption opt, SimGameEventResultSet set, List<TagSet> preAlteredTags) {
			StartCoroutine(SetResultRoutine(opt, set, preAlteredTags));
		}

		private System.Collections.IEnumerator SetResultRoutine(SimGameEventOption opt, SimGameEventResultSet set, List<TagSet> preAlteredTags) {
			// The option buttons stay on screen for 0.2 seconds, and resultPending covers clicks
			// during that time.
			yield return new WaitForSeconds(0.2f);

			curState = CurPanelState.RESULT;
			ClearOptions();
			eventOptionsSection.SetActive(false);
			eventResultsSection.SetActive(true);

			resultsCrumb.SetText(Interpolator.Interpolate(opt.Description.Name, Sim.Context, true));
			var context = this.Sim.Context;
			// Works on a copy so the tag trimming below doesn't change the set that was passed in;
			// the description text still comes from the original set.
			SimGameEventResultSet result = SimGameEventResultSet.MakeCopy(set);
			for (int i = 0; i < result.Results.Length; i++) {
				SimGameEventResult simGameEventResult = result.Results[i];
				// Results scoped to StarSystem or DeadMechWarrior are shown as they are. For the
				// rest, preAlteredTags[i] is the tag set before the option was applied, so the
				// list must have an entry at each such index.
				switch (simGameEventResult.Scope) {
					case EventScope.StarSystem:
					case EventScope.DeadMechWarrior:
						break;
					default:
						TagSet preAlteredTag = preAlteredTags[i];
						List<string> redundantAdds = new List<string>();
						List<string> redundantRemovals = new List<string>();
						// Drops adds of tags already held and removals of tags not held, so only
						// real changes are listed; for example, with {a} held before, AddedTags
						// {a, b} becomes {b} and RemovedTags {c} becomes empty.
						foreach (string tag in simGameEventResult.AddedTags) {
							if (preAlteredTag.Contains(tag)) {
								redundantAdds.Add(tag);
							}
						}
						foreach (string tag in simGameEventResult.RemovedTags) {
							if (!preAlteredTag.Contains(tag)) {
								redundantRemovals.Add(tag);
							}
						}
						if (redundantAdds.Count > 0) {
							simGameEventResult.AddedTags.RemoveRange(redundantAdds);
						}
						if (redundantRemovals.Count > 0) {
							simGameEventResult.RemovedTags.RemoveRange(redundantRemovals);
						}
						break;
				}
			}

			resultsDescription.SetText(Interpolator.Interpolate(set.Description.Details, context, true));
			// Each built entry fills the next result-line slot in order; with no entries, the
			// first slot shows a fixed no-consequences line instead.
			List<ResultDescriptionEntry> resultDescriptionEntries = Sim.BuildSimGameResults(result.Results, context, null, null);
			if (resultDescriptionEntries != null && resultDescriptionEntries.Count > 0) {
				for (int j = 0; j < resultDescriptionEntries.Count; j++) {
					LocalizableText tag = resultTagList[j];
					tag.SetText(resultDescriptionEntries[j].Text);
					tag.SetContextOverride(resultDescriptionEntries[j].Context);
					tag.gameObject.SetActive(true);
				}
			} else {
				LocalizableText tag = resultTagList[0];
				tag.SetText("No lasting consequences.");
				tag.gameObject.SetActive(true);
			}
			ForceRefreshImmediate();
		}

		/// <summary>
		/// In the EVENT state the first choice is applied through Sim.OnEventOptionSelected, which
		/// returns the result set and the tag sets used for trimming; in any other state a call
		/// dismisses the panel.
		/// </summary>
		public void OnOptionSelected(SimGameEventOption option) {
			if (curState == CurPanelState.EVENT) {
				if (resultPending) return;
				resultPending = true;
				List<TagSet> newTags;
				SimGameEventResultSet set = Sim.OnEventOptionSelected(option, tracker, out newTags);
				SetResult(option, set, newTags);
			} else {
				Dismiss();
			}
		}

		public void Dismiss() {
			gameObject.SetActive(false);
			Sim.OnEventDismissed(thisEntry);
		}

		public override bool HandleEscapeKeypress() {
			return HandleKeypress();
		}

		public override bool HandleEnterKeypress() {
			return HandleKeypress();
		}

		/// <summary>
		/// Enter and Escape only dismiss once the result is showing, but in both states the key is
		/// reported as handled by returning true.
		/// </summary>
		private bool HandleKeypress() {
			if (curState == CurPanelState.RESULT) {
				Dismiss();
			}
			return true;
		}

	}

}
