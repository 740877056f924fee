/*
 * Plays a list of DialogueItems one after another as one encounter object. PlayDialogueSequence
 * resets a cursor, and PlayNextDialogue advances it. Items whose target object is Finished are
 * skipped, and the others are triggered. Completion messages for dialogues and for nested
 * sequences both advance the cursor when their acting guid matches the current item. Once past the
 * end, the sequence publishes DialogueSequenceComplete, which lets an outer sequence move on.
 * Validation requires a non-empty list and uses shared guid tracking with DialogueItem to report
 * loops.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech;

[SerializableContract("DialogueSequenceGameLogic")]
public class DialogueSequenceGameLogic : EncounterObjectGameLogic
{
    [SerializableMember(SerializationTarget.All)]
    public bool isInterruptDialogue = true;

    [SerializableMember(SerializationTarget.All)]
    public List<DialogueItem> dialogueList = new List<DialogueItem>();

    /// <summary>
    /// Cursor into dialogueList: -1 before starting, a valid index while playing, and Count once
    /// finished. It is not saved.
    /// </summary>
    private int playingDialogueIndex = -1;

    public override TaggedObjectType Type => TaggedObjectType.DialogueSequence;

    /// <summary>
    /// True only while the cursor points at a real item. For a 3-item list, -1 and 3 both read as
    /// not playing.
    /// </summary>
    public bool IsPlayingDialogueSequence
    {
        get
        {
            if (playingDialogueIndex >= 0)
            {
                return playingDialogueIndex < dialogueList.Count;
            }
            return false;
        }
    }

    public override void AlwaysInit(CombatGameState combat)
    {
        base.AlwaysInit(combat);
        // Both message types go to the same handler, so a nested sequence's completion advances
        // this sequence just as a single dialogue's does.
        messageMemory.TrackMethod(MessageCenterMessageType.OnDialogueComplete, OnDialogueComplete);
        messageMemory.TrackMethod(MessageCenterMessageType.OnDialogueSequenceComplete, OnDialogueComplete);
    }

    protected override void SubscribeToMessages(bool shouldAdd)
    {
        base.SubscribeToMessages(shouldAdd);
        messageMemory.Subscribe(MessageCenterMessageType.OnDialogueComplete, OnDialogueComplete, shouldAdd);
        messageMemory.Subscribe(MessageCenterMessageType.OnDialogueSequenceComplete, OnDialogueComplete, shouldAdd);
    }

    public void PlayDialogueSequence()
    {
        if (IsState(EncounterObjectStatus.Finished))
        {
            LogMessage("This dialogue sequence is off, so we're ignoring the PlayDialogueSequence");
        }
        else if (IsPlayingDialogueSequence)
        {
            LogError("This dialogue sequence is actively playing so we're ignoring the PlayDialogueSequence", false);
        }
        else
        {
            // Resetting to -1 lets the first increment land on index 0, and also lets a sequence
            // that ran to the end be played again.
            playingDialogueIndex = -1;
            PlayNextDialogue();
        }
    }

    private void PlayNextDialogue()
    {
        playingDialogueIndex++;
        if (playingDialogueIndex < dialogueList.Count)
        {
            string text = $"Playing dialogue index[{playingDialogueIndex}]";
            LogMessage(text);
            DialogueItem dialogueItem = dialogueList[playingDialogueIndex];
            // The item's target must be registered. An already Finished target is skipped by
            // recursing, one level per consecutive finished item.
            if (Combat.ItemRegistry.GetItemByGUID<EncounterObjectGameLogic>(dialogueItem.DialogueGuid).IsState(EncounterObjectStatus.Finished))
            {
                PlayNextDialogue();
            }
            else
            {
                // The cursor does not move here; it waits for OnDialogueComplete to receive the
                // matching completion message.
                dialogueItem.TriggerDialogue(Combat.ItemRegistry, isInterruptDialogue);
            }
        }
        else
        {
            LogMessage("Dialogue Sequence complete.");
            // The cursor is left at Count, so IsPlayingDialogueSequence becomes false.
            DialogueSequenceComplete msg = new DialogueSequenceComplete(encounterObjectGuid);
            Combat.MessageCenter.PublishMessage(msg);
        }
    }

    private void OnDialogueComplete(MessageCenterMessage message)
    {
        // Messages arriving while no item is playing are ignored.
        if (playingDialogueIndex >= 0 && playingDialogueIndex < dialogueList.Count)
        {
            DialogueItem dialogueItem = dialogueList[playingDialogueIndex];
            // Assumes both subscribed message types are EncounterObjectMessages. A completion for
            // any other object leaves the cursor where it is.
            if ((message as EncounterObjectMessage).actingObjectGuid == dialogueItem.DialogueGuid)
            {
                PlayNextDialogue();
            }
        }
    }

    public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
    {
        // One guid list is shared across the whole recursive check, including nested sequences.
        List<string> dialogueGuidList = new List<string>();
        List<EncounterObjectValidationEntry> list = base.Validate(encounterObjectDict);
        if (dialogueList.Count == 0)
        {
            EncounterObjectValidationEntry missingListError = EncounterObjectValidationEntry.MissingRequiredField(this, base.name, "DialogueList");
            list.Add(missingListError);
        }
        CheckForDuplicateDialogueGuids(dialogueGuidList, list);
        return list;
    }

    public void CheckForDuplicateDialogueGuids(List<string> dialogueGuidList, List<EncounterObjectValidationEntry> validationErrors)
    {
        // Seeing this sequence's guid again means a loop. It is reported, and descent stops so the
        // recursion ends.
        if (dialogueGuidList.Contains(encounterObjectGuid))
        {
            string desc = BuildLoopDetectedMessage(this, this);
            validationErrors.Add(EncounterObjectValidationEntry.GenericGameLogicError(this, base.name, desc));
            return;
        }
        dialogueGuidList.Add(encounterObjectGuid);
        for (int i = 0; i < dialogueList.Count; i++)
        {
            dialogueList[i].CheckForDuplicateDialogueGuids(this, dialogueGuidList, validationErrors);
        }
    }

    public static string BuildLoopDetectedMessage(DialogueSequenceGameLogic dialogueSequence, EncounterObjectGameLogic dupeObject)
    {
        // The duplicate object's log text is embedded inside the sequence's own log message.
        string text = $"Loop (duplicate guid) detected in dialogue sequence with item [{dupeObject.BuildLogMessage(string.Empty)}]";
        return dialogueSequence.BuildLogMessage(text);
    }

    public override int Size()
    {
        // Must match Save, which writes base data followed by the item array.
        return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceArray(dialogueList.ToArray(), false);
    }

    public override bool ShouldSave()
    {
        return true;
    }

    public override void Save(SerializationStream stream)
    {
        base.Save(stream);
        stream.PutArray(dialogueList.ToArray(), false);
    }

    public override void Load(SerializationStream stream)
    {
        base.Load(stream);
        // Reads back the array that Save wrote with PutArray and rebuilds the list from it.
        DialogueItem[] uniformArray = stream.GetUniformArray<DialogueItem>();
        dialogueList = new List<DialogueItem>(uniformArray);
    }

    public override string ToJSON()
    {
        return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
        return JSONSerializationUtility.ToJSON(new DialogueSequenceGameLogic());
    }
}
