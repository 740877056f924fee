using System;
using UnityEngine;

using ZENVORIA;
using ZENVORIA.Util;
using BattleTech.UI;

namespace BattleTech {
	/// <summary>
	/// Runs the AI team's interrupt phase each update until OnInterruptUpdate reports it is done.
	/// It is saved, so a load can resume partway through the phase.
	/// </summary>
	public class InterruptPhaseSequence : SequenceBase {
		public String teamGuid;
		private bool teamInitialized = false;
		private bool isComplete = false;

		private AITeam aiTeam = null;

		public InterruptPhaseSequence(CombatGameState combat, String teamGuid, int messageIndex) : base(combat) {
			this.teamGuid = teamGuid;
			this.MessageIndex = messageIndex;
		}

		public override bool IsComplete { get { return this.isComplete; } }

		/// <summary>
		/// Looked up by guid on first use, so it still resolves after Load, which restores only
		/// teamGuid.
		/// </summary>
		private AITeam AITeam {
			get {
				if (this.aiTeam == null) {
					this.aiTeam = this.Combat.ItemRegistry.GetItemByGUID<AITeam>(this.teamGuid);

				}
				return this.aiTeam;
			}
		}
		public override void OnAdded() {
			base.OnAdded();
		}

		public override void OnUpdate() {
			// teamInitialized is saved, so a sequence loaded after its first update does not call
			// InitForInterruptPhase again.
			if (!teamInitialized) {
				teamInitialized = true;
				AITeam.InitForInterruptPhase();
			}
			isComplete = this.AITeam.OnInterruptUpdate();
		}

		public override void OnSuspend() {}
		public override void OnResume() {}
		public override void OnCanceled() {}
		public override void OnUndo() {}
		public override void OnComplete() {}

		// should only autosort valid interrupt sequences as children
		public override bool IsValidMultiSequenceChild { get { return false; } }
		public override bool AutoCombineSameType { get { return false; } }

		// don't allow any sequences added to merge with parallel
		public override bool IsParallelInterruptable { get { return false; } }

		// we should NEVER cancel instead of complete
		public override bool IsCancelable { get { return false; } }

		// standard size method returns the number of bytes the message will take when
		//   serialized to a byte array
		public override int Size() {
			// Must total exactly what Save writes: one string and two bools.
			return 0
				+ ZENVORIA.Util.Serialization.StorageSpaceString(teamGuid)
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL // for teamInitialized
				+ ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL; // for isComplete
		}

		// returns true if this message should be saved
		public override bool ShouldSave() {
			return true;
		}

		// ssave any instance data to this stream
		public override void Save(SerializationStream stream) {
			// This write order must match the read order in Load.
			stream.PutString(this.teamGuid);
			stream.PutBool(this.teamInitialized);
			stream.PutBool(this.isComplete);
		}

		// load any instance data from this stream.
		// Should be matched with the write order above
		public override void Load(SerializationStream stream) {
			this.teamGuid = stream.GetString ();
			this.teamInitialized = stream.GetBool();
			this.isComplete = stream.GetBool();
		}

		public override void LoadComplete() {
		}
	}
}
