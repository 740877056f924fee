/*
 * Shows one mech, one bare chassis or an empty slot as a tile in the mech bay or storage list, and
 * acts as a draggable item for its drop parent. One of two SetData overloads fills it. The MechDef
 * overload takes the chassis from the mech and shows damage, maintenance, alert and warning state;
 * the ChassisDef overload clears the mech and those icons. Both then build labels, tooltips and
 * frame colours from the same mechDef and chassisDef fields. Clicks and drag events go to
 * DropParent, and OnPooled clears the image before the tile is reused.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_mechUnit-Element")]
    public class MechBayMechUnitElement : UIModule, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IDragHandler, IMechLabDraggableItem
    {
        /// <summary>
        /// Stays -1 until a SetData call supplies a slot.
        /// </summary>
        public int baySlot = -1;

        private IMechLabDropTarget dropParent;

        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;

        [SerializeField]
        public CanvasGroup thisCanvasGroup;

        [SerializeField]
        public HBSDOTweenToggle toggleObj;

        [SerializeField]
        private GameObject filledSlotObj;

        [SerializeField]
        private GameObject emptySlotObj;

        [SerializeField]
        private LocalizableText mechNickname;

        [SerializeField]
        private UIColorRefTracker mechNicknameColor;

        [SerializeField]
        private Image mechImage;

        [SerializeField]
        private LocalizableText tonnageText;

        [SerializeField]
        private LocalizableText valueText;

        [SerializeField]
        private GameObject valueTextObj;

        [SerializeField]
        private UIColorRefTracker filledSlotFrameColor;

        [SerializeField]
        private UIColorRefTracker filledSlotNestedFrameColor;

        [SerializeField]
        private UIColorRefTracker emptySlotFrameColor;

        [SerializeField]
        private GameObject damagedOverlayObj;

        [SerializeField]
        private GameObject maintenanceOverlayObj;

        [SerializeField]
        private GameObject alertIconObj;

        [SerializeField]
        private UIColorRefTracker alertIconColor;

        [SerializeField]
        private GameObject warningIconObj;

        [SerializeField]
        private GameObject LanceConfiguratorNotch;

        [SerializeField]
        private GameObject StockIconObj;
        [SerializeField]
        private GameObject CustomIconObj;

        [SerializeField]
        private UIColorRefTracker tonnageFrameColor;

        [SerializeField]
        private Tooltips.ZENVORIATooltip TonnageTooltip;

        [SerializeField]
        private Tooltips.ZENVORIATooltip MechTooltip;

        private MechDef mechDef;

        private ChassisDef chassisDef;

        /// <summary>
        /// Stored by SetData; the chassis overload always sets isFieldable true and
        /// hasFieldableWarnings false.
        /// </summary>
        public  bool inMaintenance;

        public  bool isFieldable;

        public  bool hasFieldableWarnings;

        /// <summary>
        /// When false, clicks and double clicks are ignored instead of being passed to DropParent.
        /// </summary>
        public bool allowHighlighting = true;

        /// <summary>
        /// Always reports Mech, even for chassis-only tiles; assignments are ignored.
        /// </summary>
        public MechLabDraggableItemType ItemType
        {
            get
            {
                return MechLabDraggableItemType.Mech;
            }
             set 
            { 
            }
        }

        public bool AllowDrag { get; set; }

        public IMechLabDropTarget DropParent
        {
            get
            {
                return this.dropParent;
            }
            set
            {
                this.dropParent = value;
            }
        }

        public MechLabDropTargetType OriginalDropParentType
        {
            get
            {
                return this.originalDropParentType;
            }
        }

        public bool HandledDrop { get; set; }

        public CanvasGroup CanvasGroup
        {
            get
            {
                return this.thisCanvasGroup;
            }
        }

        public MechDef MechDef
        {
            get
            {
                return this.mechDef;
            }
        }

        public ChassisDef ChassisDef
        {
            get
            {
                return this.chassisDef;
            }
        }

        /// <summary>
        /// A whole-mech tile has no component reference and no mounting location; MountedLocation
        /// ignores assignments.
        /// </summary>
        public MechComponentRef ComponentRef
        {
            get
            {
                return null;
            }
        }

        public ChassisLocations MountedLocation
        {
            get
            {
                return ChassisLocations.None;
            }
            set
            {

            }
        }

        public GameObject GameObject
        {
            get
            {
                return base.gameObject;
            }
        }

        /// <summary>
        /// chassisDef is cleared first and rebuilt from mechDef.Chassis only when a mech is given,
        /// so a null mechDef yields an empty slot. allowInteraction drives dragging and
        /// interactability, while raycast blocking and the toggle's enabled state have their own
        /// parameters.
        /// </summary>
        public void SetData(IMechLabDropTarget dropParent, DataManager dataManager, int baySlot, MechDef mechDef, bool inMaintenance, bool isFieldable,
            bool hasFieldableWarnings, bool allowInteraction, bool blockRaycast, bool buttonEnabled = true)
        {
            this.mechDef = mechDef;
            this.chassisDef = null;
            this.dropParent = dropParent;
            SetDraggable(allowInteraction);

            this.inMaintenance = inMaintenance;
            this.isFieldable = isFieldable;
            this.hasFieldableWarnings = hasFieldableWarnings;

            this.baySlot = baySlot;

            this.thisCanvasGroup.interactable = allowInteraction;
            this.thisCanvasGroup.blocksRaycasts = blockRaycast;
            this.toggleObj.enabled = buttonEnabled;

            this.filledSlotObj.SetActive(mechDef != null);
            this.emptySlotObj.SetActive(mechDef == null);

            // Damage is shown only outside maintenance, so the maintenance overlay takes its
            // place.
            this.damagedOverlayObj.SetActive(mechDef != null && mechDef.IsDamaged && !inMaintenance);
            this.maintenanceOverlayObj.SetActive(inMaintenance);

            // Must come after the maintenance overlay is set, since both icons read its active
            // state. Example: a non-fieldable mech in maintenance shows only the maintenance
            // overlay, while the same mech outside maintenance shows the alert icon.
            this.SetAlertIcon(mechDef != null && !this.isFieldable && !maintenanceOverlayObj.activeSelf, UIColor.Red);
            this.SetWarningIcon(mechDef != null && this.isFieldable && this.hasFieldableWarnings && !maintenanceOverlayObj.activeSelf);

            if (mechDef != null)
            {
                // Assigned before SetLabel, SetTooltip and SetFrameColor, which all read
                // chassisDef.
                chassisDef = mechDef.Chassis;
                Sprite sprite = dataManager.SpriteCache.GetSprite(chassisDef.Description.Icon);
                this.mechImage.sprite = sprite;
                
                this.SetLabel(inMaintenance);
            }
            SetTooltip();
            SetFrameColor(UIColor.White, true);
        }

        /// <summary>
        /// Replaces only the stored MechDef; chassis, labels, icons and tooltips keep their current
        /// values until SetData runs again.
        /// </summary>
        public void UpdateMechDef(MechDef def)
        { 
            this.mechDef = def;
        }

        /// <summary>
        /// Changes nothing unless both tooltips are assigned. The mech tooltip comes from mechDef
        /// when there is one, else from chassisDef. The tonnage tooltip uses the BaseDescriptionDef
        /// named by GetWeightClassString, and only when that id exists in the game's global
        /// DataManager.
        /// </summary>
        public void SetTooltip()
        {

            if (this.TonnageTooltip == null || this.MechTooltip == null)
            {
                return;
            }
            
            ChassisDef def;
            if (this.mechDef != null)
            {
                def = this.mechDef.Chassis;
                this.MechTooltip.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject( this.mechDef ));
            }
            else
            {
                def = this.chassisDef;
                this.MechTooltip.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject(def));
            }
            // An empty tile stops here, after only the mech tooltip has been set.
            if (def == null)
            {
                return;
            }

            BaseDescriptionDef baseDescriptionDef = null;
            string text = GetWeightClassString(def.weightClass);

            if (!string.IsNullOrEmpty(text) && UnityGameInstance.BattleTechGame.DataManager.Exists(BattleTechResourceType.BaseDescriptionDef, text))
            {
                baseDescriptionDef = UnityGameInstance.BattleTechGame.DataManager.BaseDescriptionDefs.Get(text);
                this.TonnageTooltip.SetDefaultStateData(Tooltips.TooltipUtilities.GetStateDataFromObject(baseDescriptionDef));
            }
           
            
        }

        /// <summary>
        /// Maps the four weight classes to BaseDescriptionDef ids; any other value gives null, and
        /// SetTooltip then leaves the tonnage tooltip unchanged.
        /// </summary>
        public string GetWeightClassString(WeightClass weight)
        {
            string result = null;
            switch (weight)
            {
                case WeightClass.ASSAULT:
                    result = "ConceptMechWeightAssault";
                    break;
                case WeightClass.HEAVY:
                    result = "ConceptMechWeightHeavy";
                    break;
                case WeightClass.LIGHT:
                    result = "ConceptMechWeightLight";
                    break;
                case WeightClass.MEDIUM:
                    result = "ConceptMechWeightMedium";
                    break;
            }
            return result;
        }

        /// <summary>
        /// With mechDef cleared, the damaged overlay is always off and the alert and warning icons
        /// are hidden. allowDrag controls dragging, interactability and raycast blocking together,
        /// and the toggle's enabled state is left as it was.
        /// </summary>
        public void SetData(IMechLabDropTarget dropParent, DataManager dataManager, int baySlot, ChassisDef chassisDef, bool inMaintenance, bool allowDrag)
        {
            this.mechDef = null;
            this.chassisDef = chassisDef;
            this.dropParent = dropParent;
            SetDraggable(allowDrag);

            this.inMaintenance = inMaintenance;
            this.isFieldable = true;
            this.hasFieldableWarnings = false;

            this.baySlot = baySlot;

            this.thisCanvasGroup.interactable = allowDrag;
            this.thisCanvasGroup.blocksRaycasts = allowDrag;
            
            this.filledSlotObj.SetActive(chassisDef != null);
            this.emptySlotObj.SetActive(chassisDef == null);

            this.damagedOverlayObj.SetActive(mechDef != null && mechDef.IsDamaged && !inMaintenance);
            this.maintenanceOverlayObj.SetActive(inMaintenance);

            SetAlertIcon(false, UIColor.Red);
            SetWarningIcon(false);
            
            if (chassisDef != null)
            {
                Sprite sprite = dataManager.SpriteCache.GetSprite(chassisDef.Description.Icon);
                this.mechImage.sprite = sprite;
                this.SetLabel(inMaintenance);
            }
            
            SetTooltip();
            SetFrameColor(UIColor.White,true);
        }

        /// <summary>
        /// Hides both the filled and the empty slot content; a later SetData turns one of them back
        /// on.
        /// </summary>
        public void FullyHide()
        {
            filledSlotObj.SetActive(false);
            emptySlotObj.SetActive(false);
        }

        /// <summary>
        /// For a tile with no chassis, only the empty-slot frame is coloured and
        /// includeTonnageFrame has no effect.
        /// </summary>
        public void SetFrameColor(UIColor color, bool includeTonnageFrame = true)
        {
            if (this.chassisDef == null)
            {
                this.emptySlotFrameColor.SetUIColor(color);
                return;
            }
            this.filledSlotFrameColor.SetUIColor(color);
            this.filledSlotNestedFrameColor.SetUIColor(color);
            if (includeTonnageFrame)
            {
                this.tonnageFrameColor.SetUIColor(color);
            }
        }

        private void SetAlertIcon(bool shouldShow, UIColor color = UIColor.Red)
        {
            if (this.alertIconObj != null)
            {
                this.alertIconObj.SetActive(shouldShow);
            }
        }

        private void SetWarningIcon(bool shouldShow)
        {
            if (this.warningIconObj != null)
            {
                this.warningIconObj.SetActive(shouldShow);
            }
        }

        public void ShowStockIcon (bool shouldShow)
        {
            if (this.StockIconObj != null)
            {
                StockIconObj.SetActive(shouldShow);
            }
        }
        public void ShowCustomIcon(bool shouldShow)
        {
            if (this.CustomIconObj != null)
            {
                CustomIconObj.SetActive(shouldShow);
            }
        }

        public void ShowLCNotch(bool shouldShow)
        {
            if (this.LanceConfiguratorNotch != null)
            {
                LanceConfiguratorNotch.SetActive(shouldShow);            
            }
        }

        /// <summary>
        /// Tiles without a MechDef return early and keep the stock and custom icons as they were;
        /// otherwise the "unit_custom" tag picks exactly one of the two.
        /// </summary>
        private void SetCustomOrStockIcon()
        {
            if (this.MechDef == null) { return; }
            bool isCustom = this.MechDef.MechTags.Contains("unit_custom");
            this.ShowStockIcon(!isCustom);
            this.ShowCustomIcon(isCustom);
        }
        /// <summary>
        /// Requires chassisDef to be set; both SetData overloads call it only inside their null
        /// checks. The value label uses the mech's cost when there is a MechDef, else the chassis
        /// cost.
        /// </summary>
        private void SetLabel(bool inMaintenance)
        {
            this.mechNickname.SetText(chassisDef.VariantName, new object[0]);
            this.damagedOverlayObj.SetActive((this.mechDef != null) && (this.mechDef.IsDamaged && !inMaintenance));
            this.maintenanceOverlayObj.SetActive(inMaintenance);
            this.tonnageText.SetText(chassisDef.Tonnage.ToString(), new object[0]);
            SetCustomOrStockIcon();
            if (this.mechDef != null)
            {
                // With the untranslated format "0,,.00M", the two commas before the decimal point
                // divide by one million, so a cost of 4250000 shows as "4.25M".
                this.valueText.SetText(this.mechDef.Description.Cost.ToString(Localize.Strings.T("0,,.00M")), new object[0]);
            }
            else
            {
                this.valueText.SetText(this.chassisDef.Description.Cost.ToString(Localize.Strings.T("0,,.00M")), new object[0]);
            }
        }

        public void SetValueTextActive(bool isActive)
        {
            this.valueTextObj.SetActive(isActive);
        }

        public void RepairComponent(bool validate)
        {

        }

        /// <summary>
        /// Returns whatever the parent's OnRemoveItem returns; the storage list widget returns
        /// false when it does not allow removal.
        /// </summary>
        public bool RemoveFromParent(bool validate = true)
        {
            return this.dropParent.OnRemoveItem(this, validate);
        }

        public void SetDraggable(bool isDraggable)
        {
            this.AllowDrag = isDraggable;
        }

        public void OnButtonClicked()
        {
            if (!allowHighlighting)
            {
                return;
            }
            if (this.DropParent != null)
            {
                this.DropParent.OnButtonClicked(this);
            }
        }

        public void OnButtonDoubleClicked()
        {
            if (!allowHighlighting)
            {
                return;
            }
            if (this.DropParent != null)
            {
                this.DropParent.OnButtonDoubleClicked(this);
            }
        }

        /// <summary>
        /// Does nothing unless AllowDrag is set. Turning off raycast blocking lets pointer raycasts
        /// reach drop targets beneath the dragged tile. HandledDrop is cleared so that OnEndDrag
        /// can tell whether it was set during this drag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            this.thisCanvasGroup.blocksRaycasts = false;
            this.HandledDrop = false;
            if (this.DropParent != null)
            {
                this.DropParent.OnItemGrab(this, eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            if (this.DropParent != null)
            {
                this.DropParent.OnDrag(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!this.AllowDrag)
            {
                return;
            }
            // Raycast blocking is restored only for interactable tiles; the chassis overload of
            // SetData sets both from the same flag.
            if (this.thisCanvasGroup.interactable)
            {
                this.thisCanvasGroup.blocksRaycasts = true;
            }
            // An unhandled drag is passed to DropParent as a drop with target type NOT_SET.
            if (this.HandledDrop == false)
            {
                this.DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
            }
        }

        /// <summary>
        /// Clears the mech image before the tile goes back to the pool, so a reused tile shows no
        /// earlier sprite until SetData sets one.
        /// </summary>
        public override void OnPooled()
        {
            base.OnPooled();
            this.mechImage.sprite = null;
        }


    }
}
