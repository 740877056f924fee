/*
 * Models a delayed combat event that counts down across phase ends and then hands its event
 * sequence back to the caller to run. Init returns the sequence to run when the event is added.
 * OnPhaseEnd decrements the countdown and fires once it drops below zero. Each method returns a
 * list of sequences instead of running them itself. Save, Load and Size must agree on one field
 * order: the GUID, the countdown, a presence flag before each optional sequence, the ability, then
 * ShowInPhaseTrack.
 */
namespace BattleTech
{
    using System;
    using System.Collections.Generic;
    using fastJSON;
    using Harmony;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using Localize;
    using UnityEngine;

    public class TurnEvent : ISaveable
    {
        [JsonIgnore]
        public CombatGameState Combat { get; private set; }

        public string GUID { get; private set; }
        public IStackSequence OnAddSequence { get; private set; }
        public IStackSequence EventSequence { get; private set; }
        public Int32 PhaseCountdown { get; private set; }
        public AbilityDef CreatedFromAbility { get; private set; }
        [JsonIgnore]
        public Boolean IsComplete { get; private set; }

        public Boolean ShowInPhaseTrack { get; private set; }

        public TurnEvent(
                String GUID,
                CombatGameState combat,
                Int32 phaseCountdown,
                IStackSequence addSequence,
                IStackSequence eventSequence,
                AbilityDef createdFromAbility,
                Boolean showInPhaseTrack)
        {
            this.GUID = GUID;
            this.Combat = combat;
            this.PhaseCountdown = phaseCountdown;
            this.OnAddSequence = addSequence;
            this.EventSequence = eventSequence;
            this.CreatedFromAbility = createdFromAbility;
            this.ShowInPhaseTrack = showInPhaseTrack;
        }

        /// <summary>
        /// Returns an empty list when there is no add sequence, so callers can always iterate the
        /// result.
        /// </summary>
        public virtual List<IStackSequence> Init()
        {
            List<IStackSequence> list = new List<IStackSequence>();
            if (this.OnAddSequence != null)
            {
                list.Add(this.OnAddSequence);
            }
            return list;
        }

        /// <summary>
        /// Wraps EventSequence in a one-item list, even when it is null.
        /// </summary>
        public virtual List<IStackSequence> ExecuteTurnEvent()
        {
            return new List<IStackSequence>
            {
                EventSequence
            };
        }

        /// <summary>
        /// Fires on the phase end that takes the count below zero. Starting at 1, the first call
        /// leaves 0 and returns an empty list. The second call leaves -1, sets IsComplete,
        /// publishes TurnEventCompletedMessage and returns the event sequence. Later calls also
        /// find the count below zero and repeat all three steps, so IsComplete is how callers know
        /// the event already fired.
        /// </summary>
        public virtual List<IStackSequence> OnPhaseEnd()
        {
            this.PhaseCountdown--;
            if (this.PhaseCountdown < 0)
            {
                this.IsComplete = true;
                this.Combat.MessageCenter.PublishMessage(new TurnEventCompletedMessage(this.GUID));
                return this.ExecuteTurnEvent();
            }
            return new List<IStackSequence>();
        }

        /// <summary>
        /// Returns an empty list; it is virtual so a derived event can act at round end.
        /// </summary>
        public virtual List<IStackSequence> OnRoundEnd()
        {
            return new List<IStackSequence>();
        }

        /// <summary>
        /// Mirrors Save field for field: the GUID string, one int for the countdown, a bool flag
        /// plus the size of each sequence present, the ability, and a final bool. Any field added
        /// to Save needs a matching term here. CreatedFromAbility is read without a null check.
        /// </summary>
        public virtual Int32 Size()
        {
            Int32 totalSize = 0;
            totalSize += ZENVORIA.Util.Serialization.StorageSpaceString(this.GUID);
            totalSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            totalSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            if (OnAddSequence != null)
            {
                totalSize += OnAddSequence.Size();
            }
            totalSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            if (EventSequence != null)
            {
                totalSize += EventSequence.Size();
            }
            totalSize += CreatedFromAbility.Size();

            totalSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;

            return totalSize;
        }

        public virtual Boolean ShouldSave() => true;

        /// <summary>
        /// Each optional sequence is preceded by a presence flag so Load knows whether to read it.
        /// Combat and IsComplete are not written. CreatedFromAbility is saved without a null check,
        /// so it must be set.
        /// </summary>
        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(this.GUID);
            stream.PutInt(this.PhaseCountdown);
            stream.PutBool(this.OnAddSequence != null);
            if (this.OnAddSequence != null)
            {
                this.OnAddSequence.Save(stream);
            }
            stream.PutBool(this.EventSequence != null);
            if (this.EventSequence != null)
            {
                this.EventSequence.Save(stream);
            }
            this.CreatedFromAbility.Save(stream);

            stream.PutBool(ShowInPhaseTrack);
        }

        /// <summary>
        /// Reads in the same order as Save. A present sequence is loaded into the object already
        /// held in OnAddSequence or EventSequence, not into a new one, so those must be assigned
        /// before Load. The ability, by contrast, is rebuilt as a new AbilityDef. Combat and
        /// IsComplete keep whatever this instance already had.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.GUID = stream.GetString();
            this.PhaseCountdown = stream.GetInt();
            if (stream.GetBool())
            {
                this.OnAddSequence.Load(stream);
            }
            if (stream.GetBool())
            {
                this.EventSequence.Load(stream);
            }
            this.CreatedFromAbility = new AbilityDef();
            this.CreatedFromAbility.Load(stream);

            this.ShowInPhaseTrack = stream.GetBool();
        }

        /// <summary>
        /// Does nothing here; it is virtual so a derived event can add its own work.
        /// </summary>
        public virtual void LoadComplete()
        { }
    }
}
