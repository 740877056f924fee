/*
 * Holds the per-contract settings of one objective: title, description, whether it is primary, and
 * the results and dialogue to fire on success or failure. SetContractContext must run before
 * GetTitle or GetDescription, since both interpolate through the stored contract. It also
 * overwrites title and description with the interpolated text. Cached Text values are dropped when
 * the game language changes and rebuilt on the next read.
 */
using ZENVORIA.Collections;
using Localize;
using fastJSON;
using System;
using System.Collections.Generic;
using System.Text;
using BattleTech.Data;
using BattleTech.Common;
using System.Linq;

namespace BattleTech.Framework {

    // ██████╗ ██████╗      ██╗███████╗ ██████╗████████╗██╗██╗   ██╗███████╗███████╗
    //██╔═══██╗██╔══██╗     ██║██╔════╝██╔════╝╚══██╔══╝██║██║   ██║██╔════╝██╔════╝
    //██║   ██║██████╔╝     ██║█████╗  ██║        ██║   ██║██║   ██║█████╗  ███████╗
    //██║   ██║██╔══██╗██   ██║██╔══╝  ██║        ██║   ██║╚██╗ ██╔╝██╔══╝  ╚════██║
    //╚██████╔╝██████╔╝╚█████╔╝███████╗╚██████╗   ██║   ██║ ╚████╔╝ ███████╗███████║
    // ╚═════╝ ╚═════╝  ╚════╝ ╚══════╝ ╚═════╝   ╚═╝   ╚═╝  ╚═══╝  ╚══════╝╚══════╝

    [System.Serializable]
    public class ObjectiveOverride : BattleTech.Common.ICopyable<ObjectiveOverride>
    {
        public ObjectiveRef objective;
        public string title;
        /// <summary>
        /// Cached interpolation of title; null means the next GetTitle rebuilds it.
        /// </summary>
        private Text _Title = null;
        public string description;
        private Text _Description = null;
        public bool isPrimary;
       

        public string OnSuccessDialogueGUID;
        public string OnFailureDialogueGUID;
        public List<SimGameEventResult> OnSuccessResults = new List<SimGameEventResult>();
        public List<SimGameEventResult> OnFailureResults = new List<SimGameEventResult>();

        /// <summary>
        /// Set only by SetContractContext and not serialized, so a deserialized or copied object
        /// needs it set again.
        /// </summary>
        [System.NonSerialized]
        private Contract contract;

        /// <summary>
        /// Subscribes to language changes only when a game instance exists; objects built without
        /// one never have their caches reset.
        /// </summary>
        public ObjectiveOverride()
        {
            if (ZENVORIA.LazySingletonBehavior<UnityGameInstance>.HasInstance)
            {
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.MessageCenter.AddSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(this.OnLanguageChanged));
            }

        }

        /// <summary>
        /// Builds a delegate with the same target and method as the constructor's in order to
        /// remove that subscription.
        /// </summary>
        ~ObjectiveOverride()
        {
            if (ZENVORIA.LazySingletonBehavior<UnityGameInstance>.HasInstance)
            {
                ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnLanguageChanged, new ReceiveMessageCenterMessage(this.OnLanguageChanged));
            }
        }

        public ObjectiveOverride(ObjectiveGameLogic objectiveGameLogic) : this()
        {
            this.objective = new ObjectiveRef(objectiveGameLogic);
        }

        public string GUID
        {
            get { return this.objective == null ? string.Empty : this.objective.EncounterObjectGuid; }
        }

        /// <summary>
        /// Interpolates lazily through contract and keeps the Text, so later calls reuse it until
        /// OnLanguageChanged clears it.
        /// </summary>
        public String GetTitle()
        {

            if (this._Title == null)
            {
                _Title = contract.Interpolate(this.title);
            }

            return _Title.ToString(true);
        }

        public String GetDescription()
        {

            if (this._Description == null)
            {
                _Description = contract.Interpolate(this.description);
            }

            return _Description.ToString(true);
        }

        /// <summary>
        /// False for a null list as well as for an empty one.
        /// </summary>
        public bool HasSuccessResults()
        {
            if (this.OnSuccessResults != null && this.OnSuccessResults.Count > 0)
            {
                return true;
            }

            return false;
        }

        public bool HasFailureResults()
        {
            if (this.OnFailureResults != null && this.OnFailureResults.Count > 0)
            {
                return true;
            }

            return false;
        }

        public void ExportContractFromEditor()
        {
        }

        public void ExportDetailsFromEditor(ObjectiveGameLogic logic)
        {
                
        }

        /// <summary>
        /// Interpolates both texts and writes the results back into title and description, so any
        /// later re-interpolation starts from the already interpolated strings.
        /// </summary>
        public void SetContractContext(Contract contract)
        {
            this.contract = contract;
            _Title = contract.Interpolate(this.title);
            _Description = contract.Interpolate(this.description);
            this.title = _Title.ToString(true);
            this.description = _Description.ToString(true);
        }

        public virtual ObjectiveOverride Copy()
        {
            ObjectiveOverride copy = new ObjectiveOverride();
            this.CopyInto(copy);
            return copy;
        }

        /// <summary>
        /// Protected so subclasses can reuse it in their own Copy. The objective reference is
        /// rebuilt from the original, while contract and the cached texts are not copied.
        /// </summary>
        protected void CopyInto(ObjectiveOverride copiedInto)
        {
            copiedInto.objective = new ObjectiveRef(this.objective);
          
            copiedInto.title = this.title;
            copiedInto.description = this.description;
            copiedInto.isPrimary = this.isPrimary;
            copiedInto.OnSuccessResults = Utilities.CopyUtils.CopyList(OnSuccessResults);
            copiedInto.OnFailureResults = Utilities.CopyUtils.CopyList(OnFailureResults);
            copiedInto.OnSuccessDialogueGUID = OnSuccessDialogueGUID;
            copiedInto.OnFailureDialogueGUID = OnFailureDialogueGUID;
        }

        public bool IsForPlayer(TeamController teamController)
        {

            return true;
        }

        internal bool ShouldIncludeInAfterActionReport()
        {
            return true;
        }

        internal void ToMadLibReport(StringBuilder madLibReport, int indentLevel)
        {
            string indentionText = SimGameEventDef.GetIndentionText(indentLevel);
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Description", this.description));
            madLibReport.Append(SimGameEventDef.GetFieldLine(indentionText, "Title", this.title));
            madLibReport.AppendLine();
        }

        /// <summary>
        /// Clearing both caches makes the next GetTitle or GetDescription interpolate again.
        /// </summary>
        private void OnLanguageChanged(MessageCenterMessage msg)
        {
            this._Title = null;
            this._Description = null;
        }
    }


}
