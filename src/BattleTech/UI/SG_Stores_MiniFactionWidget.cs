/*
 * Shows which faction runs the current store and what its reputation price adjustment is.
 * Initialize must be called first because it stores the SimGameState that FillInData reads.
 * Initialize then fills in the current system's owner. A later call to FillInData with a faction
 * shows that faction instead.
 */
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SG_Stores_MiniFactionWidget : MonoBehaviour
    {
        public void Initialize(SimGameState state)
        {
            simState = state;
            // Null falls through to the current system's owning faction.
            FillInData(null);
        }

        public void FillInData(FactionValue theFaction = null)
        {
            if (theFaction == null)
            {
                // Swapping null for the invalid/unset value lets one check below handle both "no
                // faction given" and "unset faction".
                theFaction = FactionEnumeration.GetInvalidUnsetFactionValue();
            }

            CurSystem = simState.CurSystem;
            if (theFaction.IsInvalidUnset)
            {
                owningFactionValue = CurSystem.OwnerValue;
            }
            else
            {
                owningFactionValue = theFaction;
            }

            // When no FactionDef is found, the icon and tooltip are left as they were and only the
            // text and rating icon update.
            FactionDef factionDef = simState.GetFactionDef(owningFactionValue.Name);
            HasFactionDef = factionDef != null;
            // The adjustment is a fraction. 0.15 rounds to "15% Price Increase", and -0.1 becomes
            // -10, whose absolute value gives "10% Discount". Exactly 0 shows "At Cost".
            float reputationShopAdjustment = simState.GetReputationShopAdjustment(owningFactionValue);
            // The label is set first so that each branch below appends to it.
            ReputationBonusText.SetText("Reputation: ", new object[0]);
            if (reputationShopAdjustment > 0f)
            {
                ReputationBonusText.AppendTextAndRefresh("{0}% Price Increase",
                    Mathf.RoundToInt(reputationShopAdjustment * 100f));
            }
            else if (reputationShopAdjustment < 0f)
            {
                ReputationBonusText.AppendTextAndRefresh("{0}% Discount",
                    Mathf.Abs(Mathf.RoundToInt(reputationShopAdjustment * 100f)));
            }
            else
            {
                ReputationBonusText.AppendTextAndRefresh("At Cost", new object[0]);
            }

            if (HasFactionDef)
            {
                FactionIcon.sprite = factionDef.GetSprite();
                if (FactionTooltip != null)
                {
                    FactionTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(factionDef));
                }
            }

            // The rating icon is set up whether or not a FactionDef was found.
            ratingIcon.InitData(owningFactionValue, simState, true);
        }

        private void OnDestroy()
        {
            // Clears the sprite reference when the widget is destroyed.
            FactionIcon.sprite = null;
        }

        [SerializeField] private Image FactionIcon;

        [SerializeField] private TMProWrapper.LocalizableText ReputationBonusText;

        [SerializeField] private SGReputationRatingIcon ratingIcon;

        [SerializeField] private ZENVORIATooltip FactionTooltip;

        private SimGameState simState;

        private StarSystem CurSystem;

        private FactionValue owningFactionValue;

        private FactionDef ownerDef;

        private bool HasFactionDef;
    }
}
