/*
 * Plays out one mech's heat change as a short timed sequence. The constructor works out the peak
 * heat (current plus temporary heat) and the heat left after sinking, and raises both when a
 * one-time minimum heat floor is pending. Each OnUpdate calls Update, which moves a timer-driven
 * state machine from Delaying to Rising, then to Falling only when the heat-sink step is enabled,
 * then to Finished. setState applies the mech-side effects once as each state is entered: adding
 * temporary heat, applying heat sinks with vent VFX, then reconciling heat, starting an overheat
 * sequence, or setting alarms and persistent heat VFX. IsComplete reports Finished; the sequence
 * is neither saved nor cancelable.
 */
using BattleTech.Rendering;
using BattleTech.Rendering.UrbanWarfare;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using Localize;
using UnityEngine;

namespace BattleTech
{
	public class MechHeatSequence : MultiSequence
	{
		public MechHeatSequence(Mech OwningMech, bool performHeatSinkStep, bool applyStartupHeatSinks, string instigatorID) : base(OwningMech.Combat)
		{
			this.OwningMech = OwningMech;
			this.PerformHeatSinkStep = performHeatSinkStep;
			this.ApplyStartupHeatSinks = applyStartupHeatSinks;
			// Peak heat for the display includes heat not yet folded into CurrentHeat.
			this.TopHeat = OwningMech.CurrentHeat + OwningMech.TempHeat;
			// Sink capacity is zero when the heat-sink step is skipped, the startup capacity when
			// ApplyStartupHeatSinks is set, and the adjusted capacity otherwise; this matches the
			// sink call made on entering Falling.
			int heatSinkCapacity = this.PerformHeatSinkStep ? (applyStartupHeatSinks ? OwningMech.StartupHeatSinkCapacity : OwningMech.AdjustedHeatsinkCapacity) : 0;
			// Example: TopHeat 40 with capacity 30 gives EndHeat 10. Nothing here clamps the
			// result at zero.
			this.EndHeat = this.TopHeat - heatSinkCapacity;
			// A positive MinHeatNextActivation floors EndHeat. Example: a floor of 20 with EndHeat
			// 10 gives heatBelowFloor 10, so TopHeat goes from 40 to 50, EndHeat becomes 20, and
			// 10 external heat is added to the mech.
			if (OwningMech.MinHeatNextActivation > 0)
			{
				int minHeat = OwningMech.MinHeatNextActivation;
				if (this.EndHeat < minHeat)
				{
					int heatBelowFloor = minHeat - this.EndHeat;
					this.TopHeat += heatBelowFloor;
					this.EndHeat += heatBelowFloor;
					OwningMech.AddExternalHeat("TUTORIAL", heatBelowFloor);
				}
				// Reset to -1 whether or not the floor raised heat, so the floor applies to one
				// activation only.
				OwningMech.MinHeatNextActivation = -1;
			}
			// Set directly rather than through setState, so Delaying has no entry effect and the
			// timer starts at zero.
			this.state = MechHeatSequence.HeatSequenceState.Delaying;
			this.InstigatorID = instigatorID;
		}

		public Mech OwningMech { get; private set; }

		public int TopHeat { get; private set; }

		public int EndHeat { get; private set; }

		public bool PerformHeatSinkStep { get; private set; }

		public bool ApplyStartupHeatSinks { get; private set; }

		public float DelayTime
		{
			get
			{
				return 0.05f;
			}
		}

		/// <summary>
		/// With peak heat hidden, Rising lasts zero seconds and ends on the next Update, because
		/// any positive deltaTime exceeds it.
		/// </summary>
		public float RiseTime
		{
			get
			{
				if (!Combat.Constants.Heat.ShowPeakHeat)
				{
					return 0f;
				}
				return 0.1f;
			}
		}

		/// <summary>
		/// Falling lasts 0.2 s when peak heat is hidden and 0.1 s otherwise.
		/// </summary>
		public float FallTime
		{
			get
			{
				if (!Combat.Constants.Heat.ShowPeakHeat)
				{
					return 0.2f;
				}
				return 0.1f;
			}
		}

		public string InstigatorID { get; private set; }

