/*
 * Cleans up a fixed list of spawned objects as soon as the sequence is added. OnAdded runs the
 * base setup, then calls Cleanup with the combat state on each entry in list order and marks the
 * sequence complete. IsComplete is therefore true by the time OnAdded returns. It may be a
 * multi-sequence child, but it cannot be interrupted, cancelled or saved.
 */
using System;
using System.Collections.Generic;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
	public class CleanupObjectSequence : MultiSequence
	{
		public List<ObjectSpawnData> ObjectsToCleanup { get; private set; }

		public CleanupObjectSequence(CombatGameState combat, List<ObjectSpawnData> objectsToCleanup) : base(combat)
		{
			this.ObjectsToCleanup = objectsToCleanup;
			// A null or empty list only logs an error, and construction still goes ahead.
			if (this.ObjectsToCleanup == null || this.ObjectsToCleanup.Count == 0)
			{
				CleanupObjectSequence.logger.LogError("CleanupObjectSequence created with null or empty cleanup dictionary");
			}
		}

		private void CleanupObjects()
		{
			// An empty list skips the loop and still marks the sequence complete.
			for (int i = 0; i < this.ObjectsToCleanup.Count; i++)
			{
				this.ObjectsToCleanup[i].Cleanup(this.Combat);
			}
			this.isComplete = true;
		}

		public override void OnAdded()
		{
			base.OnAdded();
			this.CleanupObjects();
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
				return this.isComplete;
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

		[NonSerialized]
		[JsonIgnore]
		private static readonly ILog logger = Logger.GetLogger("Generic", LogLevel.Warning);

		/// <summary>
		/// Set only by CleanupObjects and never cleared afterwards.
		/// </summary>
		[JsonIgnore]
		private bool isComplete;
	}
}
