/*
 * Overrides one encounter dialogue, identified through a DialogueRef, with a name, an override
 * bucket id and an ordered list of DialogueContentOverride lines. SetContractContext hands the
 * contract to every line so each can resolve its cast id and later interpolate its words. Copy
 * builds a new DialogueRef and copies the content list, and ToMadLibReport writes the name, then
 * each line one indent deeper.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.Framework
{
    [Serializable]
    public class DialogueOverride : BattleTech.Common.ICopyable<DialogueOverride>
    {
        public DialogueRef dialogue;
        public string name;
        public string overrideDialogueBucketId;

        public List<DialogueContentOverride> dialogueContent = new List<DialogueContentOverride>();

        public DialogueOverride()
        {
        }

        public DialogueOverride(DialogueGameLogic dialogueGameLogic)
        {
            dialogue = new DialogueRef(dialogueGameLogic);
        }

        public string GUID
        {
            get
            {
                // With no dialogue reference the GUID is the empty string rather than a null
                // access.
                if (dialogue == null)
                {
                    return string.Empty;
                }
                else
                {
                    return dialogue.EncounterObjectGuid;
                }
            }
        }

        public void ExportContractFromEditor()
        {
        }

        public void SetContractContext(Contract contract)
        {
            // Must run before any line's GetWords, since each line needs the contract stored here.
            for (int i = 0; i < dialogueContent.Count; i++)
            {
                dialogueContent[i].SetContractContext(contract);
            }
        }

        /// <summary>
        /// Copies this DialogueOverride
        /// </summary>
        public DialogueOverride Copy()
        {
            DialogueOverride dialogueOverride = new DialogueOverride();
            dialogueOverride.dialogue = new DialogueRef(dialogue);
			dialogueOverride.name = name;
			dialogueOverride.overrideDialogueBucketId = overrideDialogueBucketId;
            // DialogueContentOverride.Copy leaves the contract unset, so SetContractContext has to
            // be called again on the copy.
            dialogueOverride.dialogueContent = Utilities.CopyUtils.CopyList(dialogueContent);
            return dialogueOverride;
        }

        /// <summary>
        /// Builds a "Mad-Lib" style summary of the sim game event
        /// </summary>
        internal void ToMadLibReport(System.Text.StringBuilder madLibReport, int indentLevel)
        {
            string indentionText = SimGameEventDef.GetIndentionText(indentLevel);

            madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Name", this.name));

            foreach (DialogueContentOverride content in this.dialogueContent)
            {
                content.ToMadLibReport(madLibReport, indentLevel + 1);
            }
        }
    }
}