		/// <summary>
		/// Re-entering the current state is a no-op, so each state's entry effects run at most once
		/// and its timer is not reset.
		/// </summary>
		private void setState(MechHeatSequence.HeatSequenceState newState)
		{
			if (this.state == newState)
			{
				return;
			}
			this.state = newState;
			this.timeInCurrentState = 0f;
			switch (newState)
			{
			case MechHeatSequence.HeatSequenceState.Delaying:
				return;
			case MechHeatSequence.HeatSequenceState.Rising:
				this.OwningMech.AddTempHeat();
				return;
			case MechHeatSequence.HeatSequenceState.Falling:
			{
				// Heat sinks are applied as Falling begins, with the same startup-or-normal choice
				// the constructor used for EndHeat.
				if (this.ApplyStartupHeatSinks)
				{
					this.OwningMech.ApplyStartupHeatSinks(this.RootSequenceGUID);
				}
				else
				{
					this.OwningMech.ApplyHeatSinks(this.RootSequenceGUID);
				}
				if (this.OwningMech.GameRep != null)
				{
					string fxName = this.OwningMech.Combat.Constants.VFXNames.heat_heatVent_small;
					// Vent VFX size follows the heat left after sinking. Example: with MaxHeat
					// 100, CurrentHeat 51 plays the large vent and 50 plays the small one.
					if (this.OwningMech.CurrentHeat > this.OwningMech.MaxHeat * 0.5f)
					{
						fxName = this.OwningMech.Combat.Constants.VFXNames.heat_heatVent_large;
					}
					this.OwningMech.GameRep.PlayVFX(1, fxName, true, Vector3.zero, true, -1f);
					return;
				}
				return;
			}
			case MechHeatSequence.HeatSequenceState.Finished:
			{
				// With no heat-sink step, Falling never ran, so heat is reconciled here instead.
				if (!this.PerformHeatSinkStep)
				{
					this.OwningMech.ReconcileHeat(this.RootSequenceGUID, this.InstigatorID);
				}
				// A mech past max heat that is still running hands off to the overheat sequence,
				// and the alarms and persistent VFX below are skipped.
				if (this.OwningMech.IsPastMaxHeat && !this.OwningMech.IsShutDown)
				{
					this.OwningMech.GenerateOverheatedSequence(this);
					return;
				}
				if (this.OwningMech.GameRep != null)
				{
					if (this.OwningMech.team.LocalPlayerControlsTeam)
					{
						if (this.OwningMech.CurrentHeat > this.OwningMech.OverheatLevel)
						{
							// The VO queue ID combines the root and own sequence GUIDs, so it is
							// unique to this sequence.
							string eventQueueEntryID = string.Format("MechHeatSequence_{0}_{1}", this.RootSequenceGUID, this.SequenceGUID);
							AudioEventManager.CreateVOQueue(eventQueueEntryID, -1f, null, null);
							AudioEventManager.QueueVOEvent(eventQueueEntryID, VOEvents.Mech_Overheat_Warning, this.OwningMech);
							AudioEventManager.StartVOQueue(1f);
						}
						// Alarm tiers split the band from OverheatLevel to MaxHeat into thirds.
						// Example: OverheatLevel 60 and MaxHeat 90 give alarm 3 above 80.01, alarm
						// 2 above 70.02, and alarm 1 above 60.
						if (this.OwningMech.CurrentHeat > this.OwningMech.MaxHeat - (this.OwningMech.MaxHeat - this.OwningMech.OverheatLevel) * 0.333f)
						{
							WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_alarm_3, WwiseManager.GlobalAudioObject, null, null);
						}
						else if (this.OwningMech.CurrentHeat > this.OwningMech.MaxHeat - (this.OwningMech.MaxHeat - this.OwningMech.OverheatLevel) * 0.666f)
						{
							WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_alarm_2, WwiseManager.GlobalAudioObject, null, null);
						}
						else if (this.OwningMech.CurrentHeat > this.OwningMech.OverheatLevel)
						{
							WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_overheat_alarm_1, WwiseManager.GlobalAudioObject, null, null);
						}
					}
					// Persistent heat VFX update for every mech with a GameRep, not just the local
					// team's: high tier above OverheatLevel, mid tier above half of it, none
					// otherwise. Each branch stops the other tier, so at most one plays.
					if (this.OwningMech.CurrentHeat > this.OwningMech.OverheatLevel)
					{
						this.OwningMech.GameRep.StopManualPersistentVFX(this.OwningMech.Combat.Constants.VFXNames.heat_midHeat_persistent);
						this.OwningMech.GameRep.PlayVFX(8, this.OwningMech.Combat.Constants.VFXNames.heat_highHeat_persistent, true, Vector3.zero, false, -1f);
						return;
					}
					if (this.OwningMech.CurrentHeat > this.OwningMech.OverheatLevel * 0.5f)
					{
						this.OwningMech.GameRep.StopManualPersistentVFX(this.OwningMech.Combat.Constants.VFXNames.heat_highHeat_persistent);
						this.OwningMech.GameRep.PlayVFX(8, this.OwningMech.Combat.Constants.VFXNames.heat_midHeat_persistent, true, Vector3.zero, false, -1f);
						return;
					}
					this.OwningMech.GameRep.StopManualPersistentVFX(this.OwningMech.Combat.Constants.VFXNames.heat_highHeat_persistent);
					this.OwningMech.GameRep.StopManualPersistentVFX(this.OwningMech.Combat.Constants.VFXNames.heat_midHeat_persistent);
				}
				break;
			}
			default:
				return;
			}
		}

		/// <summary>
		/// Each state accumulates Time.deltaTime and hands off to setState once its duration is
		/// exceeded.
		/// </summary>
		public void Update()
		{
			this.timeInCurrentState += Time.deltaTime;
			MechHeatSequence.HeatSequenceState heatSequenceState = this.state;
			if (heatSequenceState != MechHeatSequence.HeatSequenceState.Delaying)
			{
				if (heatSequenceState != MechHeatSequence.HeatSequenceState.Rising)
				{
					if (heatSequenceState != MechHeatSequence.HeatSequenceState.Falling)
					{
						return;
					}
					// Falling also ends early once the mech is past max heat, so the overheat
					// handling in Finished runs without waiting.
					if (this.timeInCurrentState > this.FallTime || this.OwningMech.IsPastMaxHeat)
					{
						this.setState(MechHeatSequence.HeatSequenceState.Finished);
					}
				}
				else if (this.timeInCurrentState > this.RiseTime)
				{
					// Rising leads to Falling only when sinking is performed; otherwise it goes
					// straight to Finished.
					if (this.PerformHeatSinkStep)
					{
						this.setState(MechHeatSequence.HeatSequenceState.Falling);
						return;
					}
					this.setState(MechHeatSequence.HeatSequenceState.Finished);
					return;
				}
			}
			else if (this.timeInCurrentState > this.DelayTime)
			{
				this.setState(MechHeatSequence.HeatSequenceState.Rising);
			}
		}

		public override void OnAdded()
		{
			base.OnAdded();
		}

		public override void OnUpdate()
		{
			this.Update();
		}

		public override void OnSuspend()
		{
			base.OnSuspend();
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		public override void OnComplete()
		{
			base.OnComplete();
		}

		public override void OnCanceled()
		{
		}

		public override void OnUndo()
		{
		}

		public override bool IsValidMultiSequenceChild
		{
			get
			{
				return true;
			}
		}

		public override bool IsParallelInterruptable
		{
			get
			{
				return false;
			}
		}

		public override bool IsCancelable
		{
			get
			{
				return false;
			}
		}

		public override bool IsComplete
		{
			get
			{
				return this.state == MechHeatSequence.HeatSequenceState.Finished;
			}
		}

		/// <summary>
		/// Size 0 and ShouldSave false keep this sequence out of saves, so the Save, Load and
		/// LoadComplete bodies stay empty.
		/// </summary>
		public override int Size()
		{
			return 0;
		}

		public override bool ShouldSave()
		{
			return false;
		}

		public override void Save(SerializationStream stream)
		{
		}

		public override void Load(SerializationStream stream)
		{
		}

		public override void LoadComplete()
		{
		}

		private MechHeatSequence.HeatSequenceState state;

		private float timeInCurrentState;

		private const float timeToDelay = 0.05f;

		private const float timeToRise = 0.1f;

		private const float timeToFall = 0.1f;

		/// <summary>
		/// None is only the field default; the constructor replaces it with Delaying before any
		/// update.
		/// </summary>
		private enum HeatSequenceState
		{
			None,
			Delaying,
			Rising,
			Falling,
			Finished
		}
	}
}
