/*
 * A combat sequence tied to one team that does nothing on update and stays unfinished until
 * ForceComplete is set, because IsComplete reports only that flag. Suspend and resume just toggle
 * IsPaused, and completion invokes CompletedCallback if one is assigned. It will not combine, be
 * interrupted, be cancelled or serve as a multi-sequence child, and ShouldSave returns false, so
 * Save and Load write and read nothing.
 */
using BattleTech.Save.Test;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace BattleTech
{
	public class TeamActivationSequence : SequenceBase
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public bool ForceComplete;

		public Team team { get; private set; }

		/// <summary>
		/// The base constructor reads the team's combat state, so team must be non-null here.
		/// </summary>
		public TeamActivationSequence(Team team) : base(team.Combat)
		{
			this.team = team;
		}

		public override void OnAdded()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnSuspend()
		{
			this.IsPaused = true;
		}

		public override void OnResume()
		{
			this.IsPaused = false;
		}

		public override void OnComplete()
		{
			if (this.CompletedCallback != null)
			{
				this.CompletedCallback();
			}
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
				return false;
			}
		}

		public override bool AutoCombineSameType
		{
			get
			{
				return false;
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

		public override bool CanEndMission()
		{
			return true;
		}

		/// <summary>
		/// Completion rests entirely on outside code setting ForceComplete, since nothing in this
		/// class assigns it.
		/// </summary>
		public override bool IsComplete
		{
			get
			{
				return this.ForceComplete;
			}
		}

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

		public override void Hydrate(CombatGameState combatGameState, SerializableReferenceContainer references)
		{
			base.Hydrate(combatGameState, references);
		}

		public override void Dehdrate(SerializableReferenceContainer references)
		{
			base.Dehdrate(references);
		}

	}
}
