/*
 * Holds an ordered list of signal results and applies each operation to the entries in turn.
 * Transmit fires every entry with the same incoming type and sender name, and Validate merges the
 * entries' findings. Save writes a count followed by each entry. Load reuses entries that already
 * exist and appends new ones for any extra saved entries.
 */
using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("SignalResultList")]
    public class SignalResultList : ISaveable {
        /// <summary>
        /// Indexes straight into contents, so an out-of-range index throws as List&lt;T&gt; does.
        /// </summary>
        public SignalResult this[int i] {
            get {
                return this.contents[i];
            }
            set {
                this.contents[i] = value;
            }
        }

        public int Count {
            get {
                return this.contents.Count;
            }
        }

        public bool ShouldSave() {
            return true;
        }

        public virtual int Size() {
            int size = 0;
            // The leading int is the entry count that Save writes first.
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.Count; i++) {
                size += this[i].Size();
            }
            return size;
        }

        public virtual void Save(SerializationStream stream) {
            stream.PutInt(this.Count);
            for (int i = 0; i < this.Count; i++) {
                this[i].Save(stream);
            }
        }

        public virtual void Load(SerializationStream stream) {
            // The saved count may be larger than, equal to or smaller than the current list. When
            // it is smaller, entries past it keep their current state.
            int @int = stream.GetInt();
            for (int i = 0; i < @int; i++) {
                // An entry the list already holds loads in place and keeps its combat, as the
                // response group loads its responses; a saved entry past the list's end is added.
                if (i < this.contents.Count) {
                    this.contents[i].Load(stream);
                } else {
                    SignalResult signalResult = new SignalResult();
                    signalResult.Load(stream);
                    this.contents.Add(signalResult);
                }
            }
        }

        public void LoadComplete() {
        }

        /// <summary>
        /// Entries fire in index order, and each queues its own signal message, so the messages are
        /// queued in that same order.
        /// </summary>
        public void Transmit(SignalType originalSignalType, string transmittingName) {
            for (int i = 0; i < this.contents.Count; i++) {
                this.contents[i].Transmit(originalSignalType, transmittingName);
            }
        }

        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, string designName, EncounterObjectGameLogic containingObject) {
            List<EncounterObjectValidationEntry> list = new List<EncounterObjectValidationEntry>();
            for (int i = 0; i < this.contents.Count; i++) {
                // A null slot is not validated. It yields a missing-field entry that names its
                // index, such as "transmissionList Entry #2".
                if (this.contents[i] == null) {
                    EncounterObjectValidationEntry item = EncounterObjectValidationEntry.MissingRequiredField(containingObject, designName, string.Format("transmissionList Entry #{0}", i));
                    list.Add(item);
                } else {
                    list.AddRange(this.contents[i].Validate(encounterObjectDict, containingObject, designName));
                }
            }
            return list;
        }

        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<SignalResult> contents = new List<SignalResult>();
    }
}
