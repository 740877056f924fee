/*
 * Its only effect is running a callback when it finishes: IsComplete is always true, and
 * OnComplete then invokes the callback stored by the constructor. It cannot be cancelled,
 * interrupted, combined with others of its type or used as a multi-sequence child. It is never
 * saved and reports zero size.
 */
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
	public class AutoCompleteSequence : SequenceBase
	{
		public AutoCompleteSequence(CombatGameState Combat, SequenceFinished CompletedCallback) : base(Combat)
		{
			this.CompletedCallback = CompletedCallback;
		}

		public override void OnAdded()
		{
			base.OnAdded();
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
			// A null callback is allowed, and completion then does nothing.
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

		public override bool IsComplete
		{
			get
			{
				// Constant true, so completion never waits on OnUpdate, which is empty.
				return true;
			}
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

		public override int Size()
		{
			return 0;
		}

		public override bool ShouldSave()
		{
			// Nothing is written or read, so the callback is never restored from a save.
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
	}
}
