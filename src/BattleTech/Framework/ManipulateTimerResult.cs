/*
 * Triggering this result finds the TimerObjective referenced by timerObjective in the combat's
 * ItemRegistry. It then pauses, resumes or resets that timer according to manipulateTimerAction,
 * and passes showObjective along to the call. Any other action value leaves the timer alone and
 * writes a warning to the "EncounterLogic" logger. ReattachReferences restores the timer reference
 * after the base references. Validate requires a timer GUID and an action other than
 * INVALID_UNSET. Size, Save and Load handle only the base class's data.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Logging;
using ZENVORIA.Util;

/// <summary>
/// Results for manipulating the timer
/// </summary>
namespace BattleTech.Framework
{
    [SerializableContract("ManipulateTimerResult")]
    public class ManipulateTimerResult : DesignResult
    {
        /// <summary>
        /// Picks the single timer operation that Trigger performs. INVALID_UNSET is rejected by
        /// Validate.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public ManipulateTimerAction manipulateTimerAction;

        /// <summary>
        /// Passed unchanged to whichever timer method runs.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public bool showObjective;

        [SerializableMember(SerializationTarget.All)] public TimerObjectiveRef timerObjective = new TimerObjectiveRef();

        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic");

        public ManipulateTimerResult()
        {
        }

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // The reference is resolved freshly from the registry on each trigger.
            BattleTech.Designed.TimerObjective encounterObject =
                this.timerObjective.GetEncounterObject(this.combat.ItemRegistry);

            switch (this.manipulateTimerAction)
            {
                case ManipulateTimerAction.Pause:
                    encounterObject.PauseTimer(this.showObjective);
                    break;
                case ManipulateTimerAction.Resume:
                    encounterObject.ResumeTimer(this.showObjective);
                    break;
                case ManipulateTimerAction.Reset:
                    encounterObject.ResetTimer(this.showObjective);
                    break;
                // Reached by INVALID_UNSET or any other unlisted value. The warning names the
                // value, and the timer is left untouched.
                default:
                    string warning =
                        $"ManipulateTimerResult - [{this.manipulateTimerAction}] is an unsupported ManipulateTimerAction";
                    logger.LogWarning(warning);
                    break;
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

            // Restores the timer reference from the dictionary after the base class has restored
            // its own references.
            this.timerObjective.ReattachReference(encounterObjectDictionary);
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject,
            string containingObjectName)
        {
            List<EncounterObjectValidationEntry> entries =
                base.Validate(encounterObjectDict, containingObject, containingObjectName);

            // A reference without a GUID cannot be resolved by Trigger, so it is reported as a
            // missing required field.
            if (!this.timerObjective.HasGuid)
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(
                    containingObject, containingObjectName,
                    $"ManipulateTimerResult.timerObjective");
                entries.Add(entry);
            }

            // Catches at validation time the value that Trigger would otherwise only log in its
            // default branch.
            if (this.manipulateTimerAction == ManipulateTimerAction.INVALID_UNSET)
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(
                    containingObject, containingObjectName, $"ManipulateTimerResult.manipulateTimerAction");
                entries.Add(entry);
            }

            return entries;
        }

        public override int Size()
        {
            int size = base.Size();

            return size;
        }

        /// <summary>
        /// Always true, so this result is written out unconditionally.
        /// </summary>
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

        /// <summary>
        /// Left empty, so this override does not run the base LoadComplete.
        /// </summary>
        public override void LoadComplete()
        {
        }
    }
}
