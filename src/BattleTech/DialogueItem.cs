/*
 * One step in a dialogue sequence, pointing at either a single dialogue or a nested dialogue
 * sequence through two refs. Whenever the dialogue ref has a guid it takes precedence in
 * TriggerDialogue and DialogueGuid alike. This lets the owning sequence match completion messages
 * against the same guid it triggered. CheckForDuplicateDialogueGuids checks both refs and recurses
 * into nested sequences with one shared guid list, so repeated or looping references become
 * validation errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech;

[SerializableContract("DialogueSequenceGameLogic")]
[Serializable]
public class DialogueItem : ISaveable, IJsonTemplated
{
    [SerializableMember(SerializationTarget.All)]
    public DialogueRef dialogue = new DialogueRef();

    [SerializableMember(SerializationTarget.All)]
    public DialogueSequenceRef dialogueSequence = new DialogueSequenceRef();

    public void TriggerDialogue(ItemRegistry itemRegistry, bool isInterruptDialogue)
    {
        if (dialogue.HasGuid)
        {
            // The interrupt flag only reaches single dialogues. A nested sequence plays with its
            // own isInterruptDialogue setting.
            dialogue.GetEncounterObject(itemRegistry).TriggerDialogue(isInterruptDialogue);
        }
        else
        {
            // Reached whenever the dialogue ref has no guid.
            dialogueSequence.GetEncounterObject(itemRegistry).PlayDialogueSequence();
        }
    }

    public string DialogueGuid
    {
        get
        {
            if (dialogue.HasGuid)
            {
                return dialogue.EncounterObjectGuid;
            }
            return dialogueSequence.EncounterObjectGuid;
        }
    }

    public void CheckForDuplicateDialogueGuids(DialogueSequenceGameLogic dialogueSequenceGameLogic, List<string> dialogueGuidList, List<EncounterObjectValidationEntry> validationErrors)
    {
        if (dialogue.HasGuid)
        {
            // A guid seen earlier in this sequence or in any sequence it nests is reported rather
            // than added again. For example, items [A, B, A] report the second A.
            if (dialogueGuidList.Contains(dialogue.EncounterObjectGuid))
            {
                string desc = DialogueSequenceGameLogic.BuildLoopDetectedMessage(dialogueSequenceGameLogic, dialogue.encounterObject);
                validationErrors.Add(EncounterObjectValidationEntry.GenericGameLogicError(dialogueSequenceGameLogic, dialogueSequenceGameLogic.name, desc));
            }
            else
            {
                dialogueGuidList.Add(dialogue.EncounterObjectGuid);
            }
        }
        // Both refs are checked independently here, although playback uses only one of them.
        if (dialogueSequence.HasGuid)
        {
            // Finds the nested sequence by guid among the children of the enclosing
            // EncounterLayerData.
            DialogueSequenceGameLogic nestedSequence = dialogueSequenceGameLogic.GetComponentInParent<EncounterLayerData>().GetComponentsInChildren<DialogueSequenceGameLogic>().FirstOrDefault((DialogueSequenceGameLogic ds) => ds.encounterObjectGuid == dialogueSequence.EncounterObjectGuid);
            // The nested call adds its own guid before descending, so a sequence that reaches
            // itself is reported once and recursion stops.
            nestedSequence.CheckForDuplicateDialogueGuids(dialogueGuidList, validationErrors);
        }
    }

    public virtual int Size()
    {
        // Must equal the bytes written by Save: the dialogue ref followed by the sequence ref.
        return 0 + dialogue.Size() + dialogueSequence.Size();
    }

    public virtual bool ShouldSave()
    {
        return true;
    }

    public virtual void Save(SerializationStream stream)
    {
        dialogue.Save(stream);
        dialogueSequence.Save(stream);
    }

    public virtual void Load(SerializationStream stream)
    {
        // New refs are created before reading, so no state from before the load carries over.
        dialogue = new DialogueRef();
        dialogue.Load(stream);
        dialogueSequence = new DialogueSequenceRef();
        dialogueSequence.Load(stream);
    }

    public virtual void LoadComplete()
    {
    }

    public virtual string ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public virtual void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public virtual string GenerateJSONTemplate()
    {
        return JSONSerializationUtility.ToJSON(new DialogueItem());
    }
}
