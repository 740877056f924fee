/*
 * Drives a pilot status panel through a small hover and expand state machine and fills it with one
 * pilot's injuries, four stats and morale. The MouseHover setter moves between UnHovered and
 * Hovering, Update promotes Hovering to Hovered after a delay, and a portrait right-click toggles
 * Expanded. Enter and exit callbacks registered in Awake record the current state in currentState
 * and switch the button animation and the expanded panel. Init must run before Update or
 * RefreshPilot, because both read the HUD field it sets.
 */
using System;
using System.Collections.Generic;
using ZENVORIA;
using SVGImporter;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class CombatHUDMWStatus : MonoBehaviour
	{
		public bool IsExpanded
		{
			get
			{
				return this.currentState == CombatHUDMWStatus.StatusState.Expanded;
			}
		}

		public bool MouseHover
		{
			get
			{
				return this.mouseHover;
			}
			set
			{
				// Only a real change of hover is acted on. An Expanded panel ignores hover
				// changes, so it stays open until a right-click or ForceUnexpand.
				if (this.mouseHover != value)
				{
					this.mouseHover = value;
					CombatHUDMWStatus.StatusState statusState = this.currentState;
					switch (statusState)
					{
					case CombatHUDMWStatus.StatusState.NotSet:
					case CombatHUDMWStatus.StatusState.UnHovered:
						if (this.mouseHover)
						{
							this.statusState.SetState(CombatHUDMWStatus.StatusState.Hovering, false);
						}
						break;
					case CombatHUDMWStatus.StatusState.Hovering:
					case CombatHUDMWStatus.StatusState.Hovered:
						if (!this.mouseHover)
						{
							this.statusState.SetState(CombatHUDMWStatus.StatusState.UnHovered, false);
						}
						break;
					}
				}
			}
		}

		public void Init(CombatHUD HUD)
		{
			this.HUD = HUD;
			// Strips every tooltip hover component below this object, including inactive ones,
			// before the status items are initialised.
			this.RemoveToolTips();
			this.InspiredItem.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.None, Vector3.zero, true);
			this.InjuriesItem.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.None, Vector3.zero, true);
			this.MWStatsList.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.None, Vector3.zero);
			this.PassivesList.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.None, Vector3.zero);
		}

		private void RemoveToolTips()
		{
			List<CombatHUDTooltipHoverElement> list = new List<CombatHUDTooltipHoverElement>();
			base.GetComponentsInChildren<CombatHUDTooltipHoverElement>(true, list);
			// The components are gathered into a separate list first, so destroying them does not
			// disturb the search.
			for (int i = list.Count - 1; i >= 0; i--)
			{
				UnityEngine.Object.DestroyImmediate(list[i]);
			}
		}

		private void Awake()
		{
			// NotSet gets no enter callback, so currentState keeps its default NotSet until the
			// first hover or expand.
			this.statusState.AssignOnEnter((int)CombatHUDMWStatus.StatusState.UnHovered, new Action(this.UnHovered_OnEnter));
			this.statusState.AssignOnEnter((int)CombatHUDMWStatus.StatusState.Hovering, new Action(this.Hovering_OnEnter));
			this.statusState.AssignOnEnter((int)CombatHUDMWStatus.StatusState.Hovered, new Action(this.Hovered_OnEnter));
			this.statusState.AssignOnEnter((int)CombatHUDMWStatus.StatusState.Expanded, new Action(this.Expanded_OnEnter));
			this.statusState.AssignOnExit((int)CombatHUDMWStatus.StatusState.Expanded, new Action(this.Expanded_OnExit));
		}

		private void Update()
		{
			// Example: with HoverTime 0.8 and hovering entered at time 10.0, a frame at 10.81
			// moves to Hovered. If the tray already shows a status, the panel stays in Hovering
			// and the check repeats every frame.
			CombatHUDMWStatus.StatusState statusState = this.currentState;
			if (statusState == CombatHUDMWStatus.StatusState.Hovering)
			{
				if (Time.time > this.timeStartedHovering + this.HoverTime)
				{
					if (!this.HUD.MechWarriorTray.AnyMWStatusShown)
					{
						this.statusState.SetState(CombatHUDMWStatus.StatusState.Hovered);
					}
				}
			}
		}

		public void RefreshPilot(Pilot pilot)
		{
			// The injury label and colour are rebuilt on each call. Only the label text depends on
			// incapacitation, and both labels show injuries against health.
			if (pilot.IsIncapacitated)
			{
				this.InjuriesItem.ShowExistingIcon(new Localize.Text("DEAD! (INJURIES: {0}/{1})", new object[]
				{
					pilot.Injuries,
					pilot.Health
				}), new Color?(CombatHUDPortrait.GetPilotInjuryColor(pilot, this.HUD)));
			}
			else
			{
				this.InjuriesItem.ShowExistingIcon(new Localize.Text("INJURIES: {0}/{1}", new object[]
				{
					pilot.Injuries,
					pilot.Health
				}), new Color?(CombatHUDPortrait.GetPilotInjuryColor(pilot, this.HUD)));
			}
			this.InjuriesItem.AddTooltipString(new Localize.Text("ONCE THIS PILOT HAS TAKEN {0} INJURIES, THEY WILL BE INCAPACITATED", new object[]
			{
				pilot.Health
			}), EffectNature.Buff);
			this.InspiredItem.Free();
		}

		public void InitForPilot(AbstractActor actor, Pilot pilot, SVGAsset highMorale, SVGAsset lowMorale)
		{
			// Both lists are cleared first, so calling this again for another pilot does not stack
			// old rows.
			this.MWStatsList.ClearAllStatuses();
			this.PassivesList.ClearAllStatuses();
			this.RefreshPilot(pilot);
			this.MWStatsList.ShowItem(pilot.Tactics, new Localize.Text("TACTICS", new object[0]), new List<Localize.Text>(), new List<Localize.Text>());
			this.MWStatsList.ShowItem(pilot.Guts, new Localize.Text("GUTS", new object[0]), new List<Localize.Text>(), new List<Localize.Text>());
			this.MWStatsList.ShowItem(pilot.Piloting, new Localize.Text("PILOTING", new object[0]), new List<Localize.Text>(), new List<Localize.Text>());
			this.MWStatsList.ShowItem(pilot.Gunnery, new Localize.Text("GUNNERY", new object[0]), new List<Localize.Text>(), new List<Localize.Text>());
			// High morale is checked before low morale, so at most one morale passive is shown.
			if (pilot.HasHighMorale)
			{
				this.PassivesList.ShowItem(highMorale, new Localize.Text("HIGH MORALE", new object[0]), new List<Localize.Text>(), new List<Localize.Text>()).Icon.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.blue;
			}
			else if (pilot.HasLowMorale)
			{
				this.PassivesList.ShowItem(lowMorale, new Localize.Text("LOW MORALE", new object[0]), new List<Localize.Text>(), new List<Localize.Text>()).Icon.color = LazySingletonBehavior<UIManager>.Instance.UIColorRefs.orange;
			}
			this.InjuriesItem.UpdateVisibility();
			this.InspiredItem.UpdateVisibility();
			this.MWStatsList.UpdateStatusVisibilities();
			this.PassivesList.UpdateStatusVisibilities();
			// The panel always starts collapsed here, even if currentState is still Expanded.
			this.ExpandedParentObject.SetActive(false);
		}

		public void OnPortraitRightClicked()
		{
			// A second right-click collapses to Hovered or UnHovered according to the current
			// mouse hover.
			if (this.currentState == CombatHUDMWStatus.StatusState.Expanded)
			{
				if (this.mouseHover)
				{
					this.statusState.SetState(CombatHUDMWStatus.StatusState.Hovered);
				}
				else
				{
					this.statusState.SetState(CombatHUDMWStatus.StatusState.UnHovered);
				}
			}
			else
			{
				// Other portraits are told to clear their statuses before this one expands, so
				// only one is expanded at a time.
				this.HUD.MechWarriorTray.ClearAllPortraitStatuses(this);
				this.statusState.SetState(CombatHUDMWStatus.StatusState.Expanded);
			}
		}

		/// <summary>
		/// Has the same collapse as a right-click, but does nothing unless the panel is expanded.
		/// </summary>
		public void ForceUnexpand()
		{
			if (this.currentState == CombatHUDMWStatus.StatusState.Expanded)
			{
				if (this.mouseHover)
				{
					this.statusState.SetState(CombatHUDMWStatus.StatusState.Hovered);
				}
				else
				{
					this.statusState.SetState(CombatHUDMWStatus.StatusState.UnHovered);
				}
			}
		}

		private void Hovering_OnEnter()
		{
			this.currentState = CombatHUDMWStatus.StatusState.Hovering;
			// Starts the hover delay that Update compares against HoverTime.
			this.timeStartedHovering = Time.time;
			this.anims.SetState(ButtonState.Disabled, true);
		}

		private void UnHovered_OnEnter()
		{
			this.currentState = CombatHUDMWStatus.StatusState.UnHovered;
			this.anims.SetState(ButtonState.Disabled, true);
		}

		private void Hovered_OnEnter()
		{
			this.currentState = CombatHUDMWStatus.StatusState.Hovered;
			this.anims.SetState(ButtonState.Unavailable, true);
		}

		private void Expanded_OnEnter()
		{
			this.currentState = CombatHUDMWStatus.StatusState.Expanded;
			this.ExpandedParentObject.SetActive(true);
			this.anims.SetState(ButtonState.Enabled, true);
		}

		/// <summary>
		/// Every state change away from Expanded hides the expanded panel.
		/// </summary>
		private void Expanded_OnExit()
		{
			this.ExpandedParentObject.SetActive(false);
		}

		private CombatHUD HUD;

		/// <summary>
		/// Holds a copy of the machine's state, written only by the enter callbacks. IsExpanded,
		/// the hover setter and Update all read this field.
		/// </summary>
		private CombatHUDMWStatus.StatusState currentState;

		private ZENVORIA.FSM.GenericMachine<CombatHUDMWStatus.StatusState> statusState = new ZENVORIA.FSM.GenericMachine<CombatHUDMWStatus.StatusState>(CombatHUDMWStatus.StatusState.NotSet);

		private float timeStartedHovering;

		/// <summary>
		/// The number of seconds a pointer must stay in Hovering before Update moves it to Hovered.
		/// </summary>
		public float HoverTime = 0.8f;

		public HBSDOTweenButton anims;

		public CombatHUDStatusStackItem InspiredItem;

		public CombatHUDStatusStackItem InjuriesItem;

		public GameObject ExpandedParentObject;

		public CombatHUDStatusItemList MWStatsList;

		public CombatHUDStatusItemList PassivesList;

		private bool mouseHover;

		private enum StatusState
		{
			NotSet,
			UnHovered,
			Hovering,
			Hovered,
			Expanded
		}
	}
}
