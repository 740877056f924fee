using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// Navigation screen over the starmap: the current system's name and owner, and two filters
    /// that highlight systems on the map, one by biome and one by kind of store.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_Navigation-Screen")]
    public class SGNavigationScreen : UIModule
    {
        public const string STORE_SYSTEM = "System Store";
        public const string STORE_FACTION = "Faction Store";
        public const string STORE_BLACK_MARKET = "Black Market";

        [SerializeField]
        private SGBiomeDropdown biomeDropdown;
        [SerializeField]
        private ZENVORIA_Dropdown storeDropdown;
        [SerializeField]
        private LocalizableText currentSystemName;
        [SerializeField]
        private LocalizableText currentSystemOwner;

        private SimGameState simState;
        private SGRoomController_Navigation navRoom;
        private SGNavigationTravelPopup travelPopup;
        private Biome.BIOMESKIN biomeFilter = Biome.BIOMESKIN.UNDEFINED;
        private string storeFilter = "";

        public void Init(SimGameState sim, SGRoomController_Navigation navRoom)
        {
            this.simState = sim;
            this.navRoom = navRoom;
            if (this.biomeDropdown != null)
            {
                this.biomeDropdown.InitBiomeDataLists();
                this.biomeDropdown.SetSelectionCallback(this.OnBiomeSelected);
            }
            if (this.storeDropdown != null)
            {
                this.storeDropdown.onValueChanged.AddListener(this.OnStoreSelected);
            }
        }

        public void RefreshWidget()
        {
            StarSystem system = this.simState.CurSystem;
            if (system != null)
            {
                if (this.currentSystemName != null)
                {
                    this.currentSystemName.SetText(system.Def.Description.Name);
                }
                if (this.currentSystemOwner != null)
                {
                    this.currentSystemOwner.SetText(system.Def.OwnerValue.Name);
                }
            }
            this.ApplyFilters();
        }

        public void BuildBiomeDropdown()
        {
            if (this.biomeDropdown != null)
            {
                this.biomeDropdown.SetupBiomeEntries(this.simState);
                this.biomeDropdown.SetDropdownIndexWithoutCallback(0);
            }
            this.biomeFilter = Biome.BIOMESKIN.UNDEFINED;
        }

        /// <summary>
        /// Entry 0 clears the filter; the others pick a kind of store.
        /// </summary>
        public void BuildStoreDropdown()
        {
            if (this.storeDropdown != null)
            {
                this.storeDropdown.ClearOptions();
                this.storeDropdown.AddOptions(new List<string> { "No Filter", STORE_SYSTEM, STORE_FACTION, STORE_BLACK_MARKET });
                this.storeDropdown.SetValueWithoutNotify(0);
            }
            this.storeFilter = "";
        }

        /// <summary>
        /// Both filters back to "No Filter", and the map highlights cleared.
        /// </summary>
        public void ResetDropdowns()
        {
            if (this.biomeDropdown != null)
            {
                this.biomeDropdown.SetDropdownIndexWithoutCallback(0);
            }
            if (this.storeDropdown != null)
            {
                this.storeDropdown.SetValueWithoutNotify(0);
            }
            this.biomeFilter = Biome.BIOMESKIN.UNDEFINED;
            this.storeFilter = "";
            this.ApplyFilters();
        }

        /// <summary>
        /// Leaving the room closes a travel popup that is still open.
        /// </summary>
        public void LeaveRoomPopupCheck()
        {
            if (this.travelPopup != null && this.travelPopup.Visible)
            {
                this.travelPopup.Dismiss();
            }
        }

        /// <summary>
        /// Offers the course to a system picked on the map, with its days and cost; Set Course flies it.
        /// </summary>
        public void ShowTravelPopup(StarSystem system, int travelTime, int travelCost, bool hasTravelContract)
        {
            this.travelPopup = LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGNavigationTravelPopup>("", true);
            this.travelPopup.Init(this.simState);
            this.travelPopup.Display(system, travelTime, travelCost, hasTravelContract);
            this.travelPopup.BtnSetCourse.OnClicked.AddListener(() => this.OnSetCourse(hasTravelContract));
        }

        /// <summary>
        /// A course elsewhere gives up the contract the ship was travelling to; the route becomes the ship's and the
        /// player goes back aboard, where time runs the journey.
        /// </summary>
        private void OnSetCourse(bool toTravelContract)
        {
            if (this.simState.ActiveTravelContract != null && !toTravelContract)
            {
                this.simState.OnBreadcrumbCancelledByUser();
            }
            this.simState.Starmap.SetActivePath();
            this.simState.SetSimRoomState(DropshipLocation.SHIP);
        }

        private void OnBiomeSelected(int index)
        {
            this.biomeFilter = this.biomeDropdown.GetDataFromIndex(index).biomeType;
            this.ApplyFilters();
        }

        private void OnStoreSelected(int index)
        {
            this.storeFilter = index <= 0 ? "" : this.storeDropdown.options[index].text;
            this.ApplyFilters();
        }

        private static bool HasStore(StarSystemDef def, string store)
        {
            switch (store)
            {
            case STORE_SYSTEM:
                return def.SystemShopItems != null && def.SystemShopItems.Count > 0;
            case STORE_FACTION:
                return def.FactionShopItems != null && def.FactionShopItems.Count > 0;
            case STORE_BLACK_MARKET:
                return def.BlackMarketShopItems != null && def.BlackMarketShopItems.Count > 0;
            default:
                return false;
            }
        }

        /// <summary>
        /// Marks every system on the map that matches the filters: its biome if it supports the
        /// chosen one, the store highlight if it has the chosen store.
        /// </summary>
        private void ApplyFilters()
        {
            if (this.simState == null || this.simState.Starmap == null || this.simState.Starmap.Screen == null)
            {
                return;
            }
            foreach (StarSystem system in this.simState.StarSystems)
            {
                StarmapSystemRenderer renderer = this.simState.Starmap.Screen.GetSystemRenderer(system.ID);
                if (renderer == null)
                {
                    continue;
                }
                bool biomeMatch = this.biomeFilter != Biome.BIOMESKIN.UNDEFINED && system.Def.SupportedBiomes.Contains(this.biomeFilter);
                renderer.SetBiome(biomeMatch ? this.biomeFilter : Biome.BIOMESKIN.UNDEFINED);
                renderer.SetStore(HasStore(system.Def, this.storeFilter) ? this.storeFilter : "");
                renderer.ShowCurrentHighlightedObject();
            }
        }
    }
}
