/*
 * Fills the debrief panel of the after-action report: the title, the employer and target faction
 * names, the employer representative's portrait and the employer's response. Init stores the
 * contract and the faction statement buckets. FillInData reads both teams from the contract's
 * GameContext and picks a statement by contract state and good-faith flag. A non-empty override on
 * the contract replaces the faction's statement, and the text is then localized and interpolated
 * against the GameContext.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Harmony;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.Data;
using BattleTech.Framework;
using ZENVORIA;
using ZENVORIA.Pooling;
using ZENVORIA.Extensions;
using BattleTech.Save;

namespace BattleTech.UI
{
    public class AAR_ContractTermsWidget : MonoBehaviour
    {
        private FactionMissionResultStatementBuckets factionStatements;

        private Contract theContract;

        [SerializeField]
        private LocalizableText TitleText;

        [SerializeField]
        private LocalizableText EmployerText;
        [SerializeField]
        private LocalizableText TargetText;
        [SerializeField]
        private LocalizableText DescriptionText;

        [SerializeField]
        private Image EmployerPortrait;

        public void Init(Contract contract, FactionMissionResultStatementBuckets factionStatements)
        {
            theContract = contract;
            this.factionStatements = factionStatements;
        }

        public void FillInData()
        {
            // Both teams come from the GameContext cast to TeamOverride; the employer's FactionDef
            // feeds the name, portrait and response below.
            Framework.TeamOverride employer = theContract.GameContext.GetObject(GameContextObjectTagEnum.TeamEmployer) as Framework.TeamOverride;
            Framework.TeamOverride target = theContract.GameContext.GetObject(GameContextObjectTagEnum.TeamTarget) as Framework.TeamOverride;



            TitleText.SetText("Debrief");
            EmployerText.SetText(employer.FactionDef.Name);
            TargetText.SetText(target.FactionDef.Name);

            // Portrait and response both come from the employer, never the target.
            SetFactionRepresentative(employer.FactionDef);
            SetFactionResponseText(employer.FactionDef);
        }

        private void SetFactionRepresentative(FactionDef employerFaction)
        {
            CastDef factionRepsCast;
            // A representative set on the contract override takes precedence over the employer
            // faction's default representative.
            if (theContract.Override.RepresentativeCastDef != null)
            {
                factionRepsCast = theContract.Override.RepresentativeCastDef;
            } else
            {
                factionRepsCast = employerFaction.DefaultFactionRepresentative;
            }

            // The portrait is loaded from the cast's default emote, and OnDestroy later drops this
            // sprite reference.
            EmployerPortrait.sprite = factionRepsCast.defaultEmotePortrait.LoadPortrait(false);
        }

        private void SetFactionResponseText(FactionDef employerDef)
        {
            string dialogText = "";

            // Failed and Retreated share the same good-faith and bad-faith statements here, while
            // the results screen labels the two states separately.
            switch (theContract.State)
            {
                case Contract.ContractState.Complete:
                    string missionSuccessOverride = theContract.Override.missionSuccessStatementOverride;
                    dialogText = GetResponse(this.factionStatements.GetMissionSuccessStatement(employerDef.FactionValue), missionSuccessOverride);
                    break;
                case Contract.ContractState.Failed:
                case Contract.ContractState.Retreated:

                    if (theContract.IsGoodFaithEffort)
                    {
                        string goodFaithOverride = theContract.Override.goodFaithStatementOverride;
                        dialogText = GetResponse(this.factionStatements.GetGoodFaithStatement(employerDef.FactionValue), goodFaithOverride);
                    }
                    else
                    {
                        string badFaithOverride = theContract.Override.badFaithStatementOverride;
                        dialogText = GetResponse(this.factionStatements.GetBadFaithStatement(employerDef.FactionValue), badFaithOverride);
                    }
                    break;
                default:
                    dialogText = Localize.Strings.T(" IN ODD STATE ");
                    break;
            }

            this.DescriptionText.SetText(dialogText);
        }

        /// <summary>
        /// A null or empty override falls back to the faction's statement, and any other override
        /// text replaces it.
        /// </summary>
        private string GetResponse(string defaultResponse, string overrideResponse)
        {
            var configuredResponse = string.IsNullOrEmpty(overrideResponse) ? defaultResponse : overrideResponse;
            return LocalizeAndInterpolate(configuredResponse);
        }

        private string LocalizeAndInterpolate(string toConfigure)
        {
            // The text is localized first and the translation is interpolated afterwards, so
            // placeholders in the translated text are resolved against the contract's GameContext.
            return StringInterpolation.Interpolator.Interpolate(Localize.Strings.T(toConfigure), theContract.GameContext, true);
        }
        /// <summary>
        /// Clears the sprite reference when the widget is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            EmployerPortrait.sprite = null;
        }
    }
}
