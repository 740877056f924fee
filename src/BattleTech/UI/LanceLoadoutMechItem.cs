/*
 * Shows one mech as a card in the lance loadout area and lets it be clicked, double-clicked or
 * dragged onto drop targets. SetData fills the card from a MechDef, and when a drop parent exists
 * it asks that parent's sim game whether the mech is in maintenance or fieldable. Click and drag
 * events are forwarded to DropParent. They are gated by allowInteraction and AllowDrag, and drags
 * and double-clicks are also blocked for mechs in maintenance or not fieldable. On drag end, an
 * unhandled drop is reported to the parent, and a card that is no longer active in the hierarchy
 * is returned to the DataManager pool.
 */
using BattleTech.Data;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class LanceLoadoutMechItem : MonoBehaviour, IMechLabDraggableItem, IEndDragHandler, IEventSystemHandler, IBeginDragHandler, IDragHandler
    {
        /// <summary>
        /// Only initialised here and never reassigned in this class, so OriginalDropParentType
        /// stays NOT_SET.
        /// </summary>
        private MechLabDropTargetType originalDropParentType = MechLabDropTargetType.NOT_SET;

        private IMechLabDropTarget dropParent;

        private MechDef mechDef;

        [SerializeField]
        public HBSDOTweenToggle toggleObj;
        
        [SerializeField]
        public CanvasGroup thisCanvasGroup;
        
        [SerializeField]
        private GameObject MechFullDataObj;
        
        [SerializeField]
        public MechBayMechUnitElement mechElement;
        
        [SerializeField]
        private LocalizableText MechNameText;
        
        [SerializeField]
        private LocalizableText MechDetailsText;

        [SerializeField]
        private CombatHUDLifeBarPips ArmorBar;

        [SerializeField]
        private LocalizableText ArmorValue;

        [SerializeField]
        private CombatHUDLifeBarPips StructureBar;

        [SerializeField]
        private LocalizableText StructureValue;
        
        [SerializeField]
        private GameObject UnavailableOverlay;
        
        [SerializeField]
        private ZENVORIATooltip MechTooltip;

        /// <summary>
        /// Set only by SetData. While it is false, clicks, drags and SetDraggable are all ignored.
        /// </summary>
        private bool allowInteraction;

        public MechLabDraggableItemType ItemType
		{
			get
            {
				return MechLabDraggableItemType.Mech;
			}
			// Assignments are discarded, so the type always reads Mech.
			set
            {
			}
		}

        public bool AllowDrag
		{
			get;
			set;
		}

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

        public MechLabDropTargetType OriginalDropParentType
        {
            get
            {
                return originalDropParentType;
            }
        }

        public bool HandledDrop
        {
            get;
            set;
        }

        public ChassisDef ChassisDef
        {
            get
            {
                if(mechDef != null)
                {
                    return mechDef.Chassis;
                }
                return null;
            }
        }
        
        public MechDef MechDef
        {
            get
            {
                return mechDef;
            }
        }
        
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
                //do nothing
            }
        }

        public GameObject GameObject
		{
			get
            {
				return base.gameObject;
			}
		}
        
        public CanvasGroup CanvasGroup
		{
			get
			{
				return thisCanvasGroup;
			}
		}

        public void SetData(IMechLabDropTarget dropParent, DataManager dataManager, MechDef mechDef, bool hideMechDetailsData, bool canInteract = true)
        {
            this.dropParent = dropParent;
            this.mechDef = mechDef;
            this.allowInteraction = canInteract;

            bool inMaintenance = false;
            bool isFieldable = true;
            bool hasLowHealth = false;
            if(DropParent != null)
            {
                // Maintenance counts only in a sim game with a work order for this mech. Without a
                // drop parent, the mech is treated as fieldable and not in maintenance.
                inMaintenance = DropParent.IsSimGame && DropParent.Sim.GetWorkOrderEntryForMech(mechDef) != null;
                isFieldable = MechValidationRules.ValidateMechCanBeFielded(DropParent.Sim, mechDef);
            }
            // The low health warning is computed from the DataManager even without a drop parent.
            hasLowHealth = MechValidationRules.GetMechFieldableWarnings(dataManager, mechDef).Count > 0;

            mechElement.SetData(dropParent, dataManager, 0, mechDef, inMaintenance, isFieldable, hasLowHealth, false, false);
            mechElement.ShowLCNotch(false);
            mechElement.toggleObj.SetState(ButtonState.Enabled);
            // The inner element's toggle is kept enabled but locked, so selection state is driven
            // through this card's own toggleObj.
            mechElement.toggleObj.SetLocked(true);
            if(!canInteract)
            {
                toggleObj.SetLocked(true);
            }
            // Mech values are shown only outside a sim game or when there is no drop parent.
            mechElement.SetValueTextActive(dropParent == null || !dropParent.IsSimGame);
            
            // Because allowInteraction is already set, this has no effect for non-interactive
            // cards, and AllowDrag keeps whatever value it had before.
            SetDraggable(true);
            if(mechDef != null)
			{
				MechNameText.SetText(mechDef.Description.Name);
				MechDetailsText.SetText("{0} - {1} - {2}", mechDef.Chassis.Description.Name, mechDef.Chassis.VariantName, mechDef.Chassis.weightClass.ToString());
				ArmorBar.Init(usingHUD: false);
				StructureBar.Init(usingHUD: false);
				// Armor is shown as current out of assigned armor, while structure below is shown
				// as current out of maximum structure.
				ArmorBar.ShowNewComponent(mechDef.MechDefCurrentArmor, mechDef.MechDefAssignedArmor, false);
				StructureBar.ShowNewComponent(mechDef.MechDefCurrentStructure, mechDef.MechDefMaxStructure, false);
				ArmorValue.SetText(mechDef.MechDefCurrentArmor.ToString());
				StructureValue.SetText(mechDef.MechDefCurrentStructure.ToString());
				if (MechTooltip != null)
				{
					MechTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(mechDef));
				}
			}
            // Runs after ShowLCNotch(false) above, so the notch ends up matching whether full data
            // is shown.
            ShowFullData(!hideMechDetailsData);
            // Each SetData call makes a reused card available again.
            SetAvailable(true);
        }

        public void ShowFullData(bool shouldShow)
        {
            MechFullDataObj.SetActive(shouldShow);
            mechElement.ShowLCNotch(shouldShow);
        }

        public void SetAvailable(bool isAvailable)
        {
            UnavailableOverlay.SetActive(!isAvailable);
            SetInteractable(isAvailable);
        }

        public void SetInteractable(bool isInteractable)
        {
            thisCanvasGroup.interactable = isInteractable;
            // With blocksRaycasts off, the card also stops receiving pointer events, so an
            // unavailable card cannot be clicked or dragged.
            thisCanvasGroup.blocksRaycasts = isInteractable;
        }

        public void RepairComponent(bool validate)
        {
            return;
        }

        public bool RemoveFromParent(bool validate = true)
        {
            // Requires a non-null dropParent, and the result comes from the parent's removal
            // handling.
            return dropParent.OnRemoveItem(this, validate);
        }

        public void OnButtonClicked()
        {
            if (!allowInteraction)
            {
                return;
            }
            if (DropParent != null)
            {
                DropParent.OnButtonClicked(this);
            }
        }

        public void OnButtonDoubleClicked()
        {
            if (!allowInteraction)
            {
                return;
            }
            if (mechElement.inMaintenance || !mechElement.isFieldable)
            {
                return;
            }
            if (DropParent != null)
            {
            	DropParent.OnButtonDoubleClicked(this);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!allowInteraction)
            {
                return;
            }
            if (!AllowDrag)
            {
                return;
            }
            if (mechElement.inMaintenance || !mechElement.isFieldable)
            {
                return;
            }
            // Raycasts are disabled during the drag so targets under the pointer receive the
            // pointer events instead of this card. HandledDrop is reset so a target can mark the
            // drop as taken.
            thisCanvasGroup.blocksRaycasts = false;
            HandledDrop = false;
	        toggleObj.SetState(ButtonState.Selected);
            // Marks the card as selected and tells its radio group, so the dragged card becomes
            // the group's selection.
            toggleObj.Parent.OnRadioButtonSelected(toggleObj);
            DropParent.OnItemGrab(this, eventData);

        }
        
        public void OnDrag(PointerEventData eventData)
        {
            if (!allowInteraction)
            {
                return;
            }
            if (!AllowDrag)
            {
                return;
            }
            if (mechElement.inMaintenance || !mechElement.isFieldable)
            {
                return;
            }
            DropParent.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!allowInteraction)
            {
                return;
            }
            if(!AllowDrag)
            {
                return;
            }
            if (mechElement.inMaintenance || !mechElement.isFieldable)
            {
                return;
            }
            // Raycasts are restored only if the card is still interactable, so a card made
            // unavailable mid-drag stays non-blocking.
            if (thisCanvasGroup.interactable)
            {
                thisCanvasGroup.blocksRaycasts = true;
            }
            // No target took the drop, so the parent receives it with NOT_SET as the target type.
            if (!HandledDrop)
            {
                DropParent.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
            }
            // If the drop deactivated this card, it is returned to the DataManager pool under its
            // prefab name.
            if (!GameObject.activeInHierarchy)
            {
                UnityGameInstance.BattleTechGame.DataManager.PoolGameObject("uixPrfPanl_LC_MechSlot", base.gameObject);
            }
        }

        public void SetDraggable(bool isDraggable)
        {
            // Cards built with canInteract false cannot be made draggable later.
            if (!allowInteraction)
            {
                return;
            }
            AllowDrag = isDraggable;
        }
    }
}
