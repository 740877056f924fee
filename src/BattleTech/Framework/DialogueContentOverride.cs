/*
 * Holds one overridable line of contract dialogue: its text, color, speaker cast id, emote, audio
 * and camera settings. SetContractContext must run before GetWords, because it stores the contract
 * that interpolates the text and resolves team-leader placeholder cast ids through the contract's
 * GameContext. The interpolated Text is cached and cleared when the game's message center reports
 * a language change, so the next GetWords interpolates again. Copy and the DialogueContent
 * constructor move only the plain settings; neither carries the contract or the cached text.
 */
using Localize;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace BattleTech.Framework
{
    [Serializable]
    public class DialogueContentOverride : BattleTech.Common.ICopyable<DialogueContentOverride>
    {
        /// <summary>
        /// Cache of the interpolated words; null until the first GetWords call and set back to null
        /// by OnLanguageChanged.
        /// </summary>
        private Text _Words = null;

        /// <summary>
        /// Not serialized, so after deserialization or Copy it stays null until SetContractContext
        /// sets it.
        /// </summary>
        [NonSerialized]
        private Contract contract = null;

        public string words = "";

        /// <summary>
        /// The color the words appear as
        /// </summary>
        public Color wordsColor = Color.white;

        public DialogCameraDistance cameraDistance;
        public DialogCameraHeight cameraHeight;

        /// <summary>
        /// This is the CastDef used for this dialog
        /// </summary>
        public string selectedCastDefId = string.Empty;

        public CastMemberEmote emote = CastMemberEmote.Default;

        public string audioName = string.Empty;

        public string cameraFocusGuid = string.Empty;
        /// <summary>
        /// Defaults to -1; the DialogueContent constructor copies the source's revealRadius over
        /// it.
        /// </summary>
        public float revealRadius = -1.0F;

        /// <summary>
        /// Subscribes to language-change messages only when a game instance exists; Copy goes
        /// through this constructor, so copies subscribe as well.
        /// </summary>
        public DialogueContentOverride()
        {
            if (UnityGameInstance.HasInstance)
            {
                UnityGameInstance.Instance.Game.MessageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, this.OnLanguageChanged);
            }
        }

        public DialogueContentOverride(DialogueContent dialogueContent)
        {
            this.words = dialogueContent.words;
            this.wordsColor = dialogueContent.wordsColor;
            this.selectedCastDefId = dialogueContent.selectedCastDefId;
            this.emote = dialogueContent.emote;
            // The audio name comes from the source's audioEventEntryText, and the focus is stored
            // as the guid of its cameraFocus reference.
            this.audioName = dialogueContent.audioEventEntryText;
            this.cameraFocusGuid = dialogueContent.cameraFocus.EncounterObjectGuid;
            this.cameraDistance = dialogueContent.cameraDistance;
            this.cameraHeight = dialogueContent.cameraHeight;
            this.revealRadius = dialogueContent.revealRadius;

            if (UnityGameInstance.HasInstance)
            {
                UnityGameInstance.Instance.Game.MessageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, this.OnLanguageChanged);
            }
        }

        /// <summary>
        /// Removes the language-change subscription added by the constructors, again only if a game
        /// instance exists at that time.
        /// </summary>
        ~DialogueContentOverride()
        {
            if (UnityGameInstance.HasInstance)
            {
                UnityGameInstance.Instance.Game.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, this.OnLanguageChanged);
            }
        }

        /// <summary>
        /// Interpolates the words by calling Contract.Interpolate
        /// </summary>
        public Text GetWords()
        {
            // Interpolation runs once per language; later calls return the cached Text until
            // OnLanguageChanged clears it.
            if (this._Words == null)
            {
                this._Words = this.contract.Interpolate(this.words);
            }
            return this._Words;
        }

        public void ExportContractFromEditor()
        {
            // No export to do from the editor
        }

        public void SetContractContext(Contract contract)
        {
            this.contract = contract;
            // Storing the contract first and then resolving the cast id means GetWords and the
            // leader lookup use the same contract.
            this.ApplyCastDef(contract);
        }

        private void OnLanguageChanged(MessageCenterMessage msg)
        {
            _Words = null;
        }

        /// <summary>
        /// This actually looks up the castDef for this dialogue and applies it
        /// </summary>
        /// <param name="contract"></param>
        private void ApplyCastDef(Contract contract)
        {
            // Each of the six team-leader placeholders maps to one GameContext team tag; e.g.
            // castDef_TeamLeader_Target looks up TeamTarget, casts it to TeamOverride and replaces
            // the id with that team's teamLeaderCastDefId. Any other id is left unchanged, and
            // once replaced the placeholder is gone, so later Copy calls carry the resolved id.
            if (this.selectedCastDefId == CastDef.castDef_TeamLeader_Employer)
            {
                TeamOverride employerTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamEmployer) as TeamOverride;
                this.selectedCastDefId = employerTeam.teamLeaderCastDefId;
            }
            else if (this.selectedCastDefId == CastDef.castDef_TeamLeader_EmployersAlly)
            {
                TeamOverride employersAllyTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamEmployersAlly) as TeamOverride;
                this.selectedCastDefId = employersAllyTeam.teamLeaderCastDefId;
            }
            else if (this.selectedCastDefId == CastDef.castDef_TeamLeader_Target)
            {
                TeamOverride targetTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamTarget) as TeamOverride;
                this.selectedCastDefId = targetTeam.teamLeaderCastDefId;
            }
            else if (this.selectedCastDefId == CastDef.castDef_TeamLeader_TargetsAlly)
            {
                TeamOverride targetsAllyTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamTargetsAlly) as TeamOverride;
                this.selectedCastDefId = targetsAllyTeam.teamLeaderCastDefId;
            }
            else if (this.selectedCastDefId == CastDef.castDef_TeamLeader_Neutral)
            {
                TeamOverride neutralTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamNeutralToAll) as TeamOverride;
                this.selectedCastDefId = neutralTeam.teamLeaderCastDefId;
            }
            else if (this.selectedCastDefId == CastDef.castDef_TeamLeader_Hostile)
            {
                TeamOverride hostileTeam = contract.GameContext.GetObject(GameContextObjectTagEnum.TeamHostileToAll) as TeamOverride;
                this.selectedCastDefId = hostileTeam.teamLeaderCastDefId;
            }
        }

        public void ApplyContractOverride(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            // No contract overrides required
        }

        /// <summary>
        /// Copies this DialogueContentOverride
        /// </summary>
        public DialogueContentOverride Copy()
        {
            // Only the serialized settings are copied; the new instance has no contract and no
            // cached words.
            DialogueContentOverride copiedDialogueContentOverride = new DialogueContentOverride();
            copiedDialogueContentOverride.words = this.words;
            copiedDialogueContentOverride.wordsColor = this.wordsColor;
            copiedDialogueContentOverride.selectedCastDefId = this.selectedCastDefId;
            copiedDialogueContentOverride.emote = this.emote;
            copiedDialogueContentOverride.audioName = this.audioName;
            copiedDialogueContentOverride.cameraFocusGuid = this.cameraFocusGuid;
            copiedDialogueContentOverride.cameraDistance = this.cameraDistance;
            copiedDialogueContentOverride.cameraHeight = this.cameraHeight;
            copiedDialogueContentOverride.revealRadius = this.revealRadius;
            return copiedDialogueContentOverride;
        }

        /// <summary>
        /// Builds a "Mad-Lib" style summary of the sim game event
        /// </summary>
        internal void ToMadLibReport(StringBuilder madLibReport, int indentLevel)
        {
            // Writes the cast id and the raw, uninterpolated words at the given indent, then a
            // blank line to separate entries.
            string indentionText = SimGameEventDef.GetIndentionText(indentLevel);

            madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Cast Def", this.selectedCastDefId));
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Words", this.words));
            madLibReport.AppendLine();
        }
    }
}
