/*
 * Triggering this result queues a TutorialSpecialResultMessage that carries the configured
 * tutorial identifier and action. The message goes through the load-aware queue, so the work
 * happens when the message is processed rather than inside Trigger. Every other override defers to
 * the base class. Size, Save and Load add nothing of their own, and ShouldSave always returns
 * true.
 */
namespace BattleTech.Framework
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using ZENVORIA.Util;

    [SerializableContract("TutorialSpecialResult")]

    public class TutorialSpecialResult : DesignResult
    {
        /// <summary>
        /// Sent together with action in every queued message. Validate checks neither value.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public SpecialTutorialIdentifier id;
        [SerializableMember(SerializationTarget.All)] public SpecialTutorialAction action;

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);
            // A new message is queued on each trigger, and the id and action values are passed in
            // the same order they are declared.
            EncounterLayerParent.EnqueueLoadAwareMessage(new TutorialSpecialResultMessage(this.id, this.action));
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
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            return base.Validate(encounterObjectDict, containingObject, containingObjectName);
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

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
