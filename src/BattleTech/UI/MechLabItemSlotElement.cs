/*
 * Drives one equipment slot in the mech lab: it shows a mounted component's name, bonus lines,
 * icon, type colour, fixed and damage overlays, and sizes itself to the component's inventory
 * size. SetData must be called first, because it stores the component reference, data manager and
 * drop target that every other method reads. Drag, hover and click events are not handled here;
 * each is forwarded to the current drop parent, which makes the decision. The drop parent also
 * handles repair and removal requests, and HandledDrop lets it report whether a drag ended on a
 * valid target.
 */
using System.Collections.Generic;
using ZENVORIA;
using ZENVORIA.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;
using DG.Tweening;
using ZENVORIA.Util;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_ML_component-Element")]
    public class MechLabItemSlotElement : UIModule, IMechLabDraggableItem, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Height in UI units of one inventory row; the element's height is this times the
        /// component's inventory size.
        /// </summary>
        private const float HEIGHT_PER_ROW = 32f;
        [SerializeField]
        public CanvasGroup thisCanvasGroup;
        [SerializeField]
        private LocalizableText nameText;
        [SerializeField]
        private UIColorRefTracker nameTextColor;
        [SerializeField]
        private LocalizableText bonusTextA;
        [SerializeField]
        private UIColorRefTracker bonusTextAColor;
        [SerializeField]
        private LocalizableText bonusTextB;
        [SerializeField]
        private UIColorRefTracker bonusTextBColor;
        [SerializeField]
        private SVGImporter.SVGImage icon;
        [SerializeField]
        private UIColorRefTracker iconColor;
        [SerializeField]
        private GameObject fixedEquipmentOverlay;
        [SerializeField]
        private GameObject repairOverlay;
        [SerializeField]
        private GameObject repairBG;
        [SerializeField]
        private GameObject destroyedOverlay;
        [SerializeField]
        private GameObject destroyedBG;
        [SerializeField]
        private UIColorRefTracker backgroundColor;
        [SerializeField]
        private Transform spacerParent;
        [SerializeField]
        private GameObject spacerObj;
        public RectTransform thisRectTransform;
        [SerializeField]
        private ZENVORIATooltip tooltip;
        /// <summary>
        /// Target that currently holds this element and receives all forwarded input; it can differ
        /// from originalDropParent after a move.
        /// </summary>
        private IMechLabDropTarget dropParent;
        /// <summary>
        /// Set only when SetData is given a non-null drop parent, so a null argument keeps the
        /// earlier origin.
        /// </summary>
        private IMechLabDropTarget originalDropParent;
        private DataManager dataManager;
        private MechComponentRef componentRef;
        public WeaponDef weaponDef;
        public AmmunitionBoxDef ammoBoxDef;
        private ChassisLocations mountedLocation;
        /// <summary>
        /// Spacer objects are pooled across SetData calls: they are created on demand and only
        /// deactivated, never destroyed here.
        /// </summary>
        private List<GameObject> spacers = new List<GameObject>();
        /// <summary>
        /// List element this slot came from, if any; OnEndDrag returns it to its pool when a drag
        /// ends unhandled and the element is not visible.
        /// </summary>
        public InventoryItemElement_NotListView ItemThatISpawnedFrom;

        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;

        public MechLabDraggableItemType ItemType
        {
            get
            {
                return MechLabDraggableItemType.MechComponentItem;
            }
            set
            {
            }
        }

        public bool AllowDrag { get; set; }

        public CanvasGroup CanvasGroup => thisCanvasGroup;

        public IMechLabDropTarget DropParent
        {
            get
            {
                return dropParent;
            }
            set
            {
                dropParent = value;
            }
        }

        public IMechLabDropTarget OriginalDropParent
        {
            get
            {
                return originalDropParent;
            }
            set
            {
                originalDropParent = value;
            }
        }
        public MechLabDropTargetType OriginalDropParentType => originalDropParentType;

        public bool HandledDrop { get; set; }

        public MechComponentRef ComponentRef => componentRef;

        public ChassisLocations MountedLocation
        {
            get
            {
                return mountedLocation;
            }
            set
            {
                mountedLocation = value;
            }
        }

        public MechDef MechDef => null;

        public ChassisDef ChassisDef => null;

        public GameObject GameObject => gameObject;

        /// <summary>
        /// Stores the inputs, resets every visual to its default and, when a component is given,
        /// fills the display from it. Fixed components and a null reference both make the slot
        /// non-draggable.
        /// </summary>
        public void SetData(MechComponentRef componentRef, ChassisLocations mountedLocation, DataManager dataManager, IMechLabDropTarget dropParent)
        {
            this.componentRef = componentRef;
            this.dataManager = dataManager;
            this.dropParent = dropParent;
            SetDraggable(componentRef != null && !componentRef.IsFixed);
            ItemThatISpawnedFrom = null;
            if (dropParent != null)
            {
                this.originalDropParent = dropParent;
                this.originalDropParentType = dropParent.dropTargetType;
            }
            this.mountedLocation = mountedLocation;
            this.thisRectTransform = gameObject.GetComponent<RectTransform>();
            // A component is at most one of these, so the other field ends up null; both are null
            // when componentRef is null.
            weaponDef = componentRef?.Def as WeaponDef;
            ammoBoxDef = componentRef?.Def as AmmunitionBoxDef;
            if (ammoBoxDef != null)
            {
                ammoBoxDef.refreshAmmo(dataManager);
            }
            // Clearing comes after the fields are assigned because ClearData recolours from the
            // new componentRef; with a null reference the slot stays blank.
            ClearData();
            if (componentRef == null)
            {
                return;
            }

            RefreshInfo();
        }

        /// <summary>
        /// Puts the slot back to a neutral state: empty texts, hidden bonus lines, white colours,
        /// no icon, hidden spacers and an empty tooltip. It still recolours the background and
        /// overlays from componentRef.
        /// </summary>
        private void ClearData()
        {
            ClearSpacers();
            nameText.SetText("");
            nameTextColor.SetUIColor(UIColor.White);
            bonusTextA.gameObject.SetActive(false);
            bonusTextA.SetText("");
            bonusTextAColor.SetUIColor(UIColor.White);
            bonusTextB.gameObject.SetActive(false);
            bonusTextB.SetText("");
            bonusTextBColor.SetUIColor(UIColor.White);
            icon.vectorGraphics = null;
            iconColor.SetUIColor(UIColor.White);
            this.ItemThatISpawnedFrom = null;
            RefreshItemColor();
            RefreshDamageOverlays();
            if (tooltip != null)
            {
                tooltip.ClearObjects();
            }
        }

        /// <summary>
        /// Requires a non-null componentRef. It runs the visual steps in this order, so damage
        /// colouring from RefreshDamageOverlays overrides the plain white that SetIconAndText sets.
        /// </summary>
        private void RefreshInfo()
        {
            SetIconAndText();

            // The tooltip keeps its cleared contents when the definition or the tooltip component
            // is missing.
            ZENVORIATooltipStateData tooltipData = new ZENVORIATooltipStateData();
            MechComponentDef def = ComponentRef.Def;
            if (def != null && tooltip != null)
            {
                tooltipData.SetObject(TooltipUtilities.MechComponentDefHandlerForTooltip(def));
                tooltip.SetDefaultStateData(tooltipData);
            }
            RefreshItemColor();
            RefreshDamageOverlays();
            SetSpacers();
        }

        /// <summary>
        /// Writes name, bonus lines and icon, all tinted white. A bonus line is shown only when its
        /// value differs from the empty string, and a line hidden earlier stays hidden.
        /// </summary>
        private void SetIconAndText()
        {
            this.nameText.SetText("{0}", componentRef.Def.Description.UIName);
            this.nameTextColor.SetUIColor(UIColor.White);
            if (componentRef.Def.BonusValueA != "")
            {
                this.bonusTextA.gameObject.SetActive(true);
                bonusTextA.SetText("{0}", componentRef.Def.BonusValueA);
                this.bonusTextAColor.SetUIColor(UIColor.White);
            }

            if (componentRef.Def.BonusValueB != "")
            {
                this.bonusTextB.gameObject.SetActive(true);
                bonusTextB.SetText("{0}", componentRef.Def.BonusValueB);
                this.bonusTextBColor.SetUIColor(UIColor.White);
            }

            // A per-definition icon from the SVG cache takes priority; otherwise a generic icon
            // for the component type is used.
            if (!string.IsNullOrEmpty(componentRef.Def.Description.Icon))
            {
                this.icon.vectorGraphics = this.dataManager.SVGCache.GetAsset(componentRef.Def.Description.Icon);
            }
            else
            {
                this.icon.vectorGraphics = MechComponentRef.GetComponentTypeIconAsset(componentRef);
            }
            this.iconColor.SetUIColor(UIColor.White);
        }

        /// <summary>
        /// Hides all four overlay objects first so a state left from an earlier component never
        /// stays visible, then shows the one that matches the damage level.
        /// </summary>
        private void RefreshDamageOverlays()
        {
            {
                repairOverlay.SetActive(false);
                repairBG.SetActive(false);
                destroyedOverlay.SetActive(false);
                destroyedBG.SetActive(false);
                if (componentRef == null)
                {
                    return;
                }

                switch (componentRef.DamageLevel)
                {
                    // Component is damaged and needs to be repaired.
                    case ComponentDamageLevel.Misaligned:
                    // Every damaged but not destroyed level shares one look: repair overlay and
                    // half-white name and icon.
                    case ComponentDamageLevel.Penalized:
                    case ComponentDamageLevel.NonFunctional:
                    case ComponentDamageLevel.InstallingNonFunctional:
                        repairOverlay.SetActive(true);
                        repairBG.SetActive(true);
                        nameTextColor.SetUIColor(UIColor.WhiteHalf);
                        iconColor.SetUIColor(UIColor.WhiteHalf);
                        break;

                    // Destroyed turns name and icon red and makes both bonus lines fully
                    // transparent instead of hiding them.
                    case ComponentDamageLevel.Destroyed:
                        destroyedOverlay.SetActive(true);
                        destroyedBG.SetActive(true);
                        nameTextColor.SetUIColor(UIColor.Red);
                        iconColor.SetUIColor(UIColor.Red);
                        bonusTextAColor.SetUIColor(UIColor.Clear);
                        bonusTextBColor.SetUIColor(UIColor.Clear);
                        break;

                    case ComponentDamageLevel.Functional:
                        break;
                }
            }
        }

        private void RefreshItemColor()
        {
            // Background colour comes from the component type; the fixed-equipment overlay shows
            // only for fixed components.
            UIColor uIColor = MechComponentRef.GetUIColor(componentRef);
            backgroundColor.SetUIColor(uIColor);
            fixedEquipmentOverlay.SetActive(ComponentRef != null && ComponentRef.IsFixed);
        }

        /// <summary>
        /// Needs a non-null componentRef. Example: InventorySize 3 ensures three spacers exist,
        /// activates spacers 0 and 1 (index below 3 - 1), and sets the height to 32 × 3 = 96. Extra
        /// spacers left from a larger earlier component are deactivated.
        /// </summary>
        public void SetSpacers()
        {
            while (spacers.Count < componentRef.Def.InventorySize)
            {
                GameObject gameObject = Instantiate(spacerObj);
                gameObject.transform.SetParent(spacerParent, false);
                spacers.Add(gameObject);
            }
            for (int i = 0; i < spacers.Count; i++)
            {
                spacers[i].SetActive(i < componentRef.Def.InventorySize - 1);
            }
            thisRectTransform.sizeDelta = new Vector2(thisRectTransform.sizeDelta.x, HEIGHT_PER_ROW * ComponentRef.Def.InventorySize);
        }

        /// <summary>
        /// Only deactivates spacers so SetSpacers can reuse them.
        /// </summary>
        public void ClearSpacers()
        {
            for (int i = 0; i < spacers.Count; i++)
            {
                spacers[i].SetActive(false);
            }
        }
         
        public void OnRepairClicked()
        {
            RepairComponent(true);
        }

        /// <summary>
        /// Returns early for a null reference or for a destroyed component that is not fixed; a
        /// destroyed fixed component passes. It clears all overlays and redraws texts and icon in
        /// white, but leaves the background colour unchanged. With validate true, the drop parent
        /// is asked to order the repair.
        /// </summary>
        public void RepairComponent(bool validate)
        {
            if (componentRef == null || componentRef.DamageLevel == ComponentDamageLevel.Destroyed && !componentRef.IsFixed)
            {
                return;
            }
            this.repairOverlay.SetActive(false);
            this.repairBG.SetActive(false);
            this.destroyedOverlay.SetActive(false);
            this.destroyedBG.SetActive(false);
            this.SetIconAndText();
            if (validate)
            {
                this.DropParent.OrderItemRepair(this);
            }
        }

        /// <summary>
        /// Returns at once unless the component is destroyed and not fixed; in that case it only
        /// writes an error to the log.
        /// </summary>
        public void OnScrapClicked()
        {
            if (componentRef == null || componentRef.DamageLevel != ComponentDamageLevel.Destroyed)
            {
                return;
            }
            if (ComponentRef.IsFixed)
            {
                return;
            }
            Debug.LogError("Should this component be removed, or just deleted here?");
            return;
        }

        /// <summary>
        /// Fixed or missing components are refused with false; otherwise the drop parent decides
        /// and its result is returned.
        /// </summary>
        public bool RemoveFromParent(bool validate = true)
        {
            if (componentRef == null || componentRef.IsFixed)
            {
                return false;
            }
            return dropParent.OnRemoveItem(this, validate);
        }

        /// <summary>
        /// Turning off raycast blocking lets pointer events reach the drop targets under the
        /// dragged element. HandledDrop is reset so a target can set it during this drag.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!AllowDrag)
            {
                return;
            }
            thisCanvasGroup.blocksRaycasts = false;
            HandledDrop = false;
            DropParent.OnItemGrab(this, eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!AllowDrag)
            {
                return;
            }
            DropParent.OnDrag(eventData);
        }

        /// <summary>
        /// Raycast blocking is restored only while the group is interactable.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            if (!AllowDrag)
            {
                return;
            }
            if (thisCanvasGroup.interactable)
            {
                thisCanvasGroup.blocksRaycasts = true;
            }
            // No target claimed the drop, so the drop parent receives it with NOT_SET as the
            // target type.
            if (!HandledDrop)
            {
                DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
                
                if (ItemThatISpawnedFrom != null && !ItemThatISpawnedFrom.ElementVisible)
                   ItemThatISpawnedFrom.controller.Pool();
                
            }
        }

        /// <summary>
        /// Hover enter and exit are forwarded without checking DropParent, unlike the click
        /// handlers below.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            DropParent.OnItemHoverEnter(this, eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            DropParent.OnItemHoverExit(this, eventData);
        }

        /// <summary>
        /// Only sets AllowDrag, which each of the three drag handlers checks before doing anything.
        /// </summary>
        public void SetDraggable(bool isDraggable)
        {
            AllowDrag = isDraggable;
        }


        /// <summary>
        /// Clicks are ignored while the element has no drop parent.
        /// </summary>
        public void OnButtonClicked()
        {
            if (DropParent != null)
            {
                DropParent.OnButtonClicked(this);
            }
        }

        /// <summary>
        /// Same null check as a single click, forwarded to the drop parent's double-click handler.
        /// </summary>
        public void OnButtonDoubleClicked()
        {
            if (DropParent != null)
            {
                DropParent.OnButtonDoubleClicked(this);
            }
        }
    }
}
