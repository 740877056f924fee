/*
 * Triggering this result queues a TutorialPromptResultMessage that carries the configured prompt
 * identifier. The message goes through the load-aware queue, so the prompt is handled when the
 * message is processed rather than inside Trigger. Every other override defers to the base class.
 * Size, Save and Load add nothing of their own, and ShouldSave always returns true.
 */
namespace BattleTech.Framework
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using ZENVORIA.Util;

    [SerializableContract("TutorialPromptResult")]
    public class TutorialPromptResult : DesignResult
    {
        /// <summary>
        /// The identifier is sent unchanged in the queued message. Validate does not check it.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public TutorialPromptIdentifier prompt;

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);
            // A new message is queued on every trigger, so triggering twice queues two prompts.
            EncounterLayerParent.EnqueueLoadAwareMessage(new TutorialPromptResultMessage(this.prompt));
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
