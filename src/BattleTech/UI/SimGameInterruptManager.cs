/*
 * Runs a prioritised queue of simulation-game interruptions (popups, notifications, conversations,
 * end screens, autosaves and background checks) and shows them one at a time. Callers build an
 * Entry subclass through a Queue method, and AddInterrupt filters, numbers and sorts it, and may
 * display it at once. DisplayIfAvailable moves the front entry into curPopup, manages the shared
 * popup fader and calls Render. Each entry must eventually call Close, which reports to
 * PopupClosed; that clears curPopup, adjusts the fader and displays the next entry. When the queue
 * runs dry after a visible entry was shown, onActiveInterruptQueueComplete fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Save;
using SaveGameStructure = BattleTech.Save.SaveGameStructure;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech.UI
{
	public class SimGameInterruptManager
	{
		/// <summary>
		/// Values double as priorities: AddInterrupt sorts ascending by them and GetHighestPriority
		/// picks the smallest, so LossPopup (1) goes ahead of GenericPopup (2), and AutoSave (99)
		/// sorts after every other type.
		/// </summary>
		public enum InterruptType
		{
			Unknown,
			LossPopup,
			GenericPopup,
			PauseNotification,
			MechPlacementPopup,
			EventTest,
			EventPopup,
			WinPopup,
			FinancialReport,
			Conversation,
			TravelContractNotification,
			HeavyMetalFreeContentPopup,
			HeavyMetalLootPopup,
			CareerModeEndScreen,
			RewardsPopup,
			FlashpointEndScreen,
			FlashpointsExistNotification,
			FlashpointEnteredSystemNotification,
			FlashpointMilestoneCheck,
			NewStarmapTechNotification,
			MechwarriorHasDiedNotification,
			AutoSave = 99
		}

		/// <summary>
		/// Entries should include all the data necessary to render the entry, in their parameters list.
		/// They should also add any callbacks necessary to complete the requested action,
		/// and call Close() when they've completed the action.
		/// </summary>
		public abstract class Entry
		{
			/// <summary>
			/// Used for sorting, for the uniqueness check in CanAddEntry and by
			/// ContainsPopupOfType; each subclass constructor sets it.
			/// </summary>
			public InterruptType type;
			/// <summary>
			/// Set by InitAndAddToPopups when the entry is queued; Render and Close dereference it,
			/// so an entry must go through AddInterrupt before it is displayed or closed.
			/// </summary>
			public SimGameInterruptManager manager;
			/// <summary>
			/// Null means the manager's default backfill; InitAndAddToPopups fills it in only for
			/// entries whose NeedsFader is true, keeping any colour a subclass set first.
			/// </summary>
			public UIColorRef? fadeColor;
			public bool isBlocking;
			/// <summary>
			/// Assigned from an increasing counter at queue time and used as the sort tie-breaker,
			/// so entries of the same type show in the order they were added.
			/// </summary>
			public int uid;
			/// <summary>
			/// Extra entries queued right after this one; each override here builds fresh SaveEntry
			/// objects on every read.
			/// </summary>
			public virtual Entry[] SideEffectEntries => emptyList;

			private Entry[] emptyList = new Entry[] { };
			public bool Closing { get; private set; }
			public bool Closed { get; private set; }
			public List<object> parameters = new List<object>();

			/// <summary>
			/// Closing stays true while the action runs, so the manager's IsClosing reports it. An
			/// exception from the action is logged and swallowed so that Close still runs and the
			/// queue keeps moving.
			/// </summary>
			protected void CallThenClose(Action closingAction)
			{
				Closing = true;
				if (closingAction != null)
				{
					try
					{
						closingAction();
					}
					catch (Exception e)
					{
						logger.LogError("Closing action threw an exception!");
						logger.LogError(e);
					}
				}

				Close();
			}

			/// <summary>
			/// Marks the entry closed and hands control back to the manager, which may render the
			/// next queued entry before this call returns.
			/// </summary>
			protected void Close()
			{
				Closing = false;
				Closed = true;
				manager.PopupClosed(this);
			}

			public abstract void Render();

			/// <summary>
			/// True means at most one entry of this type may wait in the queue at a time; see
			/// CanAddEntry.
			/// </summary>
			public abstract bool IsUnique();

			public abstract bool NeedsFader();

			/// <summary>
			/// Feeds the manager's record of whether the queue showed anything on screen, which
			/// gates onActiveInterruptQueueComplete.
			/// </summary>
			public abstract bool IsVisible();
		}

		/// <summary>
		/// An invisible, unique entry that writes the game save when its turn comes and closes at
		/// once.
		/// </summary>
		public class SaveEntry : Entry
		{
			public SaveGameStructure.SaveReason SaveReason { get; private set; }

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return false;
			}

			public override bool IsVisible()
			{
				return false;
			}

			/// <summary>
			/// A quarterly-report save replaces any other pending save, but nothing replaces a
			/// quarterly-report save. For example, a pending SIM_GAME_EVENT_RESOLVED save is
			/// dropped when a quarterly one arrives, while the reverse arrival is rejected.
			/// </summary>
			public bool ShouldOverwriteOther(SaveEntry other)
			{
				return SaveReason == SaveGameStructure.SaveReason.SIM_GAME_QUARTERLY_REPORT &&
				       other.SaveReason != SaveGameStructure.SaveReason.SIM_GAME_QUARTERLY_REPORT;
			}

			public SaveEntry(SaveGameStructure.SaveReason saveReason)
			{
				SimGameState.logger.Log("SaveEntry Created");
				// Every save entry shares the AutoSave type, so it sorts behind all other
				// interrupts and the uniqueness check treats all saves as one type.
				this.type = InterruptType.AutoSave;
				SaveReason = saveReason;
			}

			/// <summary>
			/// Saves first and then closes, so the next entry is shown only after Save has
			/// returned.
			/// </summary>
			public override void Render()
			{
				SimGameState.logger.Log("SaveEntry Processing");
				UnityGameInstance.BattleTechGame.Save(SaveReason);
				Close();
			}
		}

		/// <summary>
		/// parameters[0] = title
		/// parameters[1] = body
		/// parameters[2+] = GenericPopupButtonSettings
		/// </summary>
		public class GenericPopupEntry : Entry
		{
			/// <summary>
			/// Render builds its buttons from this list, not from parameters.
			/// </summary>
			List<GenericPopupButtonSettings> ButtonSettings = new List<GenericPopupButtonSettings>();

			public GenericPopupEntry(string title, string body, bool defaultButton, params GenericPopupButtonSettings[] buttons)
			{
				this.type = InterruptType.GenericPopup;
				// Explicit buttons take precedence over the default Confirm button. With neither,
				// the popup gets no buttons from this constructor, though AddButton can add some
				// later.
				parameters = new List<object>();
				parameters.Add(title);
				parameters.Add(body);

				if (buttons != null && buttons.Length > 0)
				{
					parameters.AddRange(buttons);
					ButtonSettings.AddRange(buttons);
				}
				else if (defaultButton)
				{
					GenericPopupButtonSettings confirm = new GenericPopupButtonSettings
					{
						CloseOnPress = true,
						Content = "Confirm",
					};
					var list = new GenericPopupButtonSettings[] {confirm};

					// The default button goes into parameters as a single array element, not as
					// separate entries as the explicit buttons do.
					parameters.Add(list);
					ButtonSettings.AddRange(list);
				}

				// Each button's handler is replaced with a wrapper that runs the original and then
				// closes the entry. The settings are objects, so the caller's instances are
				// changed in place. A new local is taken per iteration so that each wrapper keeps
				// its own original handler.
				foreach (var buttonSetting in ButtonSettings)
				{
					var oldOnPress = buttonSetting.OnPress;
					buttonSetting.OnPress = () => CallThenClose(oldOnPress);
				}
			}

			/// <summary>
			/// Returns this so calls can be chained. A button whose Content matches an existing one
			/// is logged and ignored, so labels stay distinct within a popup.
			/// </summary>
			public GenericPopupEntry AddButton(string content, Action onPress = null, bool closeOnPress = true, InControl.PlayerAction hotkey = null)
			{
				GenericPopupButtonSettings gbs = new GenericPopupButtonSettings()
				{
					Content = content,
					OnPress = () => CallThenClose(onPress),
					CloseOnPress = closeOnPress,
					HotKey = hotkey
				};

				if (ButtonSettings.Any(b => b.Content.Equals(content)))
				{
					logger.LogError(string.Format("Attempted to add button '{0}' to popup '{1}' but a button with that content already exists.", content, parameters.Count > 0 ? parameters[0] : null));
					return this;
				}

				ButtonSettings.Add(gbs);
				parameters.Add(gbs);
				return this;
			}

			public override void Render()
			{
				var builder = GenericPopupBuilder.Create((string) parameters[0], (string) parameters[1]);
				foreach (var bs in ButtonSettings)
				{
					builder.AddButton(bs.Content, bs.OnPress, bs.CloseOnPress, bs.HotKey);
				}

				builder.Render();
			}


			public override bool IsUnique()
			{
				return false;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}

		/// <summary>
		/// parameters[0] = title
		/// parameters[1] = message
		/// parameters[2] = image
		/// parameters[3] = audioEvent
		/// parameters[4] = Action
		/// parameters[5] = button text
		/// parameters[6] = action
		/// parameters[7] = button text
		/// </summary>
		public class PauseNotificationEntry : Entry
		{
			/// <summary>
			/// Builds the eight-slot parameter list that Render casts back by position, so this
			/// order and Render's casts must change together.
			/// </summary>
			public PauseNotificationEntry(InterruptType interruptType, string title, string message, Sprite image, string audioEvent, Action primaryAction = null, string primaryButtonText = "Continue", Action secondaryAction = null, string secondaryButtonText = null)
			{
				this.type = interruptType;
				parameters = new List<object>();
				parameters.Add(title);
				parameters.Add(message);
				parameters.Add(image);
				parameters.Add(audioEvent);
				// The primary button always gets a wrapper, even when primaryAction is null;
				// pressing it then just closes the entry.
				Action func = () => CallThenClose(primaryAction);
				parameters.Add(func);
				parameters.Add(primaryButtonText);

				// A secondary wrapper is made when either an action or a label is given. For
				// example, a null action with the label "Cancel" yields a wrapper that only closes
				// the entry. With neither, null is passed.
				func = secondaryAction != null || !string.IsNullOrEmpty(secondaryButtonText) ? () => CallThenClose(secondaryAction) : null;
				parameters.Add(func);
				parameters.Add(secondaryButtonText);
			}

			public override void Render()
			{
				var p = parameters;
				// Pauses simulation time before showing the notification; several other visible
				// entries do the same.
				manager.simState.StopPlayMode();
				PauseNotification.Show((string) p[0], (string) p[1], (Sprite) p[2], (string) p[3], false, (Action) p[4],
					(string) p[5], (Action) p[6], (string) p[7]);
			}

			public override bool IsUnique()
			{
				return false;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}

		/// <summary>
		/// param[0] = Collection ID
		/// </summary>
		public class RewardsPopupEntry : Entry
		{
			public RewardsPopupEntry(string itemCollectionID)
			{
				this.type = InterruptType.RewardsPopup;
				parameters.Add(itemCollectionID);
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				string itemCollectionID = parameters[0] as string;
				// The popup calls Complete when it is done, which closes this entry.
				RewardsPopup.Show(manager.simState, itemCollectionID, 0, Complete);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		/// <summary>
		/// Hidden, unique entry that runs an event attempt in its queue slot and closes
		/// immediately, so the attempt happens only once earlier-sorted interrupts have finished.
		/// </summary>
		public class EventTestEntry : Entry
		{
			public EventTestEntry()
			{
				this.type = InterruptType.EventTest;
			}

			public override void Render()
			{
				manager.simState.AttemptEvents(true, false);
				Close();
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return false;
			}

			public override bool IsVisible()
			{
				return false;
			}
		}

		//param[0] = eventdef
		//param[1] = eventscope
		//param[2] = eventtracker
		public class EventPopupEntry : Entry
		{
			/// <summary>
			/// Resolving an event also queues an event-resolved save. Saves sort last, so it runs
			/// after the other interrupts that are queued.
			/// </summary>
			public override Entry[] SideEffectEntries =>
				new[] {new SaveEntry(SaveGameStructure.SaveReason.SIM_GAME_EVENT_RESOLVED)};

			public EventPopupEntry(SimGameEventDef evt, EventScope scope, SimGameEventTracker tracker)
			{
				this.type = InterruptType.EventPopup;
				parameters.Add(evt);
				parameters.Add(scope);
				parameters.Add(tracker);
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				// Passes the entry itself along with the event data; this Render never calls
				// Close.
				manager.simState.RoomManager.ShipRoom.SetPopupEvent((SimGameEventDef) parameters[0],
					(EventScope) parameters[1],
					(SimGameEventTracker) parameters[2], this);
			}

			public override bool IsUnique()
			{
				return false;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}

		public class FlashpointMilestoneCheckEntry : Entry
		{
			public FlashpointMilestoneCheckEntry()
			{
				this.type = InterruptType.FlashpointMilestoneCheck;
			}

			/// <summary>
			/// Runs the milestone check in queue order and closes at once; the check may queue
			/// further interrupts while this entry is still current.
			/// </summary>
			public override void Render()
			{
				manager.simState.FlashpointMilestoneCheck(true);
				Close();
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return false;
			}

			public override bool IsVisible()
			{
				return false;
			}
		}

		/// <summary>
		/// param 0 = Flashpoint fp
		/// param 1 = RewardsCollectionID
		/// param 2 = EventResults
		/// </summary>
		public class FlashpointEndScreenEntry : Entry
		{
			public FlashpointEndScreenEntry(Flashpoint flashpoint, string overrideCollectionID,
				SimGameEventResult[] eventResults)
			{
				this.type = InterruptType.FlashpointEndScreen;
				parameters.Add(flashpoint);
				parameters.Add(overrideCollectionID);
				parameters.Add(eventResults);
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				Flashpoint flashpoint = parameters[0] as Flashpoint;
				string overrideCollectionID = parameters[1] as string;
				SimGameEventResult[] eventResults = parameters[2] as SimGameEventResult[];

				// An override collection is loaded through a request whose callback shows the
				// screen. With no override, the flashpoint's own reward collection is used
				// directly.
				if (!string.IsNullOrEmpty(overrideCollectionID))
				{
					manager.simState.RequestItem<ItemCollectionDef>(overrideCollectionID,
						(ItemCollectionDef overrideCollection) =>
						{
							SGFlashpointEndScreen.Show(manager.simState, flashpoint, overrideCollection, eventResults,
								Complete);
						}, BattleTechResourceType.ItemCollectionDef);
				}
				else
				{
					SGFlashpointEndScreen.Show(manager.simState, flashpoint, flashpoint.RewardCollection, eventResults,
						Complete);
				}
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}


		/// <summary>
		/// Shows the career end screen, which calls Complete to close the entry when dismissed.
		/// </summary>
		public class CareerModeEndScreenEntry : Entry
		{
			public CareerModeEndScreenEntry()
			{
				this.type = InterruptType.CareerModeEndScreen;
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				manager.Sim.RoomManager.ShowCareerModeEndGame(Complete);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class LoseGameEntry : Entry
		{
			public LoseGameEntry()
			{
				this.type = InterruptType.LossPopup;
			}

			/// <summary>
			/// In an ironman campaign the failure is handled before the out-of-funds outcome is
			/// shown. Queuing this entry also empties the queue first; see InitAndAddToPopups.
			/// </summary>
			public override void Render()
			{
				if (manager.Sim.IsIronmanCampaign)
				{
					manager.Sim.BattleTechGame.HandleIronmanFailure();
				}

				manager.Sim.ShowOutOfFundsOutcome();
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}

		public class WinGameEntry : Entry
		{
			public WinGameEntry(SGCampaignOutcomeScreen.ScreenMode screenMode, string title = null,
				string body = null, string additional = null)
			{
				this.type = InterruptType.WinPopup;
				parameters.Add(screenMode);
				parameters.Add(title);
				parameters.Add(body);
				parameters.Add(additional);
			}

			public override void Render()
			{
				// Unlike most entries, this one neither pauses time nor is unique, so several
				// outcome screens can be queued.
				manager.simState.ShowCampaignOutcome((SGCampaignOutcomeScreen.ScreenMode)parameters[0], parameters[1] as string,
					parameters[2] as string, parameters[3] as string, Complete);
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsUnique()
			{
				return false;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class FinancialReportEntry : Entry
		{
			/// <summary>
			/// The quarterly report brings a quarterly-report save, which replaces any other save
			/// already pending; see SaveEntry.ShouldOverwriteOther.
			/// </summary>
			public override Entry[] SideEffectEntries =>
				new[] {new SaveEntry(SaveGameStructure.SaveReason.SIM_GAME_QUARTERLY_REPORT)};

			public FinancialReportEntry()
			{
				this.type = InterruptType.FinancialReport;
				// A preset fade colour survives InitAndAddToPopups, so this report gets its own
				// backfill instead of the default.
				this.fadeColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FinancialReportBackFill;
			}

			public void Complete()
			{
				// Close runs first and may already render the next entry, such as the quarterly
				// save, before the room UI is made visible again and the report is closed.
				Close();
				manager.simState.RoomManager.SetAllUIVisibility(true);
				manager.simState.RoomManager.SetWorkQueueVisible(true);
				manager.simState.RoomManager.ShipRoom.CloseQuarterlyReport();
			}

			public override void Render()
			{
				// Hides the rest of the room UI and the work queue while the report is up;
				// Complete restores both.
				manager.simState.RoomManager.ShipRoom.ShowQuarterlyReport(this, true);
				manager.simState.RoomManager.SetAllUIVisibility(false);
				manager.simState.RoomManager.SetWorkQueueVisible(false);
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}

		public class ConversationEntry : Entry
		{
			/// <summary>
			/// Parameters are stored in the order 0 convoDef, 1 header, 2 sub-header, 3 speaker, 4
			/// group flag, 5 exit location and 6 exit sub-location.
			/// </summary>
			public ConversationEntry(isogame.Conversation convoDef, string groupConversationHeader, string groupConversationSubHeader = null, CastDef speaker = null, bool isGroupConvo = true, DropshipMenuType exitLocation = DropshipMenuType.INVALID_UNSET, string exitSubLocation = null)
			{
				this.type = InterruptType.Conversation;
				this.parameters.Add(convoDef);
				this.parameters.Add(groupConversationHeader);
				this.parameters.Add(groupConversationSubHeader);
				this.parameters.Add(speaker);
				this.parameters.Add(isGroupConvo);
				this.parameters.Add(exitLocation);
				this.parameters.Add(exitSubLocation);
			}

			public override void Render()
			{
				// The conversation manager receives the entry itself. While that manager reports
				// IsOn, CouldDisplay blocks every other entry.
				manager.simState.ConversationManager.StartConversation(this);
			}

			public override bool IsUnique()
			{
				return false;
			}

			/// <summary>
			/// No fader is needed, but the entry still counts as visible for the queue-complete
			/// callback.
			/// </summary>
			public override bool NeedsFader()
			{
				return false;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}


		public class MechPlacementPopupEntry : Entry
		{
			/// <summary>
			/// parameters[0] holds either a MechDef or, with the other constructor, a ChassisDef,
			/// so the popup reading it must handle both.
			/// </summary>
			public MechPlacementPopupEntry(MechDef m)
			{
				this.type = InterruptType.MechPlacementPopup;
				this.parameters.Add(m);
			}

			public MechPlacementPopupEntry(ChassisDef c)
			{
				this.type = InterruptType.MechPlacementPopup;
				this.parameters.Add(c);
			}

			public override void Render()
			{
				// Fetches or creates the shared placement popup module and hands it this entry.
				var popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<MechPlacementPopup>("", true);
				popup.SetData(this);
			}

			public override bool IsUnique()
			{
				return false;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class FlashpointsExistNotificationEntry : Entry
		{
			public FlashpointsExistNotificationEntry()
			{
				this.type = InterruptType.FlashpointsExistNotification;
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				manager.Sim.ShowCareerModeFlashpointInformation(Complete);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class FlashpointEnteredSystemNotificationEntry : Entry
		{
			/// <summary>
			/// The flashpoint and the optional callbacks are kept in fields rather than in
			/// parameters.
			/// </summary>
			private Flashpoint theFP;
			private UnityEngine.Events.UnityAction AcceptCB = null;
			private UnityEngine.Events.UnityAction CancelCB = null;

			public FlashpointEnteredSystemNotificationEntry(Flashpoint FP,
				UnityEngine.Events.UnityAction OnAcceptedCB = null, UnityEngine.Events.UnityAction OnCancelCB = null)
			{
				this.theFP = FP;
				this.AcceptCB = OnAcceptedCB;
				this.CancelCB = OnCancelCB;
				this.type = InterruptType.FlashpointEnteredSystemNotification;
			}

			public override void Render()
			{
				// With no flashpoint, nothing is shown.
				if (theFP != null)
				{
					var popup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_FlashpointInfoPopup>("", true);
					popup.SetData(manager.Sim, theFP, Accepted, Canceled);
				}
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			/// <summary>
			/// Closes before running the caller's callback, so the next queued entry may already be
			/// rendering when AcceptCB runs; Canceled uses the same order.
			/// </summary>
			public void Accepted()
			{
				Close();
				if (AcceptCB != null)
				{
					AcceptCB();
				}
			}

			public void Canceled()
			{
				Close();
				if (CancelCB != null)
				{
					CancelCB();
				}
			}
		}

		public class NewStarmapTechNotificationEntry : Entry
		{
			public NewStarmapTechNotificationEntry()
			{
				this.type = InterruptType.NewStarmapTechNotification;
			}

			public override void Render()
			{
				// Starmap input is disabled while the notification is up, and Complete turns it
				// back on before closing.
				manager.simState.StopPlayMode();
				manager.Sim.ShowNewStarmapTechNotification(Complete);
				manager.Sim.Starmap.Screen.AllowInput(false);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			/// <summary>
			/// Input is restored before Close, because Close may immediately render the next entry.
			/// </summary>
			public void Complete()
			{
				manager.Sim.Starmap.Screen.AllowInput(true);
				Close();
			}
		}

		public class HeavyMetalLootPopupEntry : Entry
		{
			public HeavyMetalLootPopupEntry()
			{
				this.type = InterruptType.HeavyMetalLootPopup;
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				// Shows the loot popup, which calls Complete when the player dismisses it.
				manager.Sim.ShowHeavyMetalLootPopup(Complete);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class HeavyMetealFreeContentPopupEntry : Entry
		{
			public HeavyMetealFreeContentPopupEntry()
			{
				this.type = InterruptType.HeavyMetalFreeContentPopup;
			}

			public override void Render()
			{
				manager.simState.StopPlayMode();
				// Shows the new-mech popup, which calls Complete when the player dismisses it.
				manager.Sim.ShowHeavyMetalNewMechPopup(Complete);
			}

			public override bool IsUnique()
			{
				return true;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}

			public void Complete()
			{
				Close();
			}
		}

		public class MechwarriorDeathEntry : Entry
		{
			/// <summary>
			/// Index 0 is always Confirm and index 1 is Memorial Wall; Render relies on these
			/// positions.
			/// </summary>
			List<GenericPopupButtonSettings> ButtonSettings = new List<GenericPopupButtonSettings>();

			public MechwarriorDeathEntry(string title, string body)
			{
				this.type = InterruptType.MechwarriorHasDiedNotification;
				parameters = new List<object>();
				parameters.Add(title);
				parameters.Add(body);

				GenericPopupButtonSettings confirm = new GenericPopupButtonSettings
				{
					CloseOnPress = true,
					Content = "Confirm",
				};
				GenericPopupButtonSettings viewWall = new GenericPopupButtonSettings
				{
					CloseOnPress = true,
					Content = "Memorial Wall",
				};
				var list = new GenericPopupButtonSettings[] { confirm, viewWall };

				parameters.Add(list);
				ButtonSettings.AddRange(list);

				foreach (var buttonSetting in ButtonSettings)
				{
					var oldOnPress = buttonSetting.OnPress;
					buttonSetting.OnPress = () => CallThenClose(oldOnPress);
				}
			}

			public override void Render()
			{
				var builder = GenericPopupBuilder.Create((string)parameters[0], (string)parameters[1]);
				// The current entry has already left the queue, so this finds other pending death
				// notices. While more are waiting only Confirm is offered, and the last notice
				// also gets Memorial Wall. For example, with two deaths queued the first shows
				// Confirm alone and the second shows both buttons.
				if (manager.ContainsPopupOfType(InterruptType.MechwarriorHasDiedNotification))
				{
					var alwaysConfirm = ButtonSettings[0];
					builder.AddButton(alwaysConfirm.Content, alwaysConfirm.OnPress, alwaysConfirm.CloseOnPress, alwaysConfirm.HotKey);
				}
				else
				{
					var confirm = ButtonSettings[0];
					builder.AddButton(confirm.Content, confirm.OnPress, confirm.CloseOnPress, confirm.HotKey);
					var viewWall = ButtonSettings[1];
					// Replaces the constructor's wrapper so that the button opens the memorial
					// wall and then closes the entry.
					viewWall.OnPress = () => CallThenClose(manager.simState.MemorialWallShortcut);
					builder.AddButton(viewWall.Content, viewWall.OnPress, viewWall.CloseOnPress, viewWall.HotKey);
				}
				

				builder.Render();

			}


			public override bool IsUnique()
			{
				return false;
			}

			public override bool NeedsFader()
			{
				return true;
			}

			public override bool IsVisible()
			{
				return true;
			}
		}


		private static readonly ILog logger = Logger.GetLogger("SimGameInterruptManager");
		public SimGameState Sim => simState;
		public bool IsFaderOn => ZENVORIA.LazySingletonBehavior<UIManager>.Instance.IsFaderSet(UIManagerRootType.PopupRoot);
		/// <summary>
		/// True while an entry is running its closing action inside CallThenClose.
		/// </summary>
		public bool IsClosing => IsOpen && curPopup.Closing;
		public bool SaveIsOpen => IsOpen && curPopup is SaveEntry;
		/// <summary>
		/// Reads the front of the sorted queue, which is the next entry DisplayIfAvailable will
		/// take.
		/// </summary>
		public bool NextIsSave => HasQueue && popups[0] is SaveEntry;
		public bool FPEnterSystemIsOpen => IsOpen && curPopup is FlashpointEnteredSystemNotificationEntry;
		/// <summary>
		/// The open entry lives in curPopup, not in popups, so queue queries such as HasQueue and
		/// ContainsPopupOfType never see it.
		/// </summary>
		public bool IsOpen => curPopup != null;
		public bool HasQueue => popups.Count > 0;

		private SimGameState simState;
		private List<Entry> popups;
		private Entry curPopup;
		/// <summary>
		/// Taken from the UI constants at construction, or the struct default when those constants
		/// are missing.
		/// </summary>
		private UIColorRef defaultFadeColor;
		/// <summary>
		/// Tracks the colour last requested through SetFader; null means the default colour is
		/// showing or the fader is off.
		/// </summary>
		private UIColorRef? curFadeColor;
		/// <summary>
		/// Only ever increases, including across ClearAll, so uids stay ordered by time of queuing.
		/// </summary>
		private int uidCount;


		public SimGameInterruptManager(SimGameState state)
		{
			this.simState = state;
			this.defaultFadeColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants?.PopupBackfill ?? default(UIColorRef);
			popups = new List<Entry>();
		}

		/// <summary>
		/// Drops the open and queued entries without closing them; a later Close on the dropped
		/// entry no longer matches curPopup. The fader check uses the old entry, so it is read
		/// before curPopup is cleared.
		/// </summary>
		public void ClearAll()
		{
			var wasFaderOn = curPopup != null && curPopup.NeedsFader();
			popups.Clear();
			curPopup = null;
			if (wasFaderOn && IsFaderOn)
			{
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
			}
		}

		/// <summary>
		/// Works from the fader's live state, not from the request alone. Turning off clears it
		/// only if it is set. Turning on from off applies colorRef or the default. When already on,
		/// the fader is repainted only if the colour changes, which avoids a refade between
		/// consecutive popups.
		/// </summary>
		private void SetFader(bool isOn, UIColorRef? colorRef = null, bool blocking = false)
		{
			// A pending milestone contract forces a black fade, whatever colour the entry asked
			// for.
			if (Sim.PendingMilestoneContract != null)
			{
				colorRef = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToBlack;
			}
			if (!isOn && IsFaderOn)
			{
				this.curFadeColor = null;
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);
			}
			else if (isOn && !IsFaderOn)
			{
				var color = colorRef ?? defaultFadeColor;
				curFadeColor = colorRef;
				ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(color, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, blocking);
			}
			else if (isOn && IsFaderOn)
			{
				// Case by case: two different set colours repaint to the new one; a set colour
				// over the default repaints to it; a null request over a set colour falls back to
				// the default. Equal colours, or null over the default, leave the fader as it is.
				if (colorRef != null && curFadeColor != null && colorRef.Value.color != curFadeColor.Value.color)
				{
					ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(colorRef.Value, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, blocking);
				}
				else if (colorRef != null && curFadeColor == null)
				{
					ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(colorRef.Value, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, blocking);
				}
				else if (curFadeColor != null && colorRef == null)
				{
					ZENVORIA.LazySingletonBehavior<UIManager>.Instance.SetFaderColor(defaultFadeColor, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, blocking);
				}

				curFadeColor = colorRef;
			}
		}

		/// <summary>
		/// Checks only waiting entries, not the one currently shown.
		/// </summary>
		public bool ContainsPopupOfType(InterruptType theType)
		{
			foreach (var popup in popups)
			{
				if (popup.type == theType)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Always adds a default Confirm button when no buttons are passed, and may display the
		/// popup at once.
		/// </summary>
		public GenericPopupEntry QueueGenericPopup(string title, string body, params GenericPopupButtonSettings[] buttons)
		{
			GenericPopupEntry data = new GenericPopupEntry(title, body, true, buttons);
			AddInterrupt(data);
			return data;
		}

		/// <summary>
		/// Queues without trying to display, so the popup appears only when something else drives
		/// the queue.
		/// </summary>
		public GenericPopupEntry QueueGenericPopup_NonImmediate(string title, string body, bool defaultButton, params GenericPopupButtonSettings[] buttons)
		{
			GenericPopupEntry data = new GenericPopupEntry(title, body, defaultButton, buttons);
			AddInterrupt(data, false);
			return data;
		}

		public PauseNotificationEntry QueuePauseNotification(string title, string message, Sprite image, string audioEvent, Action primaryAction = null, string primaryButtonText = "Continue", Action secondaryAction = null, string secondaryButtonText = null)
		{
			PauseNotificationEntry data = new PauseNotificationEntry(InterruptType.PauseNotification, title, message, image, audioEvent, primaryAction, primaryButtonText, secondaryAction, secondaryButtonText);
			AddInterrupt(data);
			return data;
		}

		public PauseNotificationEntry QueueTravelPauseNotification(string title, string message, Sprite image, string audioEvent, Action primaryAction = null, string primaryButtonText = "Continue", Action secondaryAction = null, string secondaryButtonText = null)
		{
			PauseNotificationEntry data =
				new PauseNotificationEntry(InterruptType.TravelContractNotification, title, message, image, audioEvent, primaryAction, primaryButtonText, secondaryAction, secondaryButtonText);
			AddInterrupt(data);
			return data;
		}

		public RewardsPopupEntry QueueRewardsPopup(string itemCollectionID)
		{
			var entry = new RewardsPopupEntry(itemCollectionID);
			AddInterrupt(entry);
			return entry;
		}

		public EventTestEntry QueueEventTest()
		{
			EventTestEntry data = new EventTestEntry();
			AddInterrupt(data);
			return data;
		}

		public EventPopupEntry QueueEventPopup(SimGameEventDef evt, EventScope scope, SimGameEventTracker tracker)
		{
			EventPopupEntry data = new EventPopupEntry(evt, scope, tracker);
			AddInterrupt(data);
			return data;
		}

		public FlashpointMilestoneCheckEntry QueueFlashpointMilestoneCheck()
		{
			FlashpointMilestoneCheckEntry entry = new FlashpointMilestoneCheckEntry();
			AddInterrupt(entry);
			return entry;
		}

		public FlashpointEndScreenEntry QueueFlashpointEndScreen(Flashpoint flashpoint, string overrideCollectionID,
			SimGameEventResult[] eventResults)
		{
			FlashpointEndScreenEntry entry =
				new FlashpointEndScreenEntry(flashpoint, overrideCollectionID, eventResults);
			AddInterrupt(entry);
			return entry;
		}

		public CareerModeEndScreenEntry QueueCareerModeEndScreen()
		{
			var entry = new CareerModeEndScreenEntry();
			AddInterrupt(entry);
			return entry;
		}

		public LoseGameEntry QueueLossOutcome()
		{
			LoseGameEntry data = new LoseGameEntry();
			AddInterrupt(data);
			return data;
		}

		public WinGameEntry QueueWinOutcome(SGCampaignOutcomeScreen.ScreenMode screenMode, string title = null,
			string body = null, string additional = null)
		{
			WinGameEntry data = new WinGameEntry(screenMode, title, body, additional);
			AddInterrupt(data);
			return data;
		}

		public FinancialReportEntry QueueFinancialReport()
		{
			FinancialReportEntry data = new FinancialReportEntry();
			AddInterrupt(data);
			return data;
		}

		public ConversationEntry QueueConversation(isogame.Conversation convoDef, string groupConversationHeader, string groupConversationSubHeader = null, CastDef speaker = null, bool isGroupConvo = true, DropshipMenuType exitLocation = DropshipMenuType.INVALID_UNSET, string exitSubLocation = null)
		{
			ConversationEntry data = new ConversationEntry(convoDef, groupConversationHeader, groupConversationSubHeader, speaker, isGroupConvo, exitLocation, exitSubLocation);
			AddInterrupt(data);
			return data;
		}

		/// <summary>
		/// With immediate set, a second display attempt is made after AddInterrupt, even when
		/// simulation time is moving.
		/// </summary>
		public MechPlacementPopupEntry QueueMechPlacementPopup(MechDef m, bool immediate)
		{
			var entry = new MechPlacementPopupEntry(m);
			AddInterrupt(entry);
			if (immediate)
			{
				DisplayIfAvailable();
			}

			return entry;
		}

		public MechPlacementPopupEntry QueueMechPlacementPopup(ChassisDef c, bool immediate)
		{
			var entry = new MechPlacementPopupEntry(c);
			AddInterrupt(entry);
			if (immediate)
			{
				DisplayIfAvailable();
			}

			return entry;
		}

		public FlashpointsExistNotificationEntry QueueFlashpointsExistNotificationEntry()
		{
			var entry = new FlashpointsExistNotificationEntry();
			AddInterrupt(entry);
			return entry;
		}

		public FlashpointEnteredSystemNotificationEntry QueueFlashpointEnteredSystemNotificationEntry(Flashpoint FP,
			UnityEngine.Events.UnityAction OnAcceptedCB = null, UnityEngine.Events.UnityAction OnCancelCB = null)
		{
			var entry = new FlashpointEnteredSystemNotificationEntry(FP, OnAcceptedCB, OnCancelCB);
			AddInterrupt(entry);
			return entry;
		}

		public NewStarmapTechNotificationEntry QueueNewStarmapTechNotification()
		{
			var entry = new NewStarmapTechNotificationEntry();
			AddInterrupt(entry);
			return entry;
		}

		public HeavyMetalLootPopupEntry QueueHeavyMetalLootPopupEntry()
		{
			var entry = new HeavyMetalLootPopupEntry();
			AddInterrupt(entry);
			return entry;
		}

		public HeavyMetealFreeContentPopupEntry QueueHeavyMetealFreeContentPopupEntryy()
		{
			var entry = new HeavyMetealFreeContentPopupEntry();
			AddInterrupt(entry);
			return entry;
		}


		///Add an interrupt for the popup queue.
		///If it's a unique entry type and we already have one queued, this method won't add it to the queue.
		///Some entries also have side-effect entries (Such as save entries). if a side-effect entry is specified by the
		///entry and it doesn't already exist in the queue, the side-effects are queued as well.
		///Entries in the queue sort by interrupt type, not the order they're queued.
		///If the interrupt manager is ready to show this entry and the queue isn't already busy showing popups, this method will show the popup.
		public void AddInterrupt(Entry entry, bool playImmediate = true)
		{
			//check to make sure the entry should be added into the queue.

			if (!CanAddEntry(entry))
			{
				// A rejected unique entry is not queued. It still goes back to the caller, and its
				// side effects are not queued either.
				return;
			}

			//add the entry, do any initialization
			InitAndAddToPopups(entry);

			//if there are side-effect entries, process them
			var sideEffects = entry.SideEffectEntries;
			// Side effects pass through the same uniqueness and save-replacement checks, so a
			// duplicate save is skipped without affecting the main entry.
			foreach (var sideEffect in sideEffects)
			{
				if (!CanAddEntry(sideEffect))
				{
					continue;
				}

				InitAndAddToPopups(sideEffect);
			}

			//make sure our popups are in the correct order
			if (popups.Count > 1)
			{
				// Orders by type value, then by uid. For example, EventPopup (6, uid 3) and
				// SaveEntry (99, uid 4), joined by GenericPopup (2, uid 5), end up as Generic,
				// Event, Save.
				popups.Sort((a, b) =>
				{
					var typeCompare = a.type.CompareTo(b.type);
					if (typeCompare == 0)
					{
						return a.uid.CompareTo(b.uid);
					}

					return typeCompare;
				});
			}

			// A display is attempted only while time is stopped; otherwise entries wait until
			// DisplayIfAvailable is called again.
			if (!simState.TimeMoving & playImmediate)
			{
				DisplayIfAvailable();
			}
		}

		/// Performs any initialization needed on the interrupt entry
		void InitAndAddToPopups(Entry entry)
		{
			entry.manager = this; // Set the manager
			entry.uid = uidCount++; //set the unique identifier
			// Every faded entry blocks input behind the fader, and fadeColor is fixed here so
			// SetFader gets a non-null colour.
			if (entry.NeedsFader())
			{
				entry.fadeColor = entry.fadeColor ?? defaultFadeColor;
				entry.isBlocking = true;
			}

			if (entry.type == InterruptType.LossPopup)
			{
				logger.Log("Clearing interrupts");
				// A loss popup empties the queue before it is added. The open entry is untouched,
				// and the loss popup then sits alone in the queue.
				popups.Clear(); //Loss popup takes over
			}

			//add it to the queue
			popups.Add(entry);
		}

		///checks to see if we can add the entry to the queue
		bool CanAddEntry(Entry entry)
		{
			//if it isn't unique, we don't need special checks
			if (!entry.IsUnique())
			{
				// Only unique types are limited to one per queue; other types may be queued any
				// number of times.
				return true;
			}

			//if this is a save entry, we can overwrite previous save entries and defer to those entries.
			if (entry is SaveEntry newSave)
			{
				logger.Log($"SaveEntry {newSave.SaveReason} checking to see if it replaces existing save entry");
				// Only the first queued save is looked at. If the new save outranks it, that save
				// is removed, so the type check below can let the new one in. Otherwise the new
				// save is rejected by that same check.
				for (int i = 0; i < popups.Count; i++)
				{
					if (popups[i] is SaveEntry oldSave)
					{
						if (!newSave.ShouldOverwriteOther(oldSave))
						{
							logger.Log(
								$"SaveEntry {newSave.SaveReason} does not replace existing entry {oldSave.SaveReason}");
							break;
						}

						logger.Log($"SaveEntry {newSave.SaveReason} replaced {oldSave.SaveReason}");
						popups.RemoveAt(i);
						break;
					}
				}
			}

			//if there's an entry with the same type already, do not add the entry and let the queue do it's job.
			if (popups.Any(t => t.type == entry.type))
			{
				logger.Log("Unique Entry type already exists");
				return false;
			}

			return true;
		}

		public MechwarriorDeathEntry QueueMechwarriorDeathEntry(string title, string body, params GenericPopupButtonSettings[] buttons)
		{
			// The extra buttons argument is not passed on, and the notice is queued without an
			// immediate display attempt.
			MechwarriorDeathEntry data = new MechwarriorDeathEntry(title, body);
			AddInterrupt(data, false);
			return data;
		}

		///Returns whether a popup could be displayed if one were available or needed to open.
		/// checks to see if the conditions for rendering a popup have been met.
		private bool CouldDisplay()
		{
			// Each check is a state in which no popup may appear, and a false result leaves
			// entries waiting. Nothing here retries; the queue moves again only on the next
			// AddInterrupt, PopupClosed or direct DisplayIfAvailable call.
			if (IsOpen)
			{
				return false;
			}

			if (popups.Count < 1)
			{
				//nothing to pop here. Leave.
				return false;
			}

			if (simState.TravelManager.InTransition)
			{
				return false;
			}

			if (simState.ConversationManager.IsOn)
			{
				return false;
			}

			if (simState.VideoPlayerActive)
			{
				return false;
			}

			if (simState.CharacterCreation.isActiveAndEnabled)
			{
				return false;
			}

			if (simState.Credits != null)
			{
				return false;
			}

			if (simState.Saving)
			{
				return false;
			}

			if (simState.RoomManager.MechBayRoom.mechLabOpen)
			{
				return false;
			}

			return true;
		}

		public InterruptType GetHighestPriority()
		{
			if (!IsOpen && !HasQueue)
			{
				Debug.LogError("[GetLowestPriority] nothing in queue is active!");
				return InterruptType.Unknown;
			}

			// Scans only the waiting entries and returns the smallest type value, which after
			// sorting is also the type of popups[0].
			int bestSoFar = int.MaxValue;
			for (int i = 0; i < popups.Count; ++i)
			{
				var popup = popups[i];
				var intValue = (int)popup.type;
				if (intValue < bestSoFar)
				{
					bestSoFar = intValue;
				}
			}

			return (InterruptType)bestSoFar;
		}

		/// Checks to see if the item at the front of the queue can be rendered, and render it
		public bool DisplayIfAvailable()
		{
			if (!CouldDisplay())
			{
				return false;
			}
			// The entry is removed from the queue before Render, so a Render that closes at once
			// (saves and checks) finds curPopup set and chains straight into the next entry.
			curPopup = popups[0];
			popups.RemoveAt(0);
			if (curPopup.NeedsFader())
			{
				SetFader(true, curPopup.fadeColor, curPopup.isBlocking);
			}
            // Remembers that at least one visible entry was shown since the last completion
            // callback.
            queueHasActiveItem |= curPopup.IsVisible();
			curPopup.Render();            
			return true;
		}

		public void PopupClosed(Entry popup)
		{
			if (curPopup == popup)
			{
				curPopup = null;
				// The fader stays up when the next entry also needs it, so consecutive faded
				// popups share a single fade instead of clearing and fading again.
				bool shouldCloseFader = !HasQueue || !popups[0].NeedsFader();
				if (shouldCloseFader)
				{
					SetFader(false, null);
				}

				DisplayIfAvailable();
			}

			//send a callback that the queue is exhausted so surrounding systems can make decisions accordingly.
			if (!HasQueue && onActiveInterruptQueueComplete != null)
			{
                if (queueHasActiveItem)
					onActiveInterruptQueueComplete();
                queueHasActiveItem = false;
            }
		}


		/// <summary>
		/// Raised from PopupClosed when the queue has emptied after at least one visible entry.
		/// </summary>
		public System.Action onActiveInterruptQueueComplete = null;
        bool queueHasActiveItem = false;
        
	}
}
