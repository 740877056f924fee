/*
 * Waits on a flag set from outside. IsComplete returns DropshipAnimationComplete, which the
 * constructor clears and only the public setter can raise. It cannot be a multi-sequence child,
 * combine with others of its type, be cancelled or interrupted, or be saved, and CanEndMission
 * returns false.
 */
using System;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	public class DropshipAnimationSequence : MultiSequence
	{

		public bool DropshipAnimationComplete { get; set; }

		public DropshipAnimationSequence(CombatGameState combat) : base(combat)
		{
			this.DropshipAnimationComplete = false;
		}

		private void UpdateTransform(float timeLeft, float rotLerp)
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

		public override Type DesiredParentType
		{
			get
			{
				return null;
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
			return false;
		}

		public override bool Contains(IStackSequence sequence)
		{
			// This is a reference comparison against this instance alone, so no child sequences
			// are searched.
			return this == sequence;
		}

		public override bool IsComplete
		{
			get
			{
				return this.DropshipAnimationComplete;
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
	}
}
