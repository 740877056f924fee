/*
 * Abstract base for sequences on the combat stack. The constructor stamps each sequence with a
 * GUID from the combat's stack manager and leaves the root GUID at -1 until OnAdded runs. Camera
 * focus is off by default, and subclasses supply the lifecycle, save and undo behavior. After a
 * load, Hydrate rebinds the combat state.
 */
using System;
using BattleTech.Save.Test;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	public abstract class SequenceBase : IStackSequence, ISaveable, IUndoable
	{
		protected CombatGameState Combat { get; set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public int SequenceGUID { get; set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public int MessageIndex { get; set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public int RootSequenceGUID { get; set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public bool IsValid { get; set; }

		[Serialization.SerializableMember(Serialization.SerializationTarget.SaveGame)]
		public bool IsPaused { get; set; }
		public SequenceFinished CompletedCallback { get; set; }

		public virtual Vector3 FocalPoint
		{
			get
			{
				return Vector3.zero;
			}
		}

		public virtual ICombatant FocalCombatant
		{
			get
			{
				return null;
			}
		}

		public virtual float FocalTimeRequired
		{
			get
			{
				return -1f;
			}
		}

		public bool RequiresCameraFocus
		{
			get
			{
				// True only for a non-negative focal time, so the base default of -1 means no
				// focus; an override returning 0 or more turns it on.
				return this.FocalTimeRequired >= 0f;
			}
		}

		public virtual bool Contains(IStackSequence sequence)
		{
			// Base matching is by reference only, so a sequence contains only itself.
			return this == sequence;
		}

		public virtual bool IsSaveableSequence
		{
			get
			{
				return false;
			}
		}

		public SequenceBase(CombatGameState Combat)
		{
			this.Combat = Combat;
			int nextStackUID = Combat.StackManager.NextStackUID;
			this.SequenceGUID = nextStackUID;
			// -1 marks the root as unassigned; OnAdded checks for it.
			this.RootSequenceGUID = -1;
		}

		public abstract void OnUpdate();
		public abstract void OnSuspend();
		public abstract void OnResume();
		public abstract void OnComplete();
		public virtual void OnAdded()
		{
			// A root set before adding is kept; otherwise the sequence becomes its own root, e.g.
			// GUID 7 with root -1 gets root 7.
			if (this.RootSequenceGUID == -1)
			{
				this.RootSequenceGUID = this.SequenceGUID;
			}
		}
		public abstract bool IsComplete { get; }

		public virtual Type DesiredParentType
		{
			get
			{
				return null;
			}
		}

		public virtual bool CanEndMission()
		{
			return false;
		}
		public abstract void OnCanceled();
		public abstract int Size();
		public abstract bool ShouldSave();
		public abstract void Save(SerializationStream stream);
		public abstract void Load(SerializationStream stream);
		public abstract void LoadComplete();
		public abstract void OnUndo();
		public abstract bool IsValidMultiSequenceChild { get; }
		public abstract bool AutoCombineSameType { get; }
		public abstract bool IsParallelInterruptable { get; }
		public abstract bool IsCancelable { get; }

		public virtual void Hydrate(CombatGameState combatGameState, SerializableReferenceContainer references)
		{
			// Combat has no serialization attribute, so a loaded sequence needs it restored here
			// before use.
			this.Combat = combatGameState;
		}
		
		public virtual void Dehdrate(SerializableReferenceContainer references)
		{
		}
	}
}
