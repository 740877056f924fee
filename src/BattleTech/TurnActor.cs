/*
 * Abstract base for turn-order participants, holding a GUID, an active flag and the current round
 * and phase. Round and phase hooks return lists of stack sequences for the caller to run, and the
 * base versions return empty lists; only OnRoundBegin and OnPhaseBegin record their number. Save
 * and Load handle GUID, IsActive, CurrentRound and CurrentPhase in that fixed order, and Size
 * totals the same four fields. The combat state is not written, so after loading it is attached
 * through SetCombatStatefromLoad.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("TurnActor")]
	public abstract class TurnActor : ISaveable, IGuid
	{
		private CombatGameState combat;

		public CombatGameState Combat
		{
			get
			{
				return this.combat;
			}
			protected set
			{
				this.combat = value;
			}
		}

		[SerializableMember(SerializationTarget.SaveGame)]
		public string GUID { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool IsActive { get; protected set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int CurrentRound { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public int CurrentPhase { get; private set; }

		public virtual int GetNumUnusedUnitsForCurrentPhase()
		{
			return 0;
		}

		public virtual List<AbstractActor> GetUnusedUnitsForCurrentPhase()
		{
			return null;
		}

		/// <summary>
		/// The GUID argument is not used, so GUID and Combat have to be supplied afterwards, for
		/// example by Load and SetCombatStatefromLoad.
		/// </summary>
		public static TurnActor GetNewTurnActor(string className, int GUID = 0)
		{
			// className is the saved GetType().ToString(); the parameterless constructor may be private.
			return (TurnActor)System.Activator.CreateInstance(System.Type.GetType(className), true);
		}

		protected TurnActor(string GUID, CombatGameState combat)
		{
			this.GUID = GUID;
			this.Combat = combat;
		}

		protected TurnActor()
		{
		}

		public virtual void OnCombatGameDestroyed()
		{
		}

		public void Init()
		{
		}

		/// <summary>
		/// Attaches the combat state only when none is set yet, returning true; otherwise it keeps
		/// the existing one and returns false.
		/// </summary>
		public bool SetCombatStatefromLoad(CombatGameState loadedCombatState)
		{
			if (this.Combat == null)
			{
				this.Combat = loadedCombatState;
				return true;
			}
			return false;
		}

		public void SetGuid(string newGUID)
		{
			this.GUID = newGUID;
		}

		public virtual List<IStackSequence> OnRoundBegin(int round)
		{
			this.CurrentRound = round;
			return new List<IStackSequence>();
		}

		/// <summary>
		/// Of the phase hooks, only this one updates the saved phase counter.
		/// </summary>
		public virtual List<IStackSequence> OnPhaseBegin(int phase)
		{
			this.CurrentPhase = phase;
			return new List<IStackSequence>();
		}

		public virtual List<IStackSequence> OnPhaseEnd(int phase)
		{
			return new List<IStackSequence>();
		}

		public virtual List<IStackSequence> TurnActorProcessActivation()
		{
			return new List<IStackSequence>();
		}

		public virtual List<IStackSequence> OnRoundEnd(int round)
		{
			return new List<IStackSequence>();
		}

		/// <summary>
		/// Must match Save: one string, one bool and two ints, in the same order as they are
		/// written.
		/// </summary>
		public virtual int Size()
		{
			return 0 + ZENVORIA.Util.Serialization.StorageSpaceString(this.GUID) + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
		}

		public virtual bool ShouldSave()
		{
			return true;
		}

		public virtual void Save(SerializationStream stream)
		{
			stream.PutString(this.GUID);
			stream.PutBool(this.IsActive);
			stream.PutInt(this.CurrentRound);
			stream.PutInt(this.CurrentPhase);
		}

		/// <summary>
		/// Reads the fields in exactly the order Save wrote them; reordering either side shifts and
		/// corrupts every later value.
		/// </summary>
		public virtual void Load(SerializationStream stream)
		{
			this.GUID = stream.GetString();
			this.IsActive = stream.GetBool();
			this.CurrentRound = stream.GetInt();
			this.CurrentPhase = stream.GetInt();
		}

		public virtual void LoadComplete()
		{
		}
	}
}
