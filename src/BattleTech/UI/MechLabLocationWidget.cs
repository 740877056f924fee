/*
 * Drives one armor location panel of the 'Mech lab: it mirrors the components mounted in that
 * location, checks whether a dragged component may be dropped there, and edits front and rear
 * armor. SetData builds the local state from the panel's active and original 'Mech definitions and
 * must run before any validation, drop, armor or repair call. Drops arrive through OnDrop or
 * OnMechLabDrop, pass ValidateAdd, then OnAddItem, and each change is written into the shared
 * activeMechInventory and the location's LocationLoadoutDef. In a sim game, installs, armor edits
 * and repairs each add a sub-entry to the panel's base work order, and most edits end by calling
 * ValidateLoadout on the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech;
using Localize;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_ML_location-Widget")]
	public class MechLabLocationWidget : UIModule, IMechLabDropTarget, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDropHandler
	{
		/// <summary>
		/// Constant, so drag code can tell a mech location apart from other drop targets, as
		/// ApplicationFocusChange does.
		/// </summary>
		public MechLabDropTargetType dropTargetType
		{
			get
			{
				return MechLabDropTargetType.MechLocation;
			}
		}

		/// <summary>
		/// Drag state lives on the parent; this widget keeps none of its own and forwards the read.
		/// </summary>
		public IMechLabDraggableItem DragItem
		{
			get
			{
				return this.ParentDropTarget.DragItem;
			}
		}

		public IMechLabDropTarget ParentDropTarget
		{
			get
			{
				return this.parentDropTarget;
			}
		}

		/// <summary>
		/// Forwards to the parent target, which throws if Init has not been called because the
		/// parent is still null.
		/// </summary>
		public bool Initialized
		{
			get
			{
				return this.ParentDropTarget.Initialized;
			}
		}

		public bool StackQuantities
		{
			get
			{
				return this.ParentDropTarget.StackQuantities;
			}
		}

		public bool IsSimGame
		{
			get
			{
				return this.ParentDropTarget.IsSimGame;
			}
		}

		public SimGameState Sim
		{
			get
			{
				return this.ParentDropTarget.Sim;
			}
		}

		/// <summary>
		/// Only stores the message; OnMechLabDrop shows it when a drop is refused, so it holds the
		/// reason from the most recent failed ValidateAdd.
		/// </summary>
		private void SetDropErrorMessage(string msg, params object[] args)
		{
			this._dropErrorMessage = new Text(msg, args);
		}

		/// <summary>
		/// A null loadout reads as undamaged; otherwise any structure below the chassis value
		/// counts, e.g. 18 of 20.
		/// </summary>
		public bool IsDamaged
		{
			get
			{
				return !(this.loadout == null) && this.loadout.CurrentInternalStructure < this.chassisLocationDef.InternalStructure;
			}
		}

		/// <summary>
		/// Zero or below counts as destroyed, so a destroyed location is also damaged.
		/// </summary>
		public bool IsDestroyed
		{
			get
			{
				return !(this.loadout == null) && this.loadout.CurrentInternalStructure <= 0f;
			}
		}

		/// <summary>
		/// The panel reference is an as-cast of the parent, so it is null when the parent is some
		/// other IMechLabDropTarget; panel-only members such as activeMechDef are read through it.
		/// </summary>
		public void Init(IMechLabDropTarget parentDropTarget)
		{
			this.parentDropTarget = parentDropTarget;
			this.mechLab = (this.parentDropTarget as MechLabPanel);
		}

		/// <summary>
		/// Rebuilds everything for one location; the widget can be reused for another location
		/// without leftover slot or hardpoint counts.
		/// </summary>
		public void SetData(LocationLoadoutDef loadout)
		{
			this.loadout = loadout;
			// Pools the previous item elements before new ones are created, so elements from an
			// earlier location are not counted twice.
			this.ClearInventory();
			// Limits come from the active 'Mech's chassis, while the armor baseline below comes
			// from the original definition, so unsaved armor edits made before this call are
			// replaced by the original values.
			this.chassisLocationDef = this.mechLab.activeMechDef.Chassis.GetLocationDef(loadout.Location);
			// Only the three torso locations carry rear armor; elsewhere the rear values stay at
			// 0.
			this.useRearArmor = (loadout.Location == ChassisLocations.CenterTorso || loadout.Location == ChassisLocations.LeftTorso || loadout.Location == ChassisLocations.RightTorso);
			this.maxSlots = this.chassisLocationDef.InventorySlots;
			this.originalArmor = this.mechLab.originalMechDef.GetLocationLoadoutDef(loadout.Location).AssignedArmor;
			this.currentArmor = this.originalArmor;
			this.maxArmor = (float)this.chassisLocationDef.MaxArmor;
			this.maxRearArmor = 0f;
			this.originalRearArmor = 0f;
			this.currentRearArmor = 0f;
			if (this.useRearArmor)
			{
				this.originalRearArmor = this.mechLab.originalMechDef.GetLocationLoadoutDef(loadout.Location).AssignedRearArmor;
				this.currentRearArmor = this.originalRearArmor;
				this.maxRearArmor = (float)this.chassisLocationDef.MaxRearArmor;
			}
			this.usedSlots = 0;
			this.currentBallisticCount = 0;
			this.currentEnergyCount = 0;
			this.currentMissileCount = 0;
			this.currentSmallCount = 0;
			this.totalBallisticHardpoints = 0;
			this.totalEnergyHardpoints = 0;
			this.totalMissileHardpoints = 0;
			this.totalSmallHardpoints = 0;
			this.currentJumpjetCount = 0;
			// Fills the four total hardpoint fields by ref from the active 'Mech's definition for
			// this location.
			MechStatisticsRules.GetHardpointCountForLocation(this.mechLab.activeMechDef, loadout.Location, ref this.totalBallisticHardpoints, ref this.totalEnergyHardpoints, ref this.totalMissileHardpoints, ref this.totalSmallHardpoints);
			for (int i = 0; i < this.mechLab.activeMechInventory.Count; i++)
			{
				// Picks the components of the shared inventory mounted here; a null element from
				// CreateMechComponentItem is skipped and adds no slots.
				if (this.mechLab.activeMechInventory[i].MountedLocation == loadout.Location)
				{
					MechLabItemSlotElement mechLabItemSlotElement = this.mechLab.CreateMechComponentItem(this.mechLab.activeMechInventory[i], false, loadout.Location, this, null);
					if (mechLabItemSlotElement != null)
					{
						this.localInventory.Add(mechLabItemSlotElement);
						this.usedSlots += this.mechLab.activeMechInventory[i].Def.InventorySize;
						mechLabItemSlotElement.gameObject.transform.SetParent(this.inventoryParent, false);
						mechLabItemSlotElement.gameObject.transform.localScale = Vector3.one;
					}
				}
			}
			// Must follow the inventory loop, since the current weapon and jumpjet counts are
			// recounted from localInventory.
			this.RefreshHardpointData();
			// Also writes the reset armor values into the loadout.
			this.RefreshArmor();
			this.structureText.SetText("{0} / {1}", new object[]
			{
				(int)loadout.CurrentInternalStructure,
				(int)this.chassisLocationDef.InternalStructure
			});
			// Destroyed is checked first so that only one overlay is active; damaged but standing
			// shows the damaged overlay, full structure shows neither.
			if (loadout.CurrentInternalStructure <= 0f)
			{
				this.needsRepair = true;
				this.destroyedOverlay.SetActive(true);
				this.damagedOverlay.SetActive(false);
				return;
			}
			if (loadout.CurrentInternalStructure < this.chassisLocationDef.InternalStructure)
			{
				this.needsRepair = true;
				this.destroyedOverlay.SetActive(false);
				this.damagedOverlay.SetActive(true);
				return;
			}
			this.needsRepair = false;
			this.damagedOverlay.SetActive(false);
			this.destroyedOverlay.SetActive(false);
		}

		/// <summary>
		/// Blanks the display without touching localInventory or the loadout; the maximum of 1
		/// gives the bars a range of 0 to 1 with a value of 0.
		/// </summary>
		public void ClearData()
		{
			this.originalArmor = 0f;
			this.currentArmor = 0f;
			this.maxArmor = 1f;
			this.maxRearArmor = 1f;
			this.originalRearArmor = 0f;
			this.currentRearArmor = 0f;
			string text = "";
			this.armorBar.SetValue(0f, 1f, 0f, UIColor.Clear);
			this.armorBar.SetText(string.Format("{0} / {1}", Mathf.FloorToInt(this.currentArmor), Mathf.FloorToInt(this.maxArmor)), text);
			this.rearArmorBar.SetValue(0f, 1f, 0f, UIColor.Clear);
			this.rearArmorBar.SetText(string.Format("{0} / {1}", Mathf.FloorToInt(this.currentRearArmor), Mathf.FloorToInt(this.maxRearArmor)), text);
			this.structureText.SetText("{0} / {1}", new object[]
			{
				0,
				0
			});
			// Recounts from the unchanged localInventory, so hardpoint text still reflects any
			// items left in it.
			this.RefreshHardpointData();
		}

		/// <summary>
		/// Walks backwards while detaching and pooling each element, then empties the list and
		/// clears the stored error message.
		/// </summary>
		public void ClearInventory()
		{
			for (int i = this.localInventory.Count - 1; i >= 0; i--)
			{
				MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
				mechLabItemSlotElement.gameObject.transform.SetParent(null, false);
				this.mechLab.dataManager.PoolGameObject(MechLabPanel.MECHCOMPONENT_ITEM_PREFAB, mechLabItemSlotElement.gameObject);
			}
			this.localInventory.Clear();
			this.SetDropErrorMessage("", Array.Empty<object>());
		}

		/// <summary>
		/// Returns the first element whose component SimGameUID matches, or null when none does.
		/// </summary>
		public IMechLabDraggableItem FindEquipmentItem(string simGameUID)
		{
			for (int i = 0; i < this.localInventory.Count; i++)
			{
				if (this.localInventory[i].ComponentRef.SimGameUID == simGameUID)
				{
					return this.localInventory[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Performs no checks of its own and always returns true; OnMechLabDrop runs ValidateAdd
		/// before calling it.
		/// </summary>
		public bool OnAddItem(IMechLabDraggableItem item, bool validate)
		{
			item.DropParent = this;
			// Keeps the shared inventory and this location's list in step; the panel's inventory
			// list holds every location's components.
			this.mechLab.activeMechInventory.Add(item.ComponentRef);
			MechLabItemSlotElement mechLabItemSlotElement = item as MechLabItemSlotElement;
			// Re-enables raycasts on the element so it can be grabbed again from this slot;
			// OnRemoveItem turns them off.
			mechLabItemSlotElement.thisCanvasGroup.blocksRaycasts = true;
			this.localInventory.Add(mechLabItemSlotElement);
			this.usedSlots += item.ComponentRef.Def.InventorySize;
			mechLabItemSlotElement.gameObject.transform.SetParent(this.inventoryParent, false);
			mechLabItemSlotElement.gameObject.transform.localScale = Vector3.one;
			// Hardpoint counts are not recounted before this call, so the group index is based on
			// weapons counted before this item; OnMechLabDrop recounts afterwards.
			this.RefreshMechComponentData(mechLabItemSlotElement, false);
			this.mechLab.FlagAsModified();
			return true;
		}

		/// <summary>
		/// Fixed components are refused with false and nothing changes; otherwise the element
		/// leaves both lists but stays parented here until the caller moves or pools it.
		/// </summary>
		public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
		{
			MechLabItemSlotElement mechLabItemSlotElement = item as MechLabItemSlotElement;
			if (mechLabItemSlotElement.ComponentRef.IsFixed)
			{
				return false;
			}
			this.usedSlots -= item.ComponentRef.Def.InventorySize;
			this.localInventory.Remove(mechLabItemSlotElement);
			this.mechLab.activeMechInventory.Remove(item.ComponentRef);
			mechLabItemSlotElement.thisCanvasGroup.blocksRaycasts = false;
			// Counts are refreshed before the component's data is reset, and the reset sets its
			// location to None and group index to -1.
			this.RefreshHardpointData();
			this.RefreshMechComponentData(mechLabItemSlotElement, true);
			this.mechLab.FlagAsModified();
			return true;
		}

		/// <summary>
		/// Matches by definition Id, and only for an element that came from somewhere other than a
		/// mech location; the first match is removed, given a removal work order and pooled.
		/// </summary>
		public bool RemoveItemIfTemporary(MechComponentRef theRef)
		{
			for (int i = 0; i < this.localInventory.Count; i++)
			{
				if (this.localInventory[i].ComponentRef.Def.Description.Id == theRef.Def.Description.Id && this.localInventory[i].DropParent != null && this.localInventory[i].OriginalDropParentType != MechLabDropTargetType.MechLocation)
				{
					MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
					this.OnRemoveItem(mechLabItemSlotElement, false);
					mechLabItemSlotElement.gameObject.transform.SetParent(null, false);
					this.mechLab.CreateRemovalWorkOrderFromStoreSale(mechLabItemSlotElement);
					this.mechLab.dataManager.PoolGameObject(MechLabPanel.MECHCOMPONENT_ITEM_PREFAB, mechLabItemSlotElement.gameObject);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Grab, hover and drag events are passed straight up to the panel or parent target.
		/// </summary>
		public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
		{
			return this.mechLab.OnItemGrab(item, eventData);
		}

		public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
		{
			this.parentDropTarget.OnItemHoverEnter(item, eventData);
		}

		public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
		{
			this.parentDropTarget.OnItemHoverExit(item, eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			this.mechLab.OnDrag(eventData);
		}

		public bool ValidateAdd(MechComponentRef newComponent)
		{
			return this.ValidateAdd(newComponent.Def);
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure sets the message and returns false:
		/// destroyed location, allowed location, hardpoints, jumpjets, one-per-'Mech subtypes, then
		/// slots.
		/// </summary>
		public bool ValidateAdd(MechComponentDef newComponentDef)
		{
			if (this.loadout.CurrentInternalStructure <= 0f)
			{
				this.SetDropErrorMessage("Cannot add {0} to {1}: The location is Destroyed.", new object[]
				{
					newComponentDef.Description.Name,
					this.locationName.text
				});
				return false;
			}
			// AllowedLocations is a flags value; an empty intersection with this location rejects
			// the component.
			if ((newComponentDef.AllowedLocations & this.loadout.Location) <= ChassisLocations.None)
			{
				this.SetDropErrorMessage("Cannot add {0} to {1}: Component is not permitted in this location.", new object[]
				{
					newComponentDef.Description.Name,
					this.locationName.text
				});
				return false;
			}
			if (newComponentDef.ComponentType == ComponentType.Weapon)
			{
				// Both values stay 0 for a weapon that is none of the four categories, so 0 + 1 >
				// 0 and it is always rejected.
				int usedHardpoints = 0;
				int totalHardpoints = 0;
				WeaponDef weaponDef = newComponentDef as WeaponDef;
				if (weaponDef.WeaponCategoryValue.IsBallistic)
				{
					usedHardpoints = this.currentBallisticCount;
					totalHardpoints = this.totalBallisticHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsEnergy)
				{
					usedHardpoints = this.currentEnergyCount;
					totalHardpoints = this.totalEnergyHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsMissile)
				{
					usedHardpoints = this.currentMissileCount;
					totalHardpoints = this.totalMissileHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsSupport)
				{
					usedHardpoints = this.currentSmallCount;
					totalHardpoints = this.totalSmallHardpoints;
				}
				// Example: 2 energy weapons mounted with 2 energy hardpoints gives 2 + 1 > 2, so a
				// third is refused.
				if (usedHardpoints + 1 > totalHardpoints)
				{
					this.SetDropErrorMessage("Cannot add {0} to {1}: There are no available {2} hardpoints.", new object[]
					{
						newComponentDef.Description.Name,
						this.locationName.text,
						weaponDef.WeaponCategoryValue.FriendlyName
					});
					return false;
				}
			}
			// Sums current jumpjets over all eight location widgets; with MaxJumpjets 4 and 4
			// already mounted, 4 + 1 > 4 refuses a fifth.
			if (newComponentDef.ComponentType == ComponentType.JumpJet && this.mechLab.headWidget.currentJumpjetCount + this.mechLab.centerTorsoWidget.currentJumpjetCount + this.mechLab.leftTorsoWidget.currentJumpjetCount + this.mechLab.rightTorsoWidget.currentJumpjetCount + this.mechLab.leftArmWidget.currentJumpjetCount + this.mechLab.rightArmWidget.currentJumpjetCount + this.mechLab.leftLegWidget.currentJumpjetCount + this.mechLab.rightLegWidget.currentJumpjetCount + 1 > this.mechLab.activeMechDef.Chassis.MaxJumpjets)
			{
				this.SetDropErrorMessage("Cannot add {0} to {1}: Max number of jumpjets for 'Mech reached.", new object[]
				{
					newComponentDef.Description.Name,
					this.locationName.text
				});
				return false;
			}
			// Covers ElectronicWarfare and every subtype at or after Prototype_Generic in the
			// enum's order; these are limited to one per 'Mech.
			if (newComponentDef.ComponentSubType >= MechComponentType.Prototype_Generic || newComponentDef.ComponentSubType == MechComponentType.ElectronicWarfare)
			{
				int sameSubtypeCount = 0;
				// Counts over the whole 'Mech's inventory, not just this location, so one match
				// anywhere blocks the add.
				foreach (MechComponentRef mechComponentRef in this.mechLab.activeMechInventory)
				{
					if (mechComponentRef.Def.ComponentSubType == newComponentDef.ComponentSubType)
					{
						sameSubtypeCount++;
					}
				}
				if (sameSubtypeCount > 0)
				{
					if (newComponentDef.ComponentSubType == MechComponentType.ElectronicWarfare || newComponentDef.ComponentSubType == MechComponentType.Prototype_ElectronicWarfare)
					{
						this.SetDropErrorMessage("ELECTRONIC WARFARE COMPONENT LIMIT: You can only equip one Electronic Warfare component on this 'Mech.", Array.Empty<object>());
					}
					else if (newComponentDef.ComponentSubType == MechComponentType.Prototype_Weapon)
					{
						this.SetDropErrorMessage("ARTILLERY LIMIT: You can only equip one Artillery component on this 'Mech.", Array.Empty<object>());
					}
					else
					{
						this.SetDropErrorMessage("PROTOTYPE COMPONENT LIMIT: You can only equip one {0} component on this 'Mech", new object[]
						{
							newComponentDef.ComponentSubType.ToString()
						});
					}
					return false;
				}
			}
			// Example: 10 slots used of 12, a size 3 component gives 13 > 12 and is refused.
			if (this.usedSlots + newComponentDef.InventorySize > this.maxSlots)
			{
				this.SetDropErrorMessage("Cannot add {0} to {1}: Not enough free slots.", new object[]
				{
					newComponentDef.Description.Name,
					this.locationName.text
				});
				return false;
			}
			return true;
		}

		public bool ValidateAddSimple(MechComponentRef newComponent)
		{
			return this.ValidateAddSimple(newComponent.Def);
		}

		/// <summary>
		/// Asks only whether the component could ever fit here: it ignores current slot and
		/// hardpoint use, destruction and subtype limits, and sets no error message.
		/// </summary>
		public bool ValidateAddSimple(MechComponentDef newComponentDef)
		{
			if (newComponentDef.InventorySize > this.maxSlots)
			{
				return false;
			}
			if ((newComponentDef.AllowedLocations & this.loadout.Location) <= ChassisLocations.None)
			{
				return false;
			}
			if (newComponentDef.ComponentType == ComponentType.Weapon)
			{
				int totalHardpoints = 0;
				WeaponDef weaponDef = newComponentDef as WeaponDef;
				if (weaponDef.WeaponCategoryValue.IsBallistic)
				{
					totalHardpoints = this.totalBallisticHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsEnergy)
				{
					totalHardpoints = this.totalEnergyHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsMissile)
				{
					totalHardpoints = this.totalMissileHardpoints;
				}
				else if (weaponDef.WeaponCategoryValue.IsSupport)
				{
					totalHardpoints = this.totalSmallHardpoints;
				}
				if (totalHardpoints < 1)
				{
					return false;
				}
			}
			// Only a chassis with zero allowed jumpjets refuses them here; the running total is
			// not checked.
			if (newComponentDef.ComponentType == ComponentType.JumpJet && this.mechLab.activeMechDef.Chassis.MaxJumpjets < 1)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Recounts weapons by category and jumpjets from localInventory, then updates the four
		/// hardpoint displays.
		/// </summary>
		public void RefreshHardpointData()
		{
			this.currentBallisticCount = 0;
			this.currentEnergyCount = 0;
			this.currentMissileCount = 0;
			this.currentSmallCount = 0;
			this.currentJumpjetCount = 0;
			for (int i = 0; i < this.localInventory.Count; i++)
			{
				if (this.localInventory[i].ComponentRef.Def.ComponentType == ComponentType.Weapon)
				{
					WeaponDef weaponDef = this.localInventory[i].ComponentRef.Def as WeaponDef;
					if (weaponDef.WeaponCategoryValue.IsBallistic)
					{
						this.currentBallisticCount++;
					}
					else if (weaponDef.WeaponCategoryValue.IsEnergy)
					{
						this.currentEnergyCount++;
					}
					else if (weaponDef.WeaponCategoryValue.IsMissile)
					{
						this.currentMissileCount++;
					}
					else if (weaponDef.WeaponCategoryValue.IsSupport)
					{
						this.currentSmallCount++;
					}
				}
				if (this.localInventory[i].ComponentRef.Def.ComponentType == ComponentType.JumpJet)
				{
					this.currentJumpjetCount++;
				}
			}
			// Index 0 to 3 are ballistic, energy, missile and support; a null category is passed
			// when the location has no hardpoint of that kind, and the text reads used/total such
			// as "1/2".
			this.hardpoints[0].SetData((this.totalBallisticHardpoints > 0) ? WeaponCategoryEnumeration.GetBallistic() : null, string.Format("{0}/{1}", this.currentBallisticCount, this.totalBallisticHardpoints));
			this.hardpoints[1].SetData((this.totalEnergyHardpoints > 0) ? WeaponCategoryEnumeration.GetEnergy() : null, string.Format("{0}/{1}", this.currentEnergyCount, this.totalEnergyHardpoints));
			this.hardpoints[2].SetData((this.totalMissileHardpoints > 0) ? WeaponCategoryEnumeration.GetMissile() : null, string.Format("{0}/{1}", this.currentMissileCount, this.totalMissileHardpoints));
			this.hardpoints[3].SetData((this.totalSmallHardpoints > 0) ? WeaponCategoryEnumeration.GetSupport() : null, string.Format("{0}/{1}", this.currentSmallCount, this.totalSmallHardpoints));
		}

		/// <summary>
		/// The single place the loadout's assigned and current armor are overwritten from the
		/// widget's values.
		/// </summary>
		private void RefreshArmor()
		{
			this.loadout.AssignedArmor = this.currentArmor;
			this.loadout.AssignedRearArmor = this.currentRearArmor;
			this.loadout.CurrentArmor = this.currentArmor;
			this.loadout.CurrentRearArmor = this.currentRearArmor;
			this.armorBar.SetValue(this.currentArmor, this.maxArmor, 0f, UIColor.Clear);
			string text = "";
			this.armorBar.SetText(string.Format("{0} / {1}", Mathf.FloorToInt(this.currentArmor), Mathf.FloorToInt(this.maxArmor)), text);
			// The rear bar is left as it is for locations without rear armor.
			if (this.useRearArmor)
			{
				this.rearArmorBar.SetValue(this.currentRearArmor, this.maxRearArmor, 0f, UIColor.Clear);
				this.rearArmorBar.SetText(string.Format("{0} / {1}", Mathf.FloorToInt(this.currentRearArmor), Mathf.FloorToInt(this.maxRearArmor)), text);
			}
		}

		/// <summary>
		/// Adding gives the component this location and, for a weapon, a group index equal to the
		/// weapons counted so far; e.g. 2 energy and 1 missile give index 3. Removing gives
		/// location None and index -1; damage level and fixed state are kept.
		/// </summary>
		private void RefreshMechComponentData(MechLabItemSlotElement mechComponent, bool removingFromLoadout)
		{
			int groupIndex = -1;
			ChassisLocations mountedLocation = ChassisLocations.None;
			if (!removingFromLoadout)
			{
				mountedLocation = this.loadout.Location;
				if (mechComponent.ComponentRef.Def.ComponentType == ComponentType.Weapon)
				{
					groupIndex = this.currentBallisticCount + this.currentEnergyCount + this.currentMissileCount + this.currentSmallCount;
				}
			}
			mechComponent.ComponentRef.SetData(mountedLocation, groupIndex, mechComponent.ComponentRef.DamageLevel, mechComponent.ComponentRef.IsFixed);
		}

		/// <summary>
		/// Snaps up to the next multiple of 5 first: 37 has remainder 2, so 3 is added to reach 40;
		/// from an exact multiple a full ARMOR_PER_STEP is added.
		/// </summary>
		public void OnFrontArmorAdd()
		{
			int stepRemainder = Mathf.FloorToInt(this.currentArmor) % 5;
			if (stepRemainder == 0)
			{
				this.ModifyArmor(false, (float)UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_STEP, true);
				return;
			}
			this.ModifyArmor(false, 5 - stepRemainder, true);
		}

		/// <summary>
		/// Snaps down to the multiple of 5 below: 37 loses 2 to reach 35; from an exact multiple a
		/// full ARMOR_PER_STEP is removed.
		/// </summary>
		public void OnFrontArmorSubtract()
		{
			int stepRemainder = Mathf.FloorToInt(this.currentArmor) % 5;
			if (stepRemainder == 0)
			{
				this.ModifyArmor(false, (float)(-(float)UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_STEP), true);
				return;
			}
			this.ModifyArmor(false, (float)(-(float)stepRemainder), true);
		}

		/// <summary>
		/// Same snapping as the front button, applied to rear armor.
		/// </summary>
		public void OnRearArmorAdd()
		{
			int stepRemainder = Mathf.FloorToInt(this.currentRearArmor) % 5;
			if (stepRemainder == 0)
			{
				this.ModifyArmor(true, (float)UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_STEP, true);
				return;
			}
			this.ModifyArmor(true, 5 - stepRemainder, true);
		}

		/// <summary>
		/// Same snapping as the front subtract button, applied to rear armor.
		/// </summary>
		public void OnRearArmorSubtract()
		{
			int stepRemainder = Mathf.FloorToInt(this.currentRearArmor) % 5;
			if (stepRemainder == 0)
			{
				this.ModifyArmor(true, (float)(-(float)UnityGameInstance.BattleTechGame.MechStatisticsConstants.ARMOR_PER_STEP), true);
				return;
			}
			this.ModifyArmor(true, (float)(-(float)stepRemainder), true);
		}

		/// <summary>
		/// Adds a signed amount and clamps to 0 through the side's maximum, so on a location
		/// without rear armor the rear value stays 0.
		/// </summary>
		public void ModifyArmor(bool isRearArmor, float amount, bool validate = true, bool suppressValidation = false)
		{
			if (isRearArmor)
			{
				this.currentRearArmor += amount;
				this.currentRearArmor = Mathf.Clamp(this.currentRearArmor, 0f, this.maxRearArmor);
			}
			else
			{
				this.currentArmor += amount;
				this.currentArmor = Mathf.Clamp(this.currentArmor, 0f, this.maxArmor);
			}
			// The work order gets the total distance from the original on both sides, each
			// truncated separately: original 40/10 now 45/5 gives 5 + 5 = 10.
			int resultArmorDelta = (int)Mathf.Abs(this.currentArmor - this.originalArmor) + (int)Mathf.Abs(this.currentRearArmor - this.originalRearArmor);
			this.RefreshArmor();
			// With validate false only the values and display change; no modified flag, work order
			// or loadout validation.
			if (validate && this.mechLab != null)
			{
				this.mechLab.FlagAsModified();
				if (this.Sim != null)
				{
					this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateMechArmorModifyWorkOrder(this.mechLab.activeMechDef.GUID, this.loadout.Location, resultArmorDelta, (int)this.currentArmor, (int)this.currentRearArmor));
				}
				// A batch (Max Armor) suppresses the loadout's validation here and runs it once at its end.
				if (!suppressValidation)
				{
					this.mechLab.ValidateLoadout(false);
				}
			}
		}

		/// <summary>
		/// Like ModifyArmor but sets an absolute value before clamping, e.g. 200 on a side with
		/// maximum 120 becomes 120; this path has no batch option, so validation runs whenever
		/// validate is true.
		/// </summary>
		public void SetArmor(bool isRearArmor, float amount, bool validate = true)
		{
			if (isRearArmor)
			{
				this.currentRearArmor = amount;
				this.currentRearArmor = Mathf.Clamp(this.currentRearArmor, 0f, this.maxRearArmor);
			}
			else
			{
				this.currentArmor = amount;
				this.currentArmor = Mathf.Clamp(this.currentArmor, 0f, this.maxArmor);
			}
			int resultArmorDelta = (int)Mathf.Abs(this.currentArmor - this.originalArmor) + (int)Mathf.Abs(this.currentRearArmor - this.originalRearArmor);
			this.RefreshArmor();
			if (validate)
			{
				this.mechLab.FlagAsModified();
				if (this.Sim != null)
				{
					this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateMechArmorModifyWorkOrder(this.mechLab.activeMechDef.GUID, this.loadout.Location, resultArmorDelta, (int)this.currentArmor, (int)this.currentRearArmor));
				}
				this.mechLab.ValidateLoadout(false);
			}
		}

		/// <summary>
		/// Does nothing outside a sim game or before the panel is initialized; a destroyed
		/// location's structure is repaired only when forced.
		/// </summary>
		public void RepairAll(bool forceRepairStructure, bool validate = true)
		{
			if (!this.mechLab.Initialized || !this.IsSimGame)
			{
				return;
			}
			if (forceRepairStructure || this.loadout.CurrentInternalStructure > 0f)
			{
				this.RepairStructure(validate);
			}
			// Walks backwards because removing a destroyed component shrinks localInventory;
			// destroyed non-fixed items are dropped out, while other damaged items, including
			// destroyed fixed ones, are repaired in place.
			for (int i = this.localInventory.Count - 1; i >= 0; i--)
			{
				MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
				if (mechLabItemSlotElement.ComponentRef.DamageLevel != ComponentDamageLevel.Functional && mechLabItemSlotElement.ComponentRef.DamageLevel != ComponentDamageLevel.Installing)
				{
					if (mechLabItemSlotElement.ComponentRef.DamageLevel == ComponentDamageLevel.Destroyed && !mechLabItemSlotElement.ComponentRef.IsFixed)
					{
						this.OnRemoveItem(mechLabItemSlotElement, true);
						this.mechLab.ForceItemDrop(mechLabItemSlotElement);
					}
					else
					{
						mechLabItemSlotElement.RepairComponent(true);
					}
				}
			}
		}

		/// <summary>
		/// Clears the repair state and overlays, drops destroyed removable components, then
		/// restores structure to the chassis value.
		/// </summary>
		public void RepairStructure(bool validate = true)
		{
			if (!this.mechLab.Initialized)
			{
				return;
			}
			this.needsRepair = false;
			this.damagedOverlay.SetActive(false);
			this.destroyedOverlay.SetActive(false);
			this.StripDestroyedComponents();
			// Measured before the structure is reset, and never negative; e.g. 12 of 20 gives 8
			// for the repair work order.
			float missingStructure = Mathf.Max(0f, (float)this.chassisLocationDef.InternalStructure - this.loadout.CurrentInternalStructure);
			this.loadout.CurrentInternalStructure = (float)this.chassisLocationDef.InternalStructure;
			this.structureText.SetText(string.Format("{0} / {1}", (int)this.loadout.CurrentInternalStructure, (int)this.chassisLocationDef.InternalStructure), Array.Empty<object>());
			// Runs after structure is restored so fixed equipment is repaired in place rather than
			// dropped.
			this.AutoRepairFixedEquipment();
			// No work order when the location was already at full structure; this path reads Sim
			// without a null check.
			if (validate && missingStructure > 0f)
			{
				this.mechLab.FlagAsModified();
				this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateMechRepairWorkOrder(this.mechLab.activeMechDef.GUID, this.loadout.Location, (int)missingStructure));
			}
		}

		/// <summary>
		/// Forces structure repair even when the location is destroyed, then validates once for the
		/// whole repair.
		/// </summary>
		public void OnRepairLocationClicked()
		{
			this.RepairAll(true, true);
			this.mechLab.ValidateLoadout(false);
		}

		/// <summary>
		/// Repairs only fixed components that are neither Functional nor Installing; others are
		/// left as they are.
		/// </summary>
		private void AutoRepairFixedEquipment()
		{
			for (int i = this.localInventory.Count - 1; i >= 0; i--)
			{
				MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
				if (mechLabItemSlotElement.ComponentRef.IsFixed)
				{
					if (mechLabItemSlotElement.ComponentRef.DamageLevel != ComponentDamageLevel.Functional && mechLabItemSlotElement.ComponentRef.DamageLevel != ComponentDamageLevel.Installing)
					{
						mechLabItemSlotElement.RepairComponent(true);
					}
				}
			}
		}

		public void OrderItemRepair(IMechLabDraggableItem item)
		{
			this.mechLab.OrderItemRepair(item);
		}

		public void OnButtonClicked(IMechLabDraggableItem item)
		{
			this.parentDropTarget.OnButtonClicked(item);
		}

		public void OnButtonDoubleClicked(IMechLabDraggableItem item)
		{
			if (this.parentDropTarget != null)
			{
				this.parentDropTarget.OnButtonDoubleClicked(item);
			}
		}

		/// <summary>
		/// Removes every non-fixed component, walking backwards because each removal shrinks the
		/// list; fixed components stay.
		/// </summary>
		public void StripEquipment()
		{
			if (!this.mechLab.Initialized)
			{
				return;
			}
			for (int i = this.localInventory.Count - 1; i >= 0; i--)
			{
				MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
				if (!mechLabItemSlotElement.ComponentRef.IsFixed)
				{
					this.OnRemoveItem(mechLabItemSlotElement, true);
					this.mechLab.ForceItemDrop(mechLabItemSlotElement);
				}
			}
		}

		/// <summary>
		/// Zeroes both sides and in a sim game records a work order with delta 0; it does not flag
		/// the panel modified or validate the loadout.
		/// </summary>
		public void StripArmor()
		{
			this.currentArmor = 0f;
			this.currentRearArmor = 0f;
			this.RefreshArmor();
			if (this.Sim != null)
			{
				this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateMechArmorModifyWorkOrder(this.mechLab.activeMechDef.GUID, this.loadout.Location, 0, 0, 0));
			}
		}

		public void StripDestroyedComponents()
		{
			if (!this.mechLab.Initialized)
			{
				return;
			}
			for (int i = this.localInventory.Count - 1; i >= 0; i--)
			{
				MechLabItemSlotElement mechLabItemSlotElement = this.localInventory[i];
				if (mechLabItemSlotElement.ComponentRef.DamageLevel == ComponentDamageLevel.Destroyed && !mechLabItemSlotElement.ComponentRef.IsFixed)
				{
					this.OnRemoveItem(mechLabItemSlotElement, true);
					this.mechLab.ForceItemDrop(mechLabItemSlotElement);
				}
			}
		}

		/// <summary>
		/// The delta is taken before the values change and is truncated once after summing; for a
		/// non-torso location both rear terms are 0.
		/// </summary>
		public void MaximizeArmor()
		{
			int resultArmorDelta = (int)(Mathf.Abs(this.maxArmor - this.originalArmor) + Mathf.Abs(this.maxRearArmor - this.originalRearArmor));
			this.currentArmor = this.maxArmor;
			this.currentRearArmor = this.maxRearArmor;
			this.RefreshArmor();
			if (this.Sim != null)
			{
				this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateMechArmorModifyWorkOrder(this.mechLab.activeMechDef.GUID, this.loadout.Location, resultArmorDelta, (int)this.maxArmor, (int)this.maxRearArmor));
			}
		}

		/// <summary>
		/// A null component hides the frame; a non-weapon passes a null WeaponDef and so counts as
		/// having a hardpoint.
		/// </summary>
		public void ShowHighlightFrame(MechComponentRef cRef, WeaponDef wDef, bool isOriginalLocation, bool canBeAdded)
		{
			if (cRef == null)
			{
				this.ShowHighlightFrame(false, UIColor.Gold);
				return;
			}
			bool isAllowedLocation = (cRef.Def.AllowedLocations & this.loadout.Location) > ChassisLocations.None;
			bool hasHardpoint = true;
			if (wDef != null)
			{
				if (wDef.WeaponCategoryValue.IsBallistic)
				{
					hasHardpoint = (this.totalBallisticHardpoints > 0);
				}
				else if (wDef.WeaponCategoryValue.IsEnergy)
				{
					hasHardpoint = (this.totalEnergyHardpoints > 0);
				}
				else if (wDef.WeaponCategoryValue.IsMissile)
				{
					hasHardpoint = (this.totalMissileHardpoints > 0);
				}
				else if (wDef.WeaponCategoryValue.IsSupport)
				{
					hasHardpoint = (this.totalSmallHardpoints > 0);
				}
			}
			// Shown only where the component is allowed and a matching hardpoint exists; gray
			// marks its original location, otherwise green or red by canBeAdded.
			this.ShowHighlightFrame(isAllowedLocation && hasHardpoint, isOriginalLocation ? UIColor.WolfGray : (canBeAdded ? UIColor.Green : UIColor.Red));
		}

		/// <summary>
		/// Colors are only set when shown; hiding leaves the last colors in place.
		/// </summary>
		public void ShowHighlightFrame(bool shouldShow, UIColor highlightColor = UIColor.Gold)
		{
			this.HighlightFrame.SetActive(shouldShow);
			if (shouldShow)
			{
				UIColorRefTracker[] highlightColors = this.HighlightColors;
				for (int i = 0; i < highlightColors.Length; i++)
				{
					highlightColors[i].SetUIColor(highlightColor);
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
		}

		public void OnPointerExit(PointerEventData eventData)
		{
		}

		public void OnPointerUp(PointerEventData eventData)
		{
		}

		/// <summary>
		/// A plain UI drop goes through the same path as a panel-routed drop, with no target type
		/// given.
		/// </summary>
		public void OnDrop(PointerEventData eventData)
		{
			this.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
		}

		/// <summary>
		/// Reads the dragged item from the panel; nothing happens before initialization or when no
		/// item is being dragged.
		/// </summary>
		public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
		{
			if (!this.mechLab.Initialized)
			{
				return;
			}
			if (this.mechLab.DragItem == null)
			{
				return;
			}
			IMechLabDraggableItem mechLabDraggableItem = this.mechLab.DragItem;
			bool canAdd = this.ValidateAdd(mechLabDraggableItem.ComponentRef);
			// A refused weapon on a standing location may instead swap with a mounted weapon of
			// the same category.
			if (!canAdd && mechLabDraggableItem.ComponentRef.ComponentDefType == ComponentType.Weapon && this.loadout.CurrentInternalStructure > 0f)
			{
				WeaponDef weaponDef = mechLabDraggableItem.ComponentRef.Def as WeaponDef;
				MechLabItemSlotElement mechLabItemSlotElement = null;
				// Searches from the end, so the most recently listed weapon of that category is
				// the one swapped out.
				for (int i = this.localInventory.Count - 1; i >= 0; i--)
				{
					WeaponDef mountedWeaponDef = this.localInventory[i].ComponentRef.Def as WeaponDef;
					if (mountedWeaponDef != null && mountedWeaponDef.WeaponCategoryValue.Equals(weaponDef.WeaponCategoryValue))
					{
						mechLabItemSlotElement = this.localInventory[i];
						break;
					}
				}
				// Only slots are rechecked for the swap: 10 used, swapping out size 2 for size 3
				// gives 11, which fits 12. When it fits, canAdd is set true without running
				// ValidateAdd again.
				if (mechLabItemSlotElement != null && this.usedSlots - mechLabItemSlotElement.ComponentRef.Def.InventorySize + weaponDef.InventorySize <= this.maxSlots)
				{
					this.OnRemoveItem(mechLabItemSlotElement, true);
					this.mechLab.ForceItemDrop(mechLabItemSlotElement);
					canAdd = true;
				}
			}
			// On refusal the stored reason is shown and the panel's own drop handling takes the
			// item.
			if (!canAdd)
			{
				this.mechLab.ShowDropErrorMessage(this._dropErrorMessage);
				this.mechLab.OnDrop(eventData);
				return;
			}
			bool wasAdded = this.OnAddItem(mechLabDraggableItem, true);
			if (this.Sim != null)
			{
				// Must run before MountedLocation is overwritten below, since the install work
				// order records the item's previous location.
				this.mechLab.baseWorkOrder.AddSubEntry(this.Sim.CreateComponentInstallWorkOrder(this.mechLab.baseWorkOrder.MechID, mechLabDraggableItem.ComponentRef, this.loadout.Location, mechLabDraggableItem.MountedLocation));
			}
			mechLabDraggableItem.MountedLocation = this.loadout.Location;
			// Hardpoints are recounted after the add so the next validation sees the new weapon.
			this.mechLab.ClearDragItem(wasAdded);
			this.RefreshHardpointData();
			this.mechLab.ValidateLoadout(false);
		}

		public void SetRaycastBlockerActive(bool isActive)
		{
		}

		public void OnApplicationFocus(bool focus)
		{
			this.ApplicationFocusChange(focus);
		}

		/// <summary>
		/// When focus changes mid-drag and the item's drop parent is a mech location, the drag is
		/// completed here as a drop with null event data.
		/// </summary>
		public void ApplicationFocusChange(bool isFocus)
		{
			if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType)
			{
				this.OnDrop(null);
			}
		}

		public IMechLabDropTarget parentDropTarget;

		[SerializeField]
		private BattleTech.UI.TMProWrapper.LocalizableText locationName;

		[SerializeField]
		private LanceStat armorBar;

		[SerializeField]
		private LanceStat rearArmorBar;

		[SerializeField]
		private BattleTech.UI.TMProWrapper.LocalizableText structureText;

		[SerializeField]
		private UIColorRefTracker structureTextColor;

		/// <summary>
		/// Read by index 0 to 3 in RefreshHardpointData, so it needs at least four entries.
		/// </summary>
		[SerializeField]
		private MechLabHardpointElement[] hardpoints;

		[SerializeField]
		private GameObject damagedOverlay;

		[SerializeField]
		private GameObject destroyedOverlay;

		[SerializeField]
		private Transform inventoryParent;

		[SerializeField]
		private GameObject HighlightFrame;

		[SerializeField]
		private UIColorRefTracker[] HighlightColors;

		/// <summary>
		/// True only for center, left and right torso, set in SetData.
		/// </summary>
		private bool useRearArmor;

		protected bool needsRepair;

		/// <summary>
		/// Working values shown in the bars; RefreshArmor copies them into the loadout.
		/// </summary>
		[HideInInspector]
		public float currentArmor;

		[HideInInspector]
		public float currentRearArmor;

		/// <summary>
		/// Baseline from the original 'Mech definition; armor work-order deltas are measured from
		/// it.
		/// </summary>
		[HideInInspector]
		public float originalArmor;

		[HideInInspector]
		public float originalRearArmor;

		/// <summary>
		/// From the chassis in SetData; ClearData sets both maxima to 1.
		/// </summary>
		public float maxArmor;

		public float maxRearArmor;

		/// <summary>
		/// Sum of InventorySize over localInventory, kept by OnAddItem, OnRemoveItem and SetData
		/// rather than recounted.
		/// </summary>
		private int usedSlots;

		private int maxSlots;

		private int currentBallisticCount;

		private int currentEnergyCount;

		private int currentMissileCount;

		private int currentSmallCount;

		/// <summary>
		/// Public because ValidateAdd sums this field across all eight location widgets for the
		/// jumpjet limit.
		/// </summary>
		[HideInInspector]
		public int currentJumpjetCount;

		[HideInInspector]
		public int totalBallisticHardpoints;

		[HideInInspector]
		public int totalEnergyHardpoints;

		[HideInInspector]
		public int totalMissileHardpoints;

		[HideInInspector]
		public int totalSmallHardpoints;

		/// <summary>
		/// The elements mounted in this location; their component refs are also held in the panel's
		/// activeMechInventory.
		/// </summary>
		private List<MechLabItemSlotElement> localInventory = new List<MechLabItemSlotElement>();

		private MechLabPanel mechLab;

		[HideInInspector]
		public LocationLoadoutDef loadout;

		private LocationDef chassisLocationDef;

		/// <summary>
		/// Reason for the latest failed ValidateAdd; ClearInventory resets it to an empty text.
		/// </summary>
		private Text _dropErrorMessage;
	}
}
