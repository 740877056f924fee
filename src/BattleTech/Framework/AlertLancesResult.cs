/*
 * Makes each configured lance broadcast an alert when the result fires. The lance list holds
 * spawner references. ReattachReferences resolves each one against the encounter object
 * dictionary, and Trigger then asks each reference for its Lance in the current combat. Validate
 * reports an empty list and each null entry, and the stream methods carry only base data.
 */
using BattleTech.ModSupport;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("AlertLancesResult")]
    public class AlertLancesResult : DesignResult
    {
        /// <summary>
        /// Defaults to an empty array rather than null, so Trigger and ReattachReferences can loop
        /// over it with no null check when nothing is configured.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.None)]
        public LanceSpawnerRef[] alertLanceList = new LanceSpawnerRef[0];

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);
            // Lances are alerted in list order, and an empty list alerts none.
            for (int i = 0; i < this.alertLanceList.Length; i++)
            {
                Lance lance = this.alertLanceList[i].GetLance(combat);
                lance.BroadcastAlert();
            }
        }

        public override void SaveSerialBoxData()
        {
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData()
        {
            base.LoadSerialBoxData();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // Every entry has its reference resolved against the same dictionary the base just
            // used, before Trigger's GetLance relies on it.
            for (int i = 0; i < this.alertLanceList.Length; i++)
            {
                this.alertLanceList[i].ReattachReference(encounterObjectDictionary);
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            // A null or empty list produces a single error. The loop below still runs for any
            // non-null list, so null entries inside it add their own errors.
            if (this.alertLanceList == null || this.alertLanceList.Length == 0)
            {
                EncounterObjectValidationEntry invalidLanceMessage = new EncounterObjectValidationEntry();
                invalidLanceMessage.encounterObject = containingObject;
                invalidLanceMessage.validationError = containingObjectName + ".AlertLancesResult must have at least one lance specified in the Alert Lance List.";
                validationErrorMessages.Add(invalidLanceMessage);
            }
            // The null test sits in the loop condition, so a null list skips the loop instead of
            // throwing. Example: the list [A, null] gives no empty-list error, one missing-field
            // error for index 1, and A's own validation results under the name lanceSpawnerRef.0.
            for (int i = 0; this.alertLanceList != null && i < this.alertLanceList.Length; i++)
            {
                LanceSpawnerRef alertLance = this.alertLanceList[i];
                if (alertLance == null)
                {
                    EncounterObjectValidationEntry missingLanceMessage = EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, string.Format("Alert Lance [{0}]", i));
                    validationErrorMessages.Add(missingLanceMessage);
                }
                else
                {
                    validationErrorMessages.AddRange(alertLance.Validate(encounterObjectDict, containingObject, containingObjectName, string.Format("lanceSpawnerRef.{0}", i)));
                }
            }

            return validationErrorMessages;
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {

        }
    }
}
