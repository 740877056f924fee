/*
 * Drives the store screen. It picks which of the current star system's shops (system, faction or
 * black market) to show, fills one shared inventory list widget with that shop's buyable items or
 * the player's sellable items, and keeps the detail panels, price label and buy button in step
 * with the selected row. Buying and selling go through the Shop object. InitData must run once to
 * wire the widget callbacks and panels before BeginShop, which builds an initial list and defers a
 * second setup pass to the end of the frame. Most refresh methods read the same shared state:
 * isInBuyingState (buy or sell tab), currentStoreType, shopType and selectedController. Named
 * button presses come in through ReceiveButtonPress, and any successful transaction sets a flag
 * that OnCompleted turns into a single iron-man save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using System.Collections;
using System.Collections.Generic;
using System;
using Localize;
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using UnityEngine.EventSystems;


namespace BattleTech.UI
{
    /// <summary>
    /// Binds this module to the named UI prefab through UIModule.PrefabNameAttr; the prefab
    /// supplies every SerializeField reference below, and Unity links those references by field
    /// name.
    /// </summary>
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_Store-Screen_v2")]
    public class SG_Shop_Screen : UIModule
    {
        // UI Base functionality
        SimGameState simState;
        /// <summary>
        /// DataManager cached from the sim state and handed to the inventory widget in InitData;
        /// AddShopItemToWidget declares a local of the same name that hides this field.
        /// </summary>
        DataManager dm;


        // These are Strings used by the DisabledTooltips, this just makes it easier to change then.
        const string INSUFFICIENT_FUNDS = "Insufficient funds to purchase";
        const string NOT_IN_TRANSIT = "Cannot purchase/sell while in transit";
        const string FACTION_REP_TOO_LOW = "Faction Reputation to low to purchase";
        const string NO_ITEM_SELECTED = "No item selected";
        const string NOT_IN_MECHLAB = "Cannot purchase/sell Mechs and Parts while in MechLab";
        const string CANNOT_PURCHASE_OTHER = "Unable to purchase at this time";
        public static string MECHCOMPONENT_ITEM_PREFAB = "uixPrfPanl_ML_component-Element";
        /// <summary>
        /// Sprite ID requested twice: once for the black market store button in
        /// RefreshStoreTypeButtons and once for the black market header in
        /// SetHeaderAreaToBlackMarket.
        /// </summary>
        public static string BLACKMARKET_ICON = "uixTxrIcon_blackMarket_StoreIcon";
        /// <summary>
        /// Multiplier applied only to the alpha of LargeBGFillColor in RefreshColorAreas. An opaque
        /// store color (alpha 1.0) gives a fill with alpha 0.5; a color at alpha 0.6 gives 0.3. RGB
        /// stays unchanged.
        /// </summary>
        public static float CENTER_BG_ALPHASCALAR = 0.5f;

        // ==== Variables ====
        #region Variables
        // ===== Header =====
        private StarSystem theSystem;
        /// <summary>
        /// Written only in ChangeToStoreTypeState and read by RefreshColorAreas, UpdateHeaderArea
        /// and the BUY button handler. Until a store button is pressed it keeps the enum default,
        /// SystemStore, even when EndOfFrameSetupStoreButtonsAndColors lists a different shop.
        /// </summary>
        private StoreType currentStoreType;
        /// <summary>
        /// The three shops a system can offer; ChangeToStoreTypeState maps each one to the matching
        /// StarSystem shop property and image-panel fill-in.
        /// </summary>
        public enum StoreType
        {
            SystemStore,
            FactionStore,
            BlackMarketStore
        }
        /// <summary>
        /// Reason the buy button is disabled. SetTooltipData turns each value into its tooltip
        /// text. InTransit and InMechLab are raised from WarningsCheck, InMechLab and
        /// InsufficientFunds also from UpdateMoneySpot, and NoItemSelected when there is no
        /// selection.
        /// </summary>
        private enum DisableReason
        {
            InsufficientFunds,
            InTransit,
            InsufficientyRep,
            NoItemSelected,
            InMechLab,
            Other
        }
        // ===
        [Header( "===== Different Store Buttons ====" )]
        [SerializeField] private GameObject SystemStoreButtonHoldingObject;
        [SerializeField] private HBSDOTweenStoreTypeToggle SystemStoreButton;
        [SerializeField] private GameObject FactionStoreButtonHoldingObject;
        [SerializeField] private HBSDOTweenStoreTypeToggle FactionStoreButton;
        [SerializeField] private GameObject BlackMarketStoreButtonHoldingObject;
        [SerializeField] private HBSDOTweenStoreTypeToggle BlackMarketStoreButton;
        //
        [SerializeField] private GameObject LowRepSystemStoreOverlay;
        /// <summary>
        /// These low-reputation overlays are shown over a store button when the system reports the
        /// store cannot be used. They are hidden when it can be used, and also hidden when the
        /// faction store or black market does not exist.
        /// </summary>
        [SerializeField] private GameObject LowRepFactionOverlay;
        [SerializeField] private GameObject LowRepBlackMarketOverlay;
        // ===
        [Header( "===== Store Header ====" )]
        [SerializeField] private LocalizableText StoreHeaderText;
        /// <summary>
        /// Set per store by the SetHeaderAreaTo methods: a planet climate sprite tinted white, a
        /// faction sprite tinted white, or the black market icon tinted SimPilotRonin.
        /// </summary>
        [SerializeField] private Image StoreHeaderImage;
        [SerializeField] private UIColorRefTracker StoreHeaderImageColor;
        // ===
        [Header( "===== Different Zone Objects ====" )]
        [SerializeField] private GameObject PortraitAreaObject;
        // ===
        [SerializeField] private GameObject ItemSelectedAreaObject;
        /// <summary>
        /// OnItemSelected shows at most one of these four description roots, chosen by the selected
        /// row's draggable type; RefreshSelection, SelectNothing and the default case hide all
        /// four.
        /// </summary>
        [SerializeField] private GameObject GearDescriptionObject;
        [SerializeField] private GameObject WeaponDescriptionObject;
        [SerializeField] private GameObject MechPartDescriptionObject;
        [SerializeField] private GameObject FullMechDescriptionObject;
        // ===
        [Header( "===== Big Image Area ====" )]
        [SerializeField] private SG_Stores_StoreImagePanel StoreImagePanel;
        // ===
        [Header( "===== Different Store Color Areas ====" )]
        [SerializeField] private List<UIColorRefTracker> ColorAffectors;
        /// <summary>
        /// Every tracker in ColorAffectors gets the store color as is, while this background fill
        /// gets the same color with its alpha scaled by CENTER_BG_ALPHASCALAR.
        /// </summary>
        [SerializeField] private UIColorRefTracker LargeBGFillColor;
        // ===
        [Header( "===== Detail Panels ====" )]
        [SerializeField] private SG_Shop_FullMechDetailPanel FullMechDetailPanel;
        /// <summary>
        /// Each detail panel receives the sim state in InitData and is filled later by
        /// OnItemSelected from the selected controller's def.
        /// </summary>
        [SerializeField] private SG_Shop_MechPartDetailPanel MechPartDetailPanel;
        [SerializeField] private SG_Shop_WeaponDetailPanel WeaponDetailPanel;
        [SerializeField] private SG_Shop_GearDetailPanel GearDetailPanel;
        // ===
        [Header( "===== Selected Item Area ====" )]
        [SerializeField] private SG_Shop_ItemSelectedPanel selectedItemWidget;
        // ===
        [Header( "===== Inventory List ====" )]
        [SerializeField] private MechLabInventoryWidget_ListView inventoryWidget;
        // ===
        [Header( "===== Buy Button Area ====" )]
        [SerializeField] private LocalizableText CurrentCostText;
        /// <summary>
        /// UpdateMoneySpot uses this color to show the state: white when affordable, red when the
        /// price exceeds funds, medium gray when blocked by the mech lab, gold when selling.
        /// </summary>
        [SerializeField] private UIColorRefTracker CurrentCostColor;
        /// <summary>
        /// One button serves both tabs: ChangeToBuy labels it BUY and ChangeToSell labels it SELL.
        /// UpdateMoneySpot and WarningsCheck set its enabled state, and HandleEnterKeypress clicks
        /// it.
        /// </summary>
        [SerializeField] private HBSDOTweenButton BuyButton;
        /// <summary>
        /// Shown by CheckNotInSystem while travelling and hidden by WarningsCheck once every check
        /// passes; while it is active, HandleEnterKeypress swallows Enter.
        /// </summary>
        [SerializeField] private GameObject NotInTransitOverlay;
        // ==
        [SerializeField] private HBSDOTweenToggle BuyTabButton;
        /// <summary>
        /// ChangeToBuy and ChangeToSell swap these two tabs between Selected and Enabled, so the
        /// active tab always shows as selected.
        /// </summary>
        [SerializeField] private HBSDOTweenToggle SellTabButton;

        // ===
        [Header( "===== Warning Area =====" )]
        [SerializeField] private GameObject WarningAreaObject;
        /// <summary>
        /// Message text is written by CheckNotInSystem and CheckMechPartCannotPruchaseInMechLab.
        /// WarningAreaObject is shown with it and hidden only when WarningsCheck finds nothing
        /// blocking.
        /// </summary>
        [SerializeField] private LocalizableText WarningText;

        // ===
        [Header( "===== Tooltips =====" )]
        [SerializeField] private ZENVORIATooltipZENVORIAButton buyButtonTooltip;

        // ===
        private bool isInBuyingState = false;
        /// <summary>
        /// Gates the purchase voice bark. BuyCurrentSelection clears it after one bark plays, and
        /// PurchaseVOCooldown sets it again five seconds later. ChangeToBuy sets it to true and
        /// ChangeToSell to false.
        /// </summary>
        private bool canPlayVO = true;
        /// <summary>
        /// Shop data object behind the selected list row, or null. The buy and sell paths pool it
        /// and set it to null when the row's last unit goes, so code that runs after a transaction
        /// must check for null again.
        /// </summary>
        private InventoryDataObject_SHOP selectedController;

        /// <summary>
        /// Set by every successful buy or sell and consumed once in OnCompleted, so several
        /// transactions in one visit lead to a single save.
        /// </summary>
        private bool triggerIronManAutoSave;
        /// <summary>
        /// Type of the shop whose buy list is shown, or UNKNOWN on the sell tab;
        /// ChangeToStoreTypeState compares a newly chosen shop against it to decide whether
        /// ChangeToBuy must force a rebuild.
        /// </summary>
        private Shop.ShopType shopType = Shop.ShopType.UNKNOWN;
        #endregion //Variables



        // === FUNCTIONS ===

        // ==== Public Functions ==== 
        #region Public Functions
        public void InitData( SimGameState sim )
        {
            // Must run before BeginShop and before any button press: it caches the sim state and
            // data manager and wires the widget callbacks that every later refresh depends on.
            this.simState = sim;

            this.dm = simState.DataManager;
            this.canPlayVO = true;

            // Also re-read in BeginShop, because the current system can change between shop
            // visits.
            this.theSystem = simState.CurSystem;

            // Init the lists
            this.inventoryWidget.SetData( null, this.dm, false, new System.Action( FilteringHasOccured ) );
            // Choosing a row in the list calls OnItemSelected, and the FilteringHasOccured
            // callback passed to SetData above reruns RefreshSelection whenever the widget
            // filters.
            this.inventoryWidget.SetListViewSelectedCallback( new UnityAction<InventoryItemElement>( this.OnItemSelected ) );
            this.inventoryWidget.SetSortByShopDefType();

            // Init the Image Panel
            this.StoreImagePanel.Initialize( this.simState, true );

            // Init Selcted Item Panel
            this.selectedItemWidget.Initialize( this.simState );

            // Init detail panels
            this.FullMechDetailPanel.Initialize( this.simState );
            // Each detail panel needs the sim state before OnItemSelected can fill it.
            this.WeaponDetailPanel.Initialize( this.simState );
            this.GearDetailPanel.Initialize( this.simState );
            this.MechPartDetailPanel.Initialize( this.simState );
        }

        /// <summary>
        /// Runs each time the shop opens. It refreshes the current system, forces an immediate
        /// System Store buy list so rows exist at once, and refreshes the store buttons. It then
        /// schedules EndOfFrameSetupStoreButtonsAndColors, which repeats the button refresh,
        /// switches to the first usable store and applies the colors.
        /// </summary>
        public void BeginShop()
        {
            this.theSystem = simState.CurSystem;

            // Start in System Store
            this.SystemStoreButton.ForceRadioSetSelection();
            // force is true because isInBuyingState can still be true from an earlier visit, and
            // ChangeToBuy would then return without rebuilding.
            this.ChangeToBuy( this.theSystem.SystemShop, true );

            // Set The Color Stuff Up
            RefreshStoreTypeButtons();


            // The coroutine waits for the end of the frame, then re-checks which stores can be
            // used and applies the store color, which ChangeToBuy never does.
            StartCoroutine( EndOfFrameSetupStoreButtonsAndColors() );

        }


        // == State Changes ==
        public void ChangeToBuy( Shop shopToUse, bool force = false )
        {
            // Need to check to see if this is the shop types as well...
            if ( !force && this.isInBuyingState )
            {
                
                // Without force, a call made while already on the buy tab does nothing, so
                // pressing BUY again keeps the current list and selection. Callers that switch
                // shops pass force to get past this check.
                return;

            }

            // Re-arms the purchase bark for this buy session.
            this.canPlayVO = true;

            // Must be set before AddShopInventory, which reads this flag to choose between the
            // shop's buyable stock and the player's sellable items.
            this.isInBuyingState = true;

            // Clear Inventory
            this.inventoryWidget.ClearInventory();

            // Recorded so a later ChangeToStoreTypeState can tell whether the shop it picks is
            // already the one listed.
            shopType = shopToUse.ThisShopType;
            // Populate with Shop Items
            AddShopInventory( shopToUse );

            // Filters go back to All after every rebuild, so a weapon or mech filter left from
            // before cannot hide the new shop's rows.
            this.inventoryWidget.SetFiltersAll();
            this.inventoryWidget.ForceAllFilterButtonHighlight();

            // Update Scroll Top Button
            this.BuyButton.SetText( "BUY" );
            // Disable Panel: 
            this.selectedItemWidget.DisableSelectedItemWidget();
            // Update Selected
            StartCoroutine( EndOfFrameRefreshSelection() );

            // Set State
            this.BuyTabButton.SetState( ButtonState.Selected );
            this.SellTabButton.SetState( ButtonState.Enabled );
        }

        public void ChangeToSell()
        {
            // Need to check to see if this is the shop types as well...
            if ( !this.isInBuyingState )
            {
                return;
            }

            // Turns the bark off on the sell tab; BuyCurrentSelection is the only place a bark
            // plays.
            this.canPlayVO = false;

            // Cleared before AddShopInventory runs, so the rebuild lists the system shop's
            // GetAllInventoryShopItems as sell rows (isSelling true) instead of its
            // ActiveInventory.
            this.isInBuyingState = false;

            // Clear Inventory
            this.inventoryWidget.ClearInventory();
            // UNKNOWN marks that no buy list is shown. Whatever force value the next store
            // selection passes, ChangeToBuy rebuilds, because isInBuyingState is now false.
            shopType = Shop.ShopType.UNKNOWN;

            // Populate with Shop Items
            AddShopInventory( this.theSystem.SystemShop );

            this.inventoryWidget.SetFiltersAll();
            this.inventoryWidget.ForceAllFilterButtonHighlight();

            // Update Scroll Top Button
            this.BuyButton.SetText( "SELL" );
            // Disable Panel: 
            this.selectedItemWidget.DisableSelectedItemWidget();
            // Update Selected
            StartCoroutine( EndOfFrameRefreshSelection() );

            // Set State
            this.BuyTabButton.SetState( ButtonState.Enabled );
            this.SellTabButton.SetState( ButtonState.Selected );

        }

        /// <summary>
        /// Switches to one of the three stores. It records the type, fills the image panel,
        /// restyles the colors and header, then shows that shop's buy list. ChangeToBuy is forced
        /// only when the new shop's type differs from shopType, so choosing the store that is
        /// already listed keeps the list and selection.
        /// </summary>
        public void ChangeToStoreTypeState( StoreType newType )
        {
            
            // Some generic garbage
            Shop newShop = null;
            
            // Special stuff based off of the different stores
            switch ( newType )
            {
                case StoreType.SystemStore:

                    
                    this.currentStoreType = StoreType.SystemStore;
                    // Each store's Shop comes from the current StarSystem. The matching fill-in
                    // passes the image panel only the store type, plus the owning faction for the
                    // faction store.
                    newShop = this.theSystem.SystemShop;

                    FillInSystemData();

                    break;
                case StoreType.FactionStore:

                    
                    this.currentStoreType = StoreType.FactionStore;
                    newShop = this.theSystem.FactionShop;

                    FillInFactionData();

                    break;
                case StoreType.BlackMarketStore:

                   
                    this.currentStoreType = StoreType.BlackMarketStore;
                    newShop = this.theSystem.BlackMarketShop;

                    FillInBlackMarketData();

                    break;
                default:
                    break;
            }

            // Refresh Sizes Colors and Labels
            RefreshColorAreas();
            // Both refreshes read currentStoreType, so it has to be assigned in the switch above
            // before they run.
            UpdateHeaderArea();

            // Example: from the System Store list, choosing a store whose shop type differs from
            // shopType gives force true, and the list rebuilds. Choosing the System Store again
            // gives equal types, force false, and ChangeToBuy returns early because
            // isInBuyingState is already true.
            ChangeToBuy( newShop, !(newShop.ThisShopType == shopType) );

        }


        // === Fill Ins ===
        public void FillInSystemData()
        {
            this.StoreImagePanel.FillInData( StoreType.SystemStore );
        }

        /// <summary>
        /// Unlike the other two fill-ins, the faction image needs the system def's faction shop
        /// owner as well as the store type.
        /// </summary>
        public void FillInFactionData()
        {


            // Get Info for faction from the System
            FactionValue OwningFaction = this.theSystem.Def.FactionShopOwnerValue;
            // Pass into the ImagePanel
            this.StoreImagePanel.FillInData( StoreType.FactionStore, OwningFaction );

        }

        public void FillInBlackMarketData()
        {

            this.StoreImagePanel.FillInData( StoreType.BlackMarketStore );

        }



        // --- Color Store Pieces ---
        // Refreshes the visiblility of buttons
        public void RefreshStoreTypeButtons()
        {
            // Onlky show buttons a store exists
            bool systemVisible = this.theSystem.HasFactionStore();
            // systemVisible holds the result of HasFactionStore. It drives the faction button's
            // holder and, together with blackmarketVisible, the System Store button's holder.
            bool blackmarketVisible = this.theSystem.HasBlackMarketStore();

            // Control visbility of parent and thus children
            bool overallVisible = systemVisible || blackmarketVisible;
            // The System Store button shows only when a faction store or a black market also
            // exists, so a system with neither shows no store buttons at all.
            this.SystemStoreButtonHoldingObject.SetActive( overallVisible );

            FactionValue ownerFaction = this.theSystem.Def.FactionShopOwnerValue;


            // Lock buttons if rep's too low
            // System Store
            if ( this.theSystem.CanUseSystemStore() )
            {
                this.SystemStoreButton.SetState( ButtonState.Enabled );
                this.LowRepSystemStoreOverlay.SetActive( false );
            }
            else
            {
                this.SystemStoreButton.SetState( ButtonState.Disabled );
                this.LowRepSystemStoreOverlay.SetActive( true );
            }

            // Faction Store
            this.FactionStoreButtonHoldingObject.SetActive( systemVisible );
            // The faction button is styled from the owning faction even when its holder is hidden
            // because no faction store exists.
            this.FactionStoreButton.FillInByFaction( simState, ownerFaction );
            if ( this.theSystem.HasFactionStore() )
            {
                if ( this.theSystem.CanUseFactionStore() )
                {
                    this.FactionStoreButton.SetState( ButtonState.Enabled );
                    this.LowRepFactionOverlay.SetActive( false );
                }
                else
                {
                    this.FactionStoreButton.SetState( ButtonState.Disabled );
                    this.LowRepFactionOverlay.SetActive( true );
                }
            }
            else
            {
                // With no faction store only the overlay is cleared; the button keeps whatever
                // state it had, inside its hidden holder.
                this.LowRepFactionOverlay.SetActive( false );
            }

            // Black Market
            this.BlackMarketStoreButtonHoldingObject.SetActive( blackmarketVisible );
            // Get BM Icon and fill in
            simState.RequestItem<Sprite>( BLACKMARKET_ICON, ( sprite ) =>
             {
                 // The icon arrives through the RequestItem callback, so the button's image and
                 // label can change after this method has already returned.
                 BlackMarketStoreButton.SetImageAndText( sprite, "Black Market" );
             }, BattleTechResourceType.Sprite );
            if ( this.theSystem.HasBlackMarketStore() )
            {
                if ( this.theSystem.CanUseBlackMarketStore() )
                {
                    this.BlackMarketStoreButton.SetState( ButtonState.Enabled );
                    this.LowRepBlackMarketOverlay.SetActive( false );
                }
                else
                {
                    this.BlackMarketStoreButton.SetState( ButtonState.Disabled );
                    this.LowRepBlackMarketOverlay.SetActive( true );

                }
            }
            else
            {
                // With no black market the overlay is cleared and the button state left alone, the
                // same as for the faction store above.
                this.LowRepBlackMarketOverlay.SetActive( false );
            }
        }

        // Refreshes the colors of stuffs
        public void RefreshColorAreas()
        {
            // doColor stays false when the faction store's owner has no FactionDef. No tracker is
            // touched in that case, so the previous store's color remains on screen.
            Color thisColor = new Color();
            bool doColor = false;

            switch ( this.currentStoreType )
            {
                case StoreType.SystemStore:
                    doColor = true;
                    thisColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.SystemStoreColor.color;
                    break;
                case StoreType.FactionStore:

                    // The faction store uses the faction's own store color when
                    // GetFactionStoreColor returns true, and otherwise falls back to
                    // FactionStoreColor from the UI look-and-color constants.
                    FactionValue ownerFaction = this.theSystem.Def.FactionShopOwnerValue;
                    FactionDef factionDef = this.simState.GetFactionDef( ownerFaction.Name );

                    if ( factionDef != null )
                    {
                        doColor = true;
                        Color storeColor;
                        if ( factionDef.GetFactionStoreColor( out storeColor ) )
                        {
                            thisColor = storeColor;
                        }
                        else
                        {


                            thisColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FactionStoreColor.color;
                        }
                    }
                    break;
                case StoreType.BlackMarketStore:
                    doColor = true;
                    thisColor = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.BlackMarketStoreColor.color;
                    break;
                default:
                    break;
            }
            if ( doColor )
            {


                // Every tracker in the list gets the full store color, alpha included.
                foreach ( UIColorRefTracker colorTracker in this.ColorAffectors )
                {
                    colorTracker.OverrideWithColor( thisColor );
                }
                Color bgColor = thisColor;
                // Example: a store color with alpha 1.0 and CENTER_BG_ALPHASCALAR 0.5 gives the
                // background fill an alpha of 0.5 with the same RGB.
                bgColor.a = CENTER_BG_ALPHASCALAR * bgColor.a;
                this.LargeBGFillColor.OverrideWithColor( bgColor );

            }

        }
        #endregion //Public


        // ==== Private Functions ==== 
        #region Inventory Changing Functions
        public void AddShopInventory( Shop shop )
        {
            // The buy tab lists the shop's ActiveInventory as buyable rows; the sell tab lists
            // GetAllInventoryShopItems with isSelling true. Each row is passed as a bulk add.
            if ( this.isInBuyingState )
            {

                foreach ( ShopDefItem iteam in shop.ActiveInventory )
                {
                    this.AddShopItemToWidget( iteam, shop, this.inventoryWidget, false, true );
                }
            }
            else
            {
                foreach ( ShopDefItem iteam in shop.GetAllInventoryShopItems() )
                {
                    this.AddShopItemToWidget( iteam, shop, this.inventoryWidget, true, true );
                }
            }

            // Runs after every rebuild so the buy button, tooltip and warning reflect travel
            // status, mech-lab restrictions and funds for whatever is selected now.
            WarningsCheck();
        }


        // This is the heart of things: This adds an item in the store's inventory into it's proper data controller, adds it to the right widget, and sets it's count to the right number. If Selling, the targeWidget for setting new item data is different.
        public void AddShopItemToWidget( ShopDefItem itemDef, Shop shop, IMechLabDropTarget targetWidget, bool isSelling = false, bool isBulkAdd = false )
        {
            // Each case looks up a def by the item's GUID in the matching DataManager store, wraps
            // it in a shop data object whose quantity is itemDef.Count, adds it to inventoryWidget
            // and makes it non-draggable. The row always goes into this.inventoryWidget;
            // targetWidget is only passed on to the data object's Init.
            DataManager dm = simState.DataManager;
            switch ( itemDef.Type )
            {
                case ShopItemType.Weapon:
                    string weaponDefID = itemDef.GUID;
                    WeaponDef weaponDef = null;
                    if ( dm.WeaponDefs.Exists( weaponDefID ) )
                    {
                        weaponDef = simState.DataManager.WeaponDefs.Get( weaponDefID );
                    }
                    // For weapons, jump jets, upgrades, heat sinks and ammo boxes, a GUID missing
                    // from its def store adds no row; unhandled item types fall to the default
                    // case and add nothing.
                    if ( weaponDef != null )
                    {
                        InventoryDataObject_ShopWeapon newWeaponRef = new InventoryDataObject_ShopWeapon();
                        newWeaponRef.Init( weaponDef, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newWeaponRef, isBulkAdd );
                        newWeaponRef.SetItemDraggable( false );
                    }
                    break;
                case ShopItemType.MechPart:
                    string mechPartDefId = itemDef.GUID;
                    MechDef mechPartDef = null;
                    if ( dm.MechDefs.Exists( mechPartDefId ) )
                    {
                        mechPartDef = simState.DataManager.MechDefs.Get( mechPartDefId );
                    }
                    // A new MechDef is built from the looked-up def and refreshed before it is
                    // wrapped as a mech-part row.
                    MechDef mechPartCopy = new MechDef( mechPartDef, null, true );
                    mechPartCopy.Refresh();

                    if ( mechPartCopy != null )
                    {
                        InventoryDataObject_ShopMechPart newWeaponRef = new InventoryDataObject_ShopMechPart();
                        newWeaponRef.Init( mechPartCopy, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newWeaponRef, isBulkAdd );
                        newWeaponRef.SetItemDraggable( false );
                    }
                    break;
                case ShopItemType.Mech:
                    // On the buy tab, the GUID names a MechDef and becomes a full-mech row. On the
                    // sell tab, it is treated as a ChassisDef ID and the mech is rebuilt from that
                    // chassis; a chassis ID that is not found adds nothing.
                    if ( this.isInBuyingState )
                    {
                       
                        string fullMechDefId = itemDef.GUID;
                        MechDef fullMechDef = null;
                        if ( dm.MechDefs.Exists( fullMechDefId ) )
                        {
                            fullMechDef = simState.DataManager.MechDefs.Get( fullMechDefId );
                        }
                        MechDef fullMechCopy = new MechDef( fullMechDef, null, true );
                        fullMechCopy.Refresh();
                        if ( fullMechCopy != null )
                        {
                            InventoryDataObject_ShopFullMech newFullMechRef = new InventoryDataObject_ShopFullMech();
                            newFullMechRef.Init( fullMechCopy, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                            this.inventoryWidget.AddItemToInventory( newFullMechRef, isBulkAdd );
                            newFullMechRef.SetItemDraggable( false );
                        }
                    }
                    else
                    {
                        string chassisDefId = itemDef.GUID;
                        if ( dm.ChassisDefs.Exists( chassisDefId ) )
                        {
                            ChassisDef chassisDef = dm.ChassisDefs.Get( chassisDefId );
                            // Each sell row gets a fresh sim-game UID as its MechDef lookup ID.
                            string mechDefLookupId = simState.GenerateSimGameUID();
                            // The paired MechDef ID is derived by text replacement; an ID such as
                            // chassisdef_example becomes mechdef_example, and that MechDef is
                            // combined with the chassis to build the row's mech.
                            string upgradedMechDefId = chassisDef.Description.Id.Replace( "chassisdef", "mechdef" );

                            MechDef mechDef = simState.DataManager.MechDefs.Get( upgradedMechDefId );
                            MechDef mechDefCustom = new MechDef( chassisDef, mechDefLookupId, mechDef );
                            mechDefCustom.Refresh();
                            if ( mechDefCustom != null )
                            {

                                InventoryDataObject_ShopFullMech newFullMechRef = new InventoryDataObject_ShopFullMech();

                                newFullMechRef.Init( mechDefCustom, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );

                                this.inventoryWidget.AddItemToInventory( newFullMechRef, isBulkAdd );
                                newFullMechRef.SetItemDraggable( false );
                            }
                        }
                    }
                    break;

                // Jump jets, upgrades, heat sinks and ammo boxes all become
                // InventoryDataObject_ShopGear rows; only the def store they are looked up in
                // differs.
                case ShopItemType.JumpJet:
                    string JumpJetDefId = itemDef.GUID;
                    JumpJetDef jumpJetDef = null;
                    if ( dm.JumpJetDefs.Exists( JumpJetDefId ) )
                    {
                        jumpJetDef = dm.JumpJetDefs.Get( JumpJetDefId );
                    }
                    if ( jumpJetDef != null )
                    {
                        InventoryDataObject_ShopGear newGearRef = new InventoryDataObject_ShopGear();
                        newGearRef.Init( jumpJetDef, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newGearRef, isBulkAdd );
                        newGearRef.SetItemDraggable( false );
                    }
                    break;

                case ShopItemType.Upgrade:
                    string upgradeDefId = itemDef.GUID;
                    UpgradeDef upgradeDef = null;
                    if ( dm.UpgradeDefs.Exists( upgradeDefId ) )
                    {
                        upgradeDef = dm.UpgradeDefs.Get( upgradeDefId );
                    }
                    if ( upgradeDef != null )
                    {
                        InventoryDataObject_ShopGear newGearRef = new InventoryDataObject_ShopGear();
                        newGearRef.Init( upgradeDef, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newGearRef, isBulkAdd );
                        newGearRef.SetItemDraggable( false );

                    }
                    break;

                case ShopItemType.HeatSink:
                    string heatSinkDefId = itemDef.GUID;
                    HeatSinkDef heatSinkDef = null;
                    if ( dm.HeatSinkDefs.Exists( heatSinkDefId ) )
                    {
                        heatSinkDef = dm.HeatSinkDefs.Get( heatSinkDefId );
                    }
                    if ( heatSinkDef != null )
                    {
                        InventoryDataObject_ShopGear newGearRef = new InventoryDataObject_ShopGear();
                        newGearRef.Init( heatSinkDef, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newGearRef, isBulkAdd );
                        newGearRef.SetItemDraggable( false );
                    }
                    break;
                case ShopItemType.AmmunitionBox:
                    string ammonitionBoxDefId = itemDef.GUID;
                    AmmunitionBoxDef ammoBoxDef = null;
                    if ( dm.AmmoBoxDefs.Exists( ammonitionBoxDefId ) )
                    {
                        ammoBoxDef = simState.DataManager.AmmoBoxDefs.Get( ammonitionBoxDefId );
                    }
                    if ( ammoBoxDef != null )
                    {
                        InventoryDataObject_ShopGear newGearRef = new InventoryDataObject_ShopGear();
                        newGearRef.Init( ammoBoxDef, itemDef, shop, simState, dm, targetWidget, itemDef.Count, isSelling, OnItemSelected );
                        this.inventoryWidget.AddItemToInventory( newGearRef, isBulkAdd );
                        newGearRef.SetItemDraggable( false );
                    }
                    break;
                default:
                    break;
            }

        }
        #endregion // Private 


        // ==== Functions ==== 
        #region Functions
        public void RefreshSelection()
        {
            // check to see if you should just GearDetail this if not done,
            if ( this.inventoryWidget.inventoryData.Count > 0 )
            {

                // Selects the first row of the current, filtered list and sends it through
                // OnItemSelected. If the list is empty or no row comes back, all four description
                // roots are hidden and the selection is cleared.
                InventoryItemElement element = this.inventoryWidget.SelectFirstItem();

                if ( element != null )
                {
                    this.OnItemSelected( element );
                }
                else
                {
                    this.GearDescriptionObject.SetActive( false );
                    this.WeaponDescriptionObject.SetActive( false );
                    this.MechPartDescriptionObject.SetActive( false );
                    this.FullMechDescriptionObject.SetActive( false );
                    this.selectedItemWidget.FillInNothingSelected();
                    this.selectedController = null;

                }
            }
            else
            {

                this.GearDescriptionObject.SetActive( false );
                this.WeaponDescriptionObject.SetActive( false );
                this.MechPartDescriptionObject.SetActive( false );
                this.FullMechDescriptionObject.SetActive( false );
                this.selectedItemWidget.FillInNothingSelected();
                this.selectedController = null;
            }
            // Runs on every path, so the price label and warnings always match the new selection
            // or the lack of one.
            UpdateMoneySpot();
            WarningsCheck();
        }

        /// <summary>
        /// Selection callback from the list widget, RefreshSelection and BuyCurrentSelection. A
        /// null element, or one whose controller is not a shop data object, falls back to
        /// SelectNothing. Otherwise it stores the controller, shows at most one description root
        /// chosen by the row's draggable type, and then recomputes the price and warnings.
        /// </summary>
        public void OnItemSelected( InventoryItemElement item )
        {
            if ( item == null )
            {
                SelectNothing();
                return;
            }

            InventoryDataObject_SHOP newController = item.controller as InventoryDataObject_SHOP;
            if ( newController == null )
            {
                SelectNothing();
                return;
            }
            this.selectedController = newController;
            switch ( item.ItemType )
            {
                case MechLabDraggableItemType.StoreWeapon:
                    this.GearDescriptionObject.SetActive( false );
                    this.WeaponDescriptionObject.SetActive( true );
                    this.MechPartDescriptionObject.SetActive( false );
                    this.FullMechDescriptionObject.SetActive( false );
                    // The panels are filled only when the matching def is present; the description
                    // root is shown either way.
                    if ( newController.weaponDef != null )
                    {
                        this.WeaponDetailPanel.FillInWeapon( newController.weaponDef );
                        this.selectedItemWidget.FillInWeaponDetail( newController );
                    }
                    break;
                case MechLabDraggableItemType.StoreGear:
                    this.GearDescriptionObject.SetActive( true );
                    this.WeaponDescriptionObject.SetActive( false );
                    this.MechPartDescriptionObject.SetActive( false );
                    this.FullMechDescriptionObject.SetActive( false );
                    if ( newController.componentDef != null )
                    {
                        this.GearDetailPanel.FillInData( newController.componentDef );
                        this.selectedItemWidget.FillInGearDetail( newController );
                    }
                    break;

                // For store parts, the salvage constant EquipMechOnSalvage picks the panel, not
                // the tab: true shows the full-mech panel, false the mech-part panel. Both
                // branches fill the selected-item widget with FillInMechPartDetail.
                case MechLabDraggableItemType.StorePart:

                    // Refresh mech detail
                    // If Salvagine full mech:
                    if ( this.simState.Constants.Salvage.EquipMechOnSalvage )
                    {
                        this.GearDescriptionObject.SetActive( false );
                        this.WeaponDescriptionObject.SetActive( false );
                        this.MechPartDescriptionObject.SetActive( false );
                        this.FullMechDescriptionObject.SetActive( true );
                        if ( newController.mechDef != null )
                        {
                            this.FullMechDetailPanel.FillInFullMech( newController.mechDef );
                            this.selectedItemWidget.FillInMechPartDetail( newController );
                        }
                    }
                    // if Salvaging part
                    else
                    {
                        this.GearDescriptionObject.SetActive( false );
                        this.WeaponDescriptionObject.SetActive( false );
                        this.MechPartDescriptionObject.SetActive( true );
                        this.FullMechDescriptionObject.SetActive( false );
                        if ( newController.mechDef != null )
                        {
                            this.MechPartDetailPanel.FillInMechPart( newController.mechDef );
                            this.selectedItemWidget.FillInMechPartDetail( newController );
                        }
                    }
                    break;

                // Salvage parts pick the panel by tab instead: the buy tab shows the full-mech
                // panel and the sell tab the mech-part panel. Both branches fill the selected-item
                // widget with FillInFullMechDetail.
                case MechLabDraggableItemType.SalvagePart:
                    if ( this.isInBuyingState )
                    {

                        this.GearDescriptionObject.SetActive( false );
                        this.WeaponDescriptionObject.SetActive( false );
                        this.MechPartDescriptionObject.SetActive( false );
                        this.FullMechDescriptionObject.SetActive( true );
                        if ( newController.mechDef != null )
                        {
                            this.FullMechDetailPanel.FillInFullMech( newController.mechDef );
                            this.selectedItemWidget.FillInFullMechDetail( newController );
                        }
                    }
                    else
                    {
                        this.GearDescriptionObject.SetActive( false );
                        this.WeaponDescriptionObject.SetActive( false );
                        this.MechPartDescriptionObject.SetActive( true );
                        this.FullMechDescriptionObject.SetActive( false );
                        if ( newController.mechDef != null )
                        {
                            this.MechPartDetailPanel.FillInMechPart( newController.mechDef );
                            this.selectedItemWidget.FillInFullMechDetail( newController );
                        }
                    }
                    break;

                default:
                    // Any other type hides all four description roots but keeps the controller
                    // selected, so the price and buy button still follow it.
                    this.GearDescriptionObject.SetActive( false );
                    this.WeaponDescriptionObject.SetActive( false );
                    this.MechPartDescriptionObject.SetActive( false );
                    this.FullMechDescriptionObject.SetActive( false );
                    break;
            }
            UpdateMoneySpot();
            WarningsCheck();
        }

        /// <summary>
        /// Clears the panels and the selection and refreshes the price. Unlike RefreshSelection, it
        /// does not call WarningsCheck, so the warning area keeps its last state.
        /// </summary>
        public void SelectNothing()
        {
            this.GearDescriptionObject.SetActive( false );
            this.WeaponDescriptionObject.SetActive( false );
            this.MechPartDescriptionObject.SetActive( false );
            this.FullMechDescriptionObject.SetActive( false );
            this.selectedItemWidget.FillInNothingSelected();
            this.selectedController = null;
            UpdateMoneySpot();
        }

        /// <summary>
        /// Sets the price label, its color, the buy button state and, when it disables the button,
        /// the tooltip, all from the current selection and tab. While buying, the mech-lab block is
        /// checked before funds and returns early, so a blocked part shows gray even if it is also
        /// unaffordable.
        /// </summary>
        public void UpdateMoneySpot()
        {

            if ( this.selectedController != null )
            {
                // The item's own C-bill value is used only as the sell price; buying recomputes a
                // Normal-purchase price from the shop that owns the item.
                int shopItemValue = this.selectedController.GetCBillValue();


                if ( this.isInBuyingState )
                {
                    Shop controllerShop = this.selectedController.GetShop();

                    int cost = controllerShop.GetPrice(
                        this.selectedController.shopDefItem,
                        Shop.PurchaseType.Normal,
                        controllerShop.ThisShopType
                        );

                    this.CurrentCostText.SetText( SimGameState.GetCBillString( cost ) );

                    // Disable when mechlab is open; check is type of item is a Part or a Salvaged Part
                    if ( this.simState.InMechLabStore() )
                    {
                        if ( this.selectedController.GetItemType() == MechLabDraggableItemType.StorePart
                            || this.selectedController.GetItemType() == MechLabDraggableItemType.SalvagePart
                            )
                        {
                            this.CurrentCostColor.SetUIColor( UIColor.MedGray );
                            this.BuyButton.SetState( ButtonState.Disabled );
                            this.SetTooltipData( DisableReason.InMechLab );
                            return;

                        }
                    }




                    // Show red if not enough money, white if enough.
                    if ( cost > this.simState.Funds )
                    {
                        // Example: a cost of 120,000 with funds of 100,000 turns the label red and
                        // disables the button. A cost equal to funds counts as affordable.
                        this.CurrentCostColor.SetUIColor( UIColor.Red );
                        this.BuyButton.SetState( ButtonState.Disabled );
                        this.SetTooltipData( DisableReason.InsufficientFunds );
                    }
                    else
                    {
                        this.CurrentCostColor.SetUIColor( UIColor.White );
                        this.BuyButton.SetState( ButtonState.Enabled );
                    }

                }
                else
                {
                    // Selling shows the C-bill value in gold and always enables the button; this
                    // method applies no funds or mech-lab check on the sell tab.
                    int cost = shopItemValue;
                    this.CurrentCostText.SetText( SimGameState.GetCBillString( cost ) );
                    this.CurrentCostColor.SetUIColor( UIColor.Gold );
                    // Set the color based off of things
                    this.BuyButton.SetState( ButtonState.Enabled );


                }
            }
            else
            {
                // With no selection, the label is reset, the button disabled, and the tooltip says
                // nothing is selected.
                this.CurrentCostText.SetText( string.Format( "{1}{0}", "", '¢' ) );
                this.BuyButton.SetState( ButtonState.Disabled );

                this.SetTooltipData( DisableReason.NoItemSelected );
            }
        }

        /// <summary>
        /// Maps a DisableReason to its constant text and sets it only as the tooltip data for the
        /// buy button's Disabled state.
        /// </summary>
        void SetTooltipData( DisableReason reason )
        {
            string tooltipString = "";
            switch ( reason )
            {
                case DisableReason.InsufficientFunds:
                    tooltipString = INSUFFICIENT_FUNDS;
                    break;
                case DisableReason.InTransit:
                    tooltipString = NOT_IN_TRANSIT;
                    break;
                case DisableReason.InsufficientyRep:
                    tooltipString = FACTION_REP_TOO_LOW;
                    break;
                case DisableReason.NoItemSelected:
                    tooltipString = NO_ITEM_SELECTED;
                    break;
                case DisableReason.InMechLab:
                    tooltipString = NOT_IN_MECHLAB;
                    break;
                case DisableReason.Other:
                    tooltipString = CANNOT_PURCHASE_OTHER;
                    break;
                default:
                    // Reached only for values outside the enum's six members.
                    tooltipString = "";
                    break;
            }
            var tempTooltipData = TooltipUtilities.GetStateDataFromObject( tooltipString );
            buyButtonTooltip.SetStateDataForButtonState( ButtonState.Disabled, tempTooltipData );
        }

        // This is needed for when bulk Purchasing - In the end, that was cut, but what this is is a function that allows a widget to forcefully update all the values of the items in the list,
        // in case money was change after  the last time the values updated - if this function isn't called, an item's value will not recalculate (due to there being discount objectives and such)
        public void RefreshAllMoneyListings()
        {
            // Passes the inverse of isInBuyingState, so the value is true on the sell tab.
            this.inventoryWidget.UpdatePricesInShop( !this.isInBuyingState );
        }

        /// <summary>
        /// Runs from the Accept button of the purchase popup and needs a non-null
        /// selectedController. Infinite stock is bought as PurchaseType.Normal and finite stock as
        /// Special. While the mech lab store is open, store parts and salvage parts are refused.
        /// </summary>
        public void BuyCurrentSelection()
        {

            // The item def, its ID and the shop are read first, because the controller may be
            // pooled and cleared below.
            ShopDefItem itemDef = this.selectedController.shopDefItem;
            string defItemID = itemDef.ID;
            Shop controllerShop = this.selectedController.GetShop();

            bool purchaseSuccess = false;

            // Override if in store and you're buying a mech or part
            if ( this.simState.InMechLabStore() )
            {
                if ( this.selectedController.GetItemType() == MechLabDraggableItemType.StorePart
                    || this.selectedController.GetItemType() == MechLabDraggableItemType.SalvagePart
                    )
                {
                    // Purchase is not called here, so purchaseSuccess stays false, every later
                    // branch is skipped, and nothing changes.
                    purchaseSuccess = false;

                }
                else
                {

                    // check if it's infinite inventory
                    if ( itemDef.IsInfinite )
                    {

                        purchaseSuccess = controllerShop.Purchase( defItemID, Shop.PurchaseType.Normal, this.selectedController.shopDefItem.Type );
                    }
                    else
                    { purchaseSuccess = controllerShop.Purchase( defItemID, Shop.PurchaseType.Special, this.selectedController.shopDefItem.Type ); }
                }
            }
            else
            {
                if ( itemDef.IsInfinite )
                {

                    purchaseSuccess = controllerShop.Purchase( defItemID, Shop.PurchaseType.Normal, this.selectedController.shopDefItem.Type );
                }
                else
                { purchaseSuccess = controllerShop.Purchase( defItemID, Shop.PurchaseType.Special, this.selectedController.shopDefItem.Type ); }
            }

            // The single & evaluates both bools; since both are plain values, the result is the
            // same as &&. Example: finite stock of 3 drops to 2 and the list redraws, while stock
            // of 1 removes the row.
            if ( !itemDef.IsInfinite & purchaseSuccess )
            {
                // then remove 1
                if ( this.selectedController.quantity > 1 )
                {
                    this.selectedController.ModifyQuantity( -1 );
                    this.inventoryWidget.RefreshInventoryList();
                }
                // this is 1 or less... just remove it.
                else
                {
                    // The row is removed before its controller is pooled, and the field is cleared
                    // so later code in this method sees no selection.
                    this.inventoryWidget.RemoveDataItem( this.selectedController );
                    // Pool Controller
                    if ( selectedController != null)
                    {
                        this.selectedController.Pool();
                        selectedController = null;
                    }
                   
                    this.inventoryWidget.RefreshInventoryList();
                }

            }

            if ( itemDef.IsInfinite & purchaseSuccess )
            {
                // Infinite stock keeps its row and count; only the list redraws.
                this.inventoryWidget.RefreshInventoryList();
            }

            if ( purchaseSuccess )
            {
                // At most one bark per cooldown: canPlayVO is cleared here and set again by
                // PurchaseVOCooldown five seconds later.
                if ( this.canPlayVO )
                {
                    this.canPlayVO = false;
                    string voEvent = "";
                    // Weapons and mechs have their own bark event; every other item type uses the
                    // equipment bark.
                    switch ( itemDef.Type )
                    {
                        case ShopItemType.Weapon:
                            voEvent = "store_newweapons";
                            break;
                        case ShopItemType.Mech:
                            voEvent = "store_newmechs";
                            break;
                        default:
                            voEvent = "store_newequipment";
                            break;
                    }
                    if ( !string.IsNullOrEmpty( voEvent ) )
                    {
                        AudioEventManager.PlayAudioEvent( "audioeventdef_simgame_vo_barks", voEvent, WwiseManager.GlobalAudioObject, null );
                    }

                    StartCoroutine( PurchaseVOCooldown( 5f ) );
                }

            }

            if ( purchaseSuccess )
            {
                // If the last unit was bought, selectedController is already null here, so
                // UpdateMoneySpot shows the no-selection state.
                UpdateMoneySpot();
                this.RefreshAllMoneyListings();
                // After a mech-part purchase, the widget's currently selected row is sent through
                // OnItemSelected again so the panels and price are rebuilt from it.
                if ( itemDef.Type == ShopItemType.MechPart )
                {
                    this.OnItemSelected( this.inventoryWidget.GetSelectedViewItem() );
                }
                // Consumed by OnCompleted when the screen closes.
                triggerIronManAutoSave = true;
            }

        }

        /// <summary>
        /// Sells one unit through the shop's SellInventoryItem; if that returns false, nothing
        /// changes. On success the row loses a unit or, at quantity 1 or less, is removed and its
        /// controller pooled, then the price refreshes and a save is flagged. Like buying, it needs
        /// a non-null selection.
        /// </summary>
        public void SellCurrentSelection()
        {
            ShopDefItem itemDef = this.selectedController.shopDefItem;
            Shop controllerShop = this.selectedController.GetShop();



            // Attempt Sell:
            if ( controllerShop.SellInventoryItem( itemDef ) )
            {
                // this is 1 or less... just remove it.
                if ( this.selectedController.quantity <= 1 )
                {
                    this.inventoryWidget.RemoveDataItem( this.selectedController );

                    // Pool Controller
                    if ( selectedController != null)
                    {
                        this.selectedController.Pool();
                        selectedController = null;
                    }

                    this.inventoryWidget.RefreshInventoryList();
                }
                // then remove 1
                else
                {
                    this.selectedController.ModifyQuantity( -1 );
                    this.inventoryWidget.RefreshInventoryList();
                }


                UpdateMoneySpot();
                triggerIronManAutoSave = true;
            }
        }

        /// <summary>
        /// Callback from the multi-sell popup. A request larger than the row's quantity is ignored
        /// entirely. Otherwise one SellInventoryItem call is made per loop pass; a pass whose sale
        /// fails changes nothing.
        /// </summary>
        public void SoldMultipleItems( int quantitySold )
        {

            if ( quantitySold <= this.selectedController.quantity )
            {
                // Captured before the loop, because the final pass can pool the controller and set
                // it to null. Example: quantity 3, sell 3: the first two passes bring the row to
                // 1, and the third removes and pools it.
                ShopDefItem itemDef = this.selectedController.shopDefItem;
                Shop controllerShop = this.selectedController.GetShop();


                for ( int i = 0; i < quantitySold; i++ )
                {
                    // Attempt Sell:
                    if ( controllerShop.SellInventoryItem( itemDef ) )
                    {
                        // this is 1 or less... just remove it.
                        if ( this.selectedController.quantity <= 1 )
                        {
                            this.inventoryWidget.RemoveDataItem( this.selectedController );
                           
                            if ( selectedController != null )
                            {
                                this.selectedController.Pool();
                                this.selectedController = null;
                            }
                        }
                        // Otherwise just chop off one.
                        else
                        {
                            this.selectedController.ModifyQuantity( -1 );
                        }
                    }

                }
                // The list redraws, the price refreshes and the save flag is set once, after every
                // pass has run.
                this.inventoryWidget.RefreshInventoryList();
                UpdateMoneySpot();
                triggerIronManAutoSave = true;
            }
        }


        /// <summary>
        /// Runs the blocking checks in a fixed order: travel, then mech lab, then funds. The first
        /// check that holds disables the buy button, sets its tooltip and returns; each check also
        /// writes its own warning as a side effect. The travel and mech-lab checks apply on both
        /// tabs, the funds check only while buying.
        /// </summary>
        public void WarningsCheck()
        {
            // Check if in transit
            if ( CheckNotInSystem() )
            {
                this.BuyButton.SetState( ButtonState.Disabled );
                this.SetTooltipData( DisableReason.InTransit );
                return;
            }

            // Check if trying to buy a mech or mech part while in the mech lab:
            if ( CheckMechPartCannotPruchaseInMechLab() )
            {
                this.BuyButton.SetState( ButtonState.Disabled );
                this.SetTooltipData( DisableReason.InMechLab );
                return;
            }
            if ( CheckHaveNoFunds() )
            {
                this.BuyButton.SetState( ButtonState.Disabled );
                this.SetTooltipData( DisableReason.InsufficientFunds );
                return;
            }

            // If nothing returns, then buy is active
            this.WarningAreaObject.SetActive( false );
            NotInTransitOverlay.SetActive( false );
            // With no selection, the button state is left to UpdateMoneySpot.
            if ( this.selectedController != null )
            {
                this.BuyButton.SetState( ButtonState.Enabled );

            }
        }

        /// <summary>
        /// Returns true whenever TravelState is anything but IN_SYSTEM. It also shows the transit
        /// overlay and warning, so calling it is not a pure query.
        /// </summary>
        public bool CheckNotInSystem()
        {
            // Check if in transit
            if ( this.simState.TravelState != SimGameTravelStatus.IN_SYSTEM )
            {
                this.WarningText.SetText( string.Format( "Items cannot be purchased or sold while in transit." ) );
                this.NotInTransitOverlay.SetActive( true );
                this.WarningAreaObject.SetActive( true );
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only on the buy tab with a selection whose Normal price exceeds current
        /// funds; a price equal to funds returns false. It also rewrites the cost label with that
        /// price.
        /// </summary>
        public bool CheckHaveNoFunds()
        {
            if ( this.isInBuyingState )
            {

                // Cost Stuff
                if ( this.selectedController != null )
                {
                    int shopItemValue = this.selectedController.GetCBillValue();
                    Shop controllerShop = this.selectedController.GetShop();

                    int cost = controllerShop.GetPrice(
                        this.selectedController.shopDefItem,
                        Shop.PurchaseType.Normal,
                        controllerShop.ThisShopType
                        );

                    this.CurrentCostText.SetText( SimGameState.GetCBillString( cost ) );

                    // Not enough money
                    if ( cost > this.simState.Funds )
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the mech lab store is open and the selection is a store part or
        /// salvage part, on either tab; it also sets the warning text and shows the warning area.
        /// </summary>
        public bool CheckMechPartCannotPruchaseInMechLab()
        {
            //  CHeck item type and If the mechlab is open:
            if ( this.selectedController != null )
            {
                if ( this.simState.InMechLabStore() )
                {
                    if ( this.selectedController.GetItemType() == MechLabDraggableItemType.StorePart
                        || this.selectedController.GetItemType() == MechLabDraggableItemType.SalvagePart
                        )
                    {
                        this.WarningText.SetText( string.Format( "'Mech parts and 'Mechs cannot be purchased while in the Mech Lab" ) );
                        this.WarningAreaObject.SetActive( true );
                        return true;

                    }
                }
            }
            return false;
        }
        #endregion //Functions

        #region Header Area Functions
        /// <summary>
        /// Dispatches on currentStoreType to one of the three header setters; the faction setter
        /// also needs the system's faction shop owner.
        /// </summary>
        private void UpdateHeaderArea()
        {
            switch ( this.currentStoreType )
            {
                case StoreType.SystemStore:
                    SetHeaderAreaToSystem();
                    break;
                case StoreType.FactionStore:
                    FactionValue owningFaction = this.theSystem.Def.FactionShopOwnerValue;
                    SetHeaderAreaToFaction( owningFaction );
                    break;
                case StoreType.BlackMarketStore:
                    SetHeaderAreaToBlackMarket();
                    break;
                default:
                    break;
            }
        }

        private void SetHeaderAreaToSystem()
        {
            StarSystemDef systemDef = this.theSystem.Def;
            // A system without a def leaves the header text and image unchanged.
            if ( systemDef == null )
            {
                return;
            }

            this.StoreHeaderText.SetText( systemDef.Description.Name );

            // Find the planet type from the system's tags
            SimGameSpaceController.PlanetType planetType = SimGameSpaceController.PlanetType.INVALID_UNSET;
            // Stops at the first tag that GetPlanetTypeByTag maps to a planet type.
            foreach ( string tag in systemDef.Tags )
            {
                if ( SimGameSpaceController.GetPlanetTypeByTag( tag, out planetType ) )
                {
                    break;
                }
            }
            // The sprite ID embeds the enum member's name; a planet type named X gives
            // planet_climate_X.
            string planetSpriteID = string.Format( "planet_climate_{0}", planetType );
            // The image and its white tint are applied in the request callback, once the sprite is
            // delivered.
            simState.RequestItem<Sprite>( planetSpriteID, ( sprite ) =>
            {
                SetHeaderImageSpriteBySprite( sprite );
                this.StoreHeaderImageColor.SetUIColor( UIColor.White );
            }, BattleTechResourceType.Sprite );
        }

        private void SetHeaderAreaToFaction( FactionValue owningFaction )
        {
            // With no FactionDef, the header text and sprite keep the previous store's values;
            // only the tint is reset to white.
            FactionDef factionDef = this.simState.GetFactionDef( owningFaction.Name );
            if ( factionDef != null )
            {
                this.StoreHeaderText.SetText( factionDef.Name );
                SetHeaderImageSpriteBySprite( factionDef.GetSprite() );
            }
            this.StoreHeaderImageColor.SetUIColor( UIColor.White );
        }

        private void SetHeaderAreaToBlackMarket()
        {
            // The label is fixed text; the icon and its SimPilotRonin tint arrive later through
            // the sprite request callback.
            this.StoreHeaderText.SetText( "Black Market" );
            simState.RequestItem<Sprite>( BLACKMARKET_ICON, ( sprite ) =>
            {
                SetHeaderImageSpriteBySprite( sprite );
                this.StoreHeaderImageColor.SetUIColor( UIColor.SimPilotRonin );
            }, BattleTechResourceType.Sprite );
        }

        private void SetHeaderImageSpriteBySprite( Sprite sprite )
        {
            this.StoreHeaderImage.sprite = sprite;
        }

        private void SetHeaderImageByString( string planetSpriteID )
        {
            this.StoreHeaderImage.sprite = this.simState.DataManager.SpriteCache.GetSprite( planetSpriteID );
        }
        #endregion //Header Area Functions

        #region Unity Platform  Functions
        /// <summary>
        /// Routes named button presses. Each name is tested by its own if, and the names are all
        /// different, so at most one branch acts per call.
        /// </summary>
        public override void ReceiveButtonPress( string button )
        {
            // Capitalism starts a transaction. Buying asks for confirmation at the Normal price.
            // Selling confirms a single high-value unit, opens the quantity popup for stacks and
            // sells a cheap single unit at once. Nothing happens without a selection.
            if ( button == "Capitalism" )
                {
                if ( this.selectedController != null )
                {


                    int shopItemValue = this.selectedController.GetCBillValue();

                    if ( this.isInBuyingState )
                    {

                        // if mechlab is open, do sanity check of mech and mechparts
                        if ( this.simState.InMechLabStore() )
                        {
                            if ( this.selectedController.GetItemType() == MechLabDraggableItemType.StorePart
                                || this.selectedController.GetItemType() == MechLabDraggableItemType.SalvagePart
                                )
                            {
                                // A purchase blocked by the mech lab exits without a popup; the
                                // disabled button and its warning already give the reason.
                                return;

                            }
                        }
                        Shop controllerShop = this.selectedController.GetShop();
                        int cost = controllerShop.GetPrice( this.selectedController.shopDefItem, Shop.PurchaseType.Normal, controllerShop.ThisShopType );

                        // Setup Text 
                        var localizeText = Localize.Strings.T( "Purchase for {0}?", new object[] {
                SimGameState.GetCBillString( cost )
            } );
                        // Show Confirm Popup.
                        GenericPopupBuilder.Create( "Confirm?", localizeText )
                    .AddButton( "Cancel", null )
                    .AddButton( "Accept",
                        delegate ()
                        {
                            // BuyCurrentSelection runs only when Accept is pressed; Cancel and
                            // Escape close the popup and change nothing.
                            this.BuyCurrentSelection();
                        } )
                    .CancelOnEscape()
                    .AddFader( ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, 0f, true )
                    .Render();
                    }
                    else
                    {

                        // Example: with ShopWarnBeforeSellingPriceMinimum at 100,000, a single
                        // unit worth 150,000, or exactly 100,000, gets a confirm popup, while one
                        // worth 50,000 sells at once. Any stack above one goes to the multi-sell
                        // popup, which reports back through SoldMultipleItems.
                        int cost = shopItemValue;
                        // Adding special confirm if value is greater than configured minimum; item is not empty or item is not multiple quantity
                        if ( cost >= this.simState.Constants.Finances.ShopWarnBeforeSellingPriceMinimum )
                        {
                            if ( this.selectedController.quantity > 1 )
                            {
                                var multiPopup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_Stores_MultiPurchasePopup>( "", true );
                                multiPopup.SetData( this.simState, this.selectedController.shopDefItem, this.selectedController.GetName(), this.selectedController.quantity, cost, SoldMultipleItems );
                            }
                            else
                            {
                                var localizeText = Localize.Strings.T( "Sell for {0}?", new object[] {
                            SimGameState.GetCBillString( cost )
                        } );
                                GenericPopupBuilder.Create( "Confirm?", localizeText )
                                    .AddButton( "Cancel", null )
                                    .AddButton( "Accept",
                                delegate()
                                {
                                    this.SellCurrentSelection();
                                } )
                                .CancelOnEscape()
                                .AddFader( ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill, 0f, true )
                                .Render();
                            }
                        }
                        else if ( this.selectedController.quantity > 1 )
                        {
                            var multiPopup = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SG_Stores_MultiPurchasePopup>( "", true );
                            multiPopup.SetData( this.simState, this.selectedController.shopDefItem, this.selectedController.GetName(), this.selectedController.quantity, cost, SoldMultipleItems );
                        }
                        else
                        {
                            this.SellCurrentSelection();
                        }
                    }

                }
            }

            if ( button == "Back" )
            {
                // HandleEscapeKeypress sends this same Back press.
                this.LeaveShopRoom();
            }
            if ( button == "BUY" )
            {
                // Rebuilds the current store through ChangeToStoreTypeState, which also refreshes
                // the image panel, colors and header before it lists the buy stock.
                ChangeToStoreTypeState( this.currentStoreType );
            }
            if ( button == "SELL" )
            {
                this.ChangeToSell();
            }

            if ( button == "ShopTypeSystem" )
            {
                ChangeToStoreTypeState( StoreType.SystemStore );
            }

            if ( button == "ShopTypeFaction" )
            {
                ChangeToStoreTypeState( StoreType.FactionStore );
            }

            if ( button == "ShopTypeBlackMarket" )
            {
                ChangeToStoreTypeState( StoreType.BlackMarketStore );
            }

            // Filter Buttons
            if ( button == "FilterAll" )
            {
                // Each filter button sets the widget's filter and then selects the first row left
                // visible.
                this.FilterSetToAll();
            }
            if ( button == "FilterWeapons" )
            {
                this.FilterSetToWeapons();
            }
            if ( button == "FilterEquipment" )
            {
                this.FilterSetToEquipment();
            }
            if ( button == "FilterMechs" )
            {
                this.FilterSetToMechs();
            }
        }

        /// <summary>
        /// From the shop room, it closes that room's menu, returns to the ship room and resets the
        /// UI root fader. From the mech bay, it asks the mech bay room to close its shop. In any
        /// other room it does nothing.
        /// </summary>
        public void LeaveShopRoom()
        {
            if ( this.simState.CurRoomState == DropshipLocation.SHOP )
            {
                this.simState.RoomManager.ShopRoom.OnMenuClosed();
                this.simState.SetSimRoomState( DropshipLocation.SHIP );
                this.uiManager.ResetFader( UIManagerRootType.UIRoot );
            }
            else
            {
                if ( this.simState.CurRoomState == DropshipLocation.MECH_BAY )
                {
                    this.simState.RoomManager.MechBayRoom.CloseShop();
                }
            }
        }

        public void FilterSetToAll()
        {
            this.inventoryWidget.SetFiltersAll();
            this.RefreshSelection();
        }

        public void FilterSetToWeapons()
        {
            this.inventoryWidget.SetFiltersWeapons();
            this.RefreshSelection();
        }

        public void FilterSetToEquipment()
        {
            this.inventoryWidget.SetFiltersEquipment();
            this.RefreshSelection();
        }

        public void FilterSetToMechs()
        {
            // The Mechs button filters to mech parts through SetFiltersMechParts.
            this.inventoryWidget.SetFiltersMechParts();
            this.RefreshSelection();
        }


        // Callbacks

        public void FilteringHasOccured()
        {
            // Callback registered with the widget in InitData; it reselects after the widget has
            // filtered on its own.
            RefreshSelection();
        }


        // ==== UIScreenManager Functions ==== 
        public void OnCompleted() // UIScreen version
        {
            // Teardown when the screen finishes: it empties the list and the widget's radio set
            // and stops the bark cooldown.
            this.inventoryWidget.ClearInventory();
            this.inventoryWidget.PurgeRadioSet();

            StopCoroutine( nameof( PurchaseVOCooldown ) );

            // The flag is reset after saving, so a later OnCompleted with no new transactions does
            // not save again.
            if ( this.triggerIronManAutoSave )
            {
                simState.TriggerIronManSave();
                this.triggerIronManAutoSave = false;
            }
        }
        #endregion //Functions Unity Platform

        #region Signal Interface Functions
        // === Signal Interface Functions ===
        public void OnItemHoverEnter( IMechLabDraggableItem item, PointerEventData eventData )
        {
        }
        /// <summary>
        /// Empty handler; hovering a row on this screen has no effect.
        /// </summary>
        public void OnItemHoverExit( IMechLabDraggableItem item, PointerEventData eventData )
        {
        }
        #endregion // Signal Interface 

        #region Coroutines
        /// <summary>
        /// Defers RefreshSelection to the end of the current frame, after the rebuild that started
        /// it has finished.
        /// </summary>
        IEnumerator EndOfFrameRefreshSelection()
        {
            yield return new WaitForEndOfFrame();
            RefreshSelection();
        }
        /// <summary>
        /// After one frame, picks the first usable store in the order system, faction, black
        /// market, moves the radio selection to it and forces its buy list. If none is usable, it
        /// falls back to the System Store. Example: a system store locked by reputation with a
        /// usable faction store lists FactionShop. RefreshColorAreas then colors by
        /// currentStoreType.
        /// </summary>
        IEnumerator EndOfFrameSetupStoreButtonsAndColors()
        {
            yield return new WaitForEndOfFrame();
            RefreshStoreTypeButtons();
            if ( this.theSystem.CanUseSystemStore() )
            {
                this.SystemStoreButton.ForceRadioSetSelection();
                this.ChangeToBuy( this.theSystem.SystemShop, true );
            }
            else
            {
                if ( this.theSystem.CanUseFactionStore() )
                {
                    this.FactionStoreButton.ForceRadioSetSelection();
                    this.ChangeToBuy( this.theSystem.FactionShop, true );
                }
                else
                {
                    if ( this.theSystem.CanUseBlackMarketStore() )
                    {
                        this.BlackMarketStoreButton.ForceRadioSetSelection();
                        this.ChangeToBuy( this.theSystem.BlackMarketShop, true );
                    }
                    else
                    {
                        this.SystemStoreButton.ForceRadioSetSelection();
                        this.ChangeToBuy( this.theSystem.SystemShop, true );
                    }
                }
            }

            RefreshColorAreas();
        }
        /// <summary>
        /// Sets canPlayVO back to true after duration seconds; BuyCurrentSelection starts it with
        /// 5.
        /// </summary>
        IEnumerator PurchaseVOCooldown( float duration )
        {
            yield return new WaitForSeconds( duration );
            canPlayVO = true;
        }
        #endregion // Couroutines

        #region Keystrokes
        // === Keystrokes ===
        public override bool HandleEscapeKeypress()
        {
            // Escape always leaves the shop and reports the key as handled.
            ReceiveButtonPress( "Back" );
            return true;
        }
        public override bool HandleEnterKeypress()
        {
            // Enter is swallowed while the transit overlay is up, so it cannot click the buy
            // button.
            if ( NotInTransitOverlay.activeInHierarchy )
                return true;

            // Otherwise Enter clicks the buy button if it is visible.
            if ( ClickButtonIfVisible( BuyButton ) )
                return true;

            // In the mech lab store, Enter is reported as handled even when no button was clicked.
            if ( simState.InMechLabStore() )
                return true;

            return false;
        }
        #endregion //keystrokes

    }
}
