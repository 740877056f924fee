/*
 * Fills the store header: the current system's name, a faction widget, a planet tooltip and an
 * illustration that depends on the store type. Initialize stores the SimGameState, sets up the
 * faction widget and fills in the data for a system store. The faction widget is told which
 * faction to show, except at the black market, where the pirate faction always replaces it. The
 * illustration sprite is requested from SimGameState and assigned in a callback.
 */
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SG_Stores_StoreImagePanel : MonoBehaviour
    {
        public void Initialize(SimGameState state, bool isInStore = false)
        {
            simState = state;
            // isStore decides which illustration a system store shows: the store art when true,
            // the hiring hall art when false.
            isStore = isInStore;
            miniFactionWidget.Initialize(simState);
            FillInData(SG_Shop_Screen.StoreType.SystemStore, null);
        }

        public void FillInData(
            SG_Shop_Screen.StoreType storeType = SG_Shop_Screen.StoreType.SystemStore,
            FactionValue theFaction = null)
        {
            // Null becomes the invalid/unset value so the faction widget shows the system owner.
            if (theFaction == null)
            {
                theFaction = FactionEnumeration.GetInvalidUnsetFactionValue();
            }

            CurrSystemText.SetText(simState.CurSystem.Name, new object[0]);
            // Only the widget uses the pirate faction at the black market. SetImage still gets the
            // faction that was passed in.
            if (storeType == SG_Shop_Screen.StoreType.BlackMarketStore)
            {
                FactionValue auriganPiratesFactionValue = FactionEnumeration.GetAuriganPiratesFactionValue();
                miniFactionWidget.FillInData(auriganPiratesFactionValue);
            }
            else
            {
                miniFactionWidget.FillInData(theFaction);
            }

            SetImage(storeType, theFaction);
            if (PlanetToolitp != null)
            {
                PlanetToolitp.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(simState.CurSystem));
            }
        }

        public void SetImage(SG_Shop_Screen.StoreType storeType, FactionValue theFaction)
        {
            string asset = "";
            switch (storeType)
            {
                case SG_Shop_Screen.StoreType.SystemStore:
                    asset = !isStore ? HIRING_ILLUSTRATION : "uixTxrSpot_Store";
                    break;
                case SG_Shop_Screen.StoreType.BlackMarketStore:
                    asset = BLACK_MARKET_ILLUSTRATION;
                    break;
                case SG_Shop_Screen.StoreType.FactionStore:
                {
                    // The art comes from the faction's FactionDef. A missing def, or an empty
                    // storePanelImage, falls back to the generic store art.
                    FactionDef factionDef = simState.GetFactionDef(theFaction.Name);
                    if (factionDef != null)
                    {
                        asset = factionDef.storePanelImage;
                    }

                    if (string.IsNullOrEmpty(asset))
                    {
                        asset = "uixTxrSpot_Store";
                    }

                    break;
                }
            }

            // The sprite is assigned only when the request's callback runs, so the image can
            // change after this method returns.
            simState.RequestItem<Sprite>(asset,
                delegate(Sprite sprite) { StoreImage.sprite = sprite; },
                BattleTechResourceType.Sprite
            );
        }

        private void OnDestroy()
        {
            // Clears the sprite reference when the panel is destroyed.
            StoreImage.sprite = null;
        }

        public const string STORE_ILLUSTRATION = "uixTxrSpot_Store";

        public const string HIRING_ILLUSTRATION = "uixTxrSpot_HiringHall";

        public const string BLACK_MARKET_ILLUSTRATION = "uixTxrSpot_Store-Blackmarket";

        public const string DEFAULT_FACTION_STORE = "uixTxrSpot_Store";

        [SerializeField] private LocalizableText CurrSystemText;

        [SerializeField] private SG_Stores_MiniFactionWidget miniFactionWidget;

        [SerializeField] private Image StoreImage;

        [SerializeField] private ZENVORIATooltip PlanetToolitp;

        private SimGameState simState;

        private bool isStore;
    }
}
