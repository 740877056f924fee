/*
 * Holds a list of smart trigger responses and forwards each lifecycle, validation and save call to
 * every one of them in list order. Save writes the count and then each response, and Load reads
 * saved data into the existing responses by position. Message hookup goes through
 * ListenToMessages.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework.Save;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Framework {
    [Serializable]
    [SerializableContract("SmartTriggerResponseGroup")]
    public class SmartTriggerResponseGroup : ISaveable, IFrameworkSave {
        public void AlwaysInit(CombatGameState combat) {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].AlwaysInit(combat);
            }
        }

        public void BeforeSave() {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].BeforeSave();
            }
        }

        public void WillLoadFromSave() {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].WillLoadFromSave();
            }
        }

        public void EncounterResume(LoadRequest loadRequest) {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].EncounterResume(loadRequest);
            }
        }

        public void ContractInitialize(EncounterObjectGameLogic source) {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].ContractInitialize(source);
            }
        }

        /// <summary>
        /// Takes a flag but does no work.
        /// </summary>
        public void SubscribeToMessages(bool shouldAdd) {
        }

        public void ListenToMessages(MessageCenter messageCenter) {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].ListenToMessages(messageCenter);
            }
        }

        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject) {
            List<EncounterObjectValidationEntry> list = new List<EncounterObjectValidationEntry>();
            for (int i = 0; i < this.triggerList.Count; i++) {
                // Findings from all responses are merged into one list; an empty group returns an
                // empty list.
                list.AddRange(this.triggerList[i].Validate(encounterObjectDict, containingObject));
            }
            return list;
        }

        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary) {
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].ReattachReferences(encounterObjectDictionary);
            }
        }

        public bool ShouldSave() {
            return true;
        }

        public int Size() {
            int size = 0;
            // The leading int is the response count that Save writes first.
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.triggerList.Count; i++) {
                size += this.triggerList[i].Size();
            }
            return size;
        }

        public void Save(SerializationStream stream) {
            stream.PutInt(this.triggerList.Count);
            for (int i = 0; i < this.triggerList.Count; i++) {
                this.triggerList[i].Save(stream);
            }
        }

        public void Load(SerializationStream stream) {
            // This is the saved count; responses past it keep their current state.
            int @int = stream.GetInt();
            for (int i = 0; i < @int; i++) {
                if (i < this.triggerList.Count) {
                    this.triggerList[i].Load(stream);
                } else {
                    // A saved response with no matching list entry is read into a new instance
                    // that is then dropped. This consumes its bytes so the stream stays in
                    // position for what follows, but that response's state is not kept.
                    new SmartTriggerResponse().Load(stream);
                }
            }
        }

        public void LoadComplete() {
        }

        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<SmartTriggerResponse> triggerList = new List<SmartTriggerResponse>();
    }
}
