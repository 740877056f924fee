/*
 * Runs the popup that places a newly acquired mech or bare chassis into the fleet. The player
 * clicks either a bay slot or the new unit's own element. Confirm stores the displaced or new unit
 * and places the purchase, while Scrap removes the selected unit for its scrap value first.
 * Selection, scrap value and maintenance state are captured on click and read later by the confirm
 * and scrap paths. It implements the mech lab drop target interface so row elements can report
 * clicks to it; its drag and drop calls do nothing. Closing pools the popup and completes the
 * interrupt entry that opened it.
 */
using System;
using ZENVORIA;
using UnityEngine;
using BattleTech;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_mechPlacementPopup")]
	public class MechPlacementPopup : UIModule, IMechLabDropTarget
	{
		[SerializeField]
		private MechBayRowGroupWidget rowGroupWidget;
		[SerializeField]
		private GameObject bayRow2Obj;
		[SerializeField]
		private GameObject bayRow3Obj;
		[SerializeField]
		private MechBayMechUnitElement purchasedUnitElement;
		[SerializeField]
		private MechBayMechUnitElement scrapUnitElement;
		[SerializeField]
		private HBSDOTweenButton confirmButton;
		[SerializeField]
		private HBSDOTweenButton scrapButton;
		[SerializeField]
		private BattleTech.UI.TMProWrapper.LocalizableText scrapValueText;
		private MechBayMechUnitElement selectedUnit;
		private SimGameState sim;
		private MechDef purchasedMech;
		private ChassisDef purchasedChassis;
		private bool selectedUnitInMaintenance;
		private bool selectedUnitDamaged;
		private int selectedUnitScrapValue;
		/// <summary>
		/// Set by the entry overload of SetData and cleared on pooling; Close completes it.
		/// </summary>
		private SimGameInterruptManager.MechPlacementPopupEntry thisEntry;

		public MechLabDropTargetType dropTargetType
		{
			get { return MechLabDropTargetType.MechList; }
		}

		public IMechLabDraggableItem DragItem
		{
			get { return null; }
		}

		public IMechLabDropTarget ParentDropTarget
		{
			get { return this; }
		}

		public bool Initialized
		{
			get { return true; }
		}

		public bool StackQuantities
		{
			get { return false; }
		}

		public bool IsSimGame
		{
			get { return true; }
		}

		public SimGameState Sim
		{
			get { return this.sim; }
		}

		public override void OnPooled()
		{
			this.thisEntry = null;
			base.OnPooled();
		}

		public void SetData(SimGameInterruptManager.MechPlacementPopupEntry entry)
		{
			this.thisEntry = entry;
			this.selectedUnit = null;
			object parameter = this.thisEntry.parameters[0];
			this.scrapValueText.SetText("", Array.Empty<object>());
			// The exact runtime type is compared, so only MechDef or ChassisDef themselves match.
			// Any other parameter closes the popup at once.
			if (parameter.GetType() == typeof(MechDef))
				this.SetData(this.thisEntry.manager.Sim, (MechDef)parameter);
			else if (parameter.GetType() == typeof(ChassisDef))
				this.SetData(this.thisEntry.manager.Sim, (ChassisDef)parameter);
			else
				this.Close();
		}

		public void SetData(SimGameState sim, MechDef newMech)
		{
			this.sim = sim;
			this.purchasedMech = newMech;
			this.purchasedChassis = null;
			this.selectedUnit = null;
			this.rowGroupWidget.SetData(this, sim);
			// Bay slot -1 marks an element outside the bays. Both buttons stay disabled until a
			// unit is clicked.
			this.purchasedUnitElement.SetData(this, sim.DataManager, -1, this.purchasedMech, false, true, false, true, true, true);
			this.scrapUnitElement.SetData(this, sim.DataManager, -1, null, false, false);
			this.confirmButton.SetState(ButtonState.Disabled, false);
			this.scrapButton.SetState(ButtonState.Disabled, false);
			this.ToggleArgoBays();
		}

		public void SetData(SimGameState sim, ChassisDef newChassis)
		{
			this.sim = sim;
			this.purchasedMech = null;
			this.purchasedChassis = newChassis;
			this.rowGroupWidget.SetData(this, sim);
			// Shows the chassis in the purchased element. This overload leaves selectedUnit and
			// the scrap button as they were.
			this.purchasedUnitElement.SetData(this, sim.DataManager, -1, this.purchasedChassis, false, true);
			this.scrapUnitElement.SetData(this, sim.DataManager, -1, null, false, false);
			this.confirmButton.SetState(ButtonState.Disabled, false);
			this.ToggleArgoBays();
		}

		public void SetScrapUnitData(MechDef mech)
		{
			this.scrapUnitElement.SetData(this, this.sim.DataManager, -1, mech, false, true, false, false, true, false);
		}

		public void SetScrapUnitData(ChassisDef chassis)
		{
			this.scrapUnitElement.SetData(this, this.sim.DataManager, -1, chassis, false, false);
		}

		private void ToggleArgoBays()
		{
			// Rows 2 and 3 are shown only for the Argo dropship type, though the group widget
			// still fills them.
			this.bayRow2Obj.SetActive(this.sim.CurDropship == DropshipType.Argo);
			this.bayRow3Obj.SetActive(this.sim.CurDropship == DropshipType.Argo);
		}

		private void LockUnswappableMechs()
		{
			// Covers three bays of MaxMechsPerPod slots each. GetMechUnitForSlot returns null for
			// locked bays, and those are skipped.
			int maxFleetedMechs = 3 * this.sim.Constants.Story.MaxMechsPerPod;
			for (int baySlot = 0; baySlot < maxFleetedMechs; ++baySlot)
			{
				MechBayMechUnitElement mechUnitForSlot = this.rowGroupWidget.GetMechUnitForSlot(baySlot);
				if (mechUnitForSlot != null)
				{
					bool isInMaintenance = !MechValidationRules.ValidateSimGameMechNotInMaintenance(this.sim, mechUnitForSlot.MechDef);
					// A damaged or in-maintenance unit gets no highlight and a disabled toggle.
					bool isDisabled = mechUnitForSlot.MechDef.IsDamaged | isInMaintenance;
					mechUnitForSlot.allowHighlighting = !isDisabled;
					mechUnitForSlot.toggleObj.SetState(isDisabled ? ButtonState.Disabled : ButtonState.Enabled, false);
				}
			}
		}

		private void UnlockAllMechs()
		{
			int maxFleetedMechs = 3 * this.sim.Constants.Story.MaxMechsPerPod;
			for (int baySlot = 0; baySlot < maxFleetedMechs; ++baySlot)
			{
				MechBayMechUnitElement mechUnitForSlot = this.rowGroupWidget.GetMechUnitForSlot(baySlot);
				if (mechUnitForSlot != null)
				{
					mechUnitForSlot.allowHighlighting = true;
					mechUnitForSlot.toggleObj.SetState(ButtonState.Enabled, false);
				}
			}
		}

		/// <summary>
		/// Each drag and drop member here either returns false or does nothing; the popup works
		/// through clicks instead.
		/// </summary>
		public bool OnAddItem(IMechLabDraggableItem item, bool validate)
		{
			return false;
		}

		public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
		{
			return false;
		}

		public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
		{
			return false;
		}

		public void OnDrag(PointerEventData eventData)
		{ }

		public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
		{ }

		public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
		{ }

		public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
		{ }

		public void OrderItemRepair(IMechLabDraggableItem item)
		{ }

		public void OnButtonClicked(IMechLabDraggableItem item)
		{
			MechBayMechUnitElement bayMechUnitElement = item as MechBayMechUnitElement;
			if (bayMechUnitElement != null)
			{
				// Only one unit is framed gold at a time; the previous one goes back to white.
				if (this.selectedUnit != null)
					this.selectedUnit.SetFrameColor(UIColor.White, true);
				this.selectedUnit = bayMechUnitElement;
				this.selectedUnit.SetFrameColor(UIColor.Gold, true);
				this.selectedUnitScrapValue = 0;
				if (this.selectedUnit.MechDef != null)
				{
					this.scrapUnitElement.SetData(this, this.sim.DataManager, -1, this.selectedUnit.MechDef, false, true, false, false, true, false);
					// Scrap value is chassis cost times MechScrapModifier, rounded: a cost of
					// 2,000,000 with a modifier of 0.1 gives 200,000. An empty slot keeps 0.
					this.selectedUnitScrapValue = Mathf.RoundToInt(this.selectedUnit.MechDef.Chassis.Description.Cost * this.sim.Constants.Finances.MechScrapModifier);
				}
				else if (this.selectedUnit.ChassisDef != null)
				{
					this.scrapUnitElement.SetData(this, this.sim.DataManager, -1, this.selectedUnit.ChassisDef, false, false);
					this.selectedUnitScrapValue = Mathf.RoundToInt(this.selectedUnit.ChassisDef.Description.Cost * this.sim.Constants.Finances.MechScrapModifier);
				}
				this.scrapValueText.SetText(SimGameState.GetCBillString(this.selectedUnitScrapValue), Array.Empty<object>());
				// Read later by OnConfirmClicked and ConfirmScrapMech.
				this.selectedUnitInMaintenance = !MechValidationRules.ValidateSimGameMechNotInMaintenance(this.sim, this.selectedUnit.MechDef);
				this.selectedUnitDamaged = this.selectedUnit.MechDef != null && this.selectedUnit.MechDef.IsDamaged;
				// With a damaged unit only Scrap is enabled. Any other clicked unit, an empty slot
				// included, enables both buttons.
				if (this.selectedUnitDamaged)
				{
					this.confirmButton.SetState(ButtonState.Disabled, false);
					this.scrapButton.SetState(ButtonState.Enabled, false);
				}
				else
				{
					this.confirmButton.SetState(ButtonState.Enabled, false);
					this.scrapButton.SetState(ButtonState.Enabled, false);
				}
			}
		}

		public void OnButtonDoubleClicked(IMechLabDraggableItem item)
		{ }

		public void SetRaycastBlockerActive(bool isActive)
		{ }

		public void OnApplicationFocus(bool focus)
		{
			this.ApplicationFocusChange(focus);
		}

		public void ApplicationFocusChange(bool isFocus)
		{
			if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType)
				this.OnMechLabDrop(null, MechLabDropTargetType.NOT_SET);
		}

		public void OnConfirmClicked()
		{
			if (this.selectedUnit == null)
				return;
			// Storing a unit under maintenance first asks whether to cancel its work order and
			// shows the refund. Confirm cancels and then stores; Cancel does nothing.
			if (this.selectedUnitInMaintenance)
			{
				GenericPopupBuilder.Create("'Mech in Maintenance", Localize.Strings.T("{0}- Storing this 'Mech will cancel the active maintenance Task. Are you sure you want to stop this Task? You will be refunded <color=#DE6729> {1} </color>", this.selectedUnit.MechDef.Description.Name, SimGameState.GetCBillString(this.sim.GetWorkOrderRefundAmount(this.sim.GetWorkOrderEntryForMech(this.selectedUnit.MechDef))))).AddButton("Cancel", new Action(this.CancelCancelWorkOrder), true, null).AddButton("Confirm", new Action(this.ConfirmCancelWorkOrder), true, null).IsNestedPopupWithBuiltInFader().Render();
			}
			else
				this.ConfirmStoreMech();
		}

		private void CancelCancelWorkOrder()
		{ }

		private void ConfirmCancelWorkOrder()
		{
			this.CancelActiveWorkOrder();
			this.ConfirmStoreMech();
		}

		private void CancelActiveWorkOrder()
		{
			// Does nothing when there is no work order. Otherwise it cancels the order, rebuilds
			// the work queue and refreshes the timeline, in that order.
			WorkOrderEntry_MechLab workOrderEntryForMech = this.sim.GetWorkOrderEntryForMech(this.selectedUnit.MechDef);
			if (workOrderEntryForMech == null)
				return;
			this.sim.CancelWorkOrder(workOrderEntryForMech, true);
			this.sim.UpdateMechLabWorkQueue(false);
			this.sim.RoomManager.RefreshTimeline();
		}

		private void ConfirmStoreMech()
		{
			// Choosing the purchased element itself sends the purchase to storage at slot -1 and
			// leaves the bays as they are.
			if (this.selectedUnit == this.purchasedUnitElement)
			{
				if (this.purchasedMech != null)
					this.sim.UnreadyMech(-1, this.purchasedMech);
				else if (this.purchasedChassis != null)
				{
					// A chassis is turned into a MechDef with no components before it is added.
					MechDef chassisMech = new MechDef(this.purchasedChassis.Description, this.purchasedChassis.Description.Id, new MechComponentRef[0], this.sim.DataManager);
					this.sim.AddMech(-1, chassisMech, false, true, false, null);
				}
				this.Close();
			}
			else
			{
				// Only a mech found in ActiveMechs is unreadied from the slot; otherwise the
				// purchase goes straight in.
				if (this.selectedUnit.MechDef != null && this.sim.ActiveMechs.ContainsValue(this.selectedUnit.MechDef))
					this.sim.UnreadyMech(this.selectedUnit.baySlot, this.selectedUnit.MechDef);
				this.AddMechToSelectedSlot();
				this.Close();
			}
		}

		public void OnScrapClicked()
		{
			if (this.selectedUnit == null)
				return;
			// The title uses the mech's name, or the chassis name when the unit holds no MechDef.
			string stringValue = SimGameState.GetCBillString(this.selectedUnitScrapValue);
			GenericPopupBuilder.Create(Localize.Strings.T("Scrap 'Mech - {0}", this.selectedUnit.MechDef != null ? this.selectedUnit.MechDef.Description.Name : this.selectedUnit.ChassisDef.Description.Name), Localize.Strings.T("Are you sure you want to scrap this 'Mech?\n\nThis 'Mech's components will be stored and its chassis removed permanently from your inventory.\n\nSCRAP VALUE: <color=#F79B26FF>{0}</color>", stringValue)).AddButton("Cancel", new Action(this.CancelScrapMech), true, null).AddButton("Scrap", new Action(this.ConfirmScrapMech), true, null).IsNestedPopupWithBuiltInFader().Render();
		}

		private void CancelScrapMech()
		{ }

		private void ConfirmScrapMech()
		{
			// A unit under maintenance has its work order cancelled first. It is then scrapped as
			// active or inactive, depending on whether ActiveMechs holds its MechDef.
			if (this.selectedUnitInMaintenance)
			{
				this.CancelActiveWorkOrder();
				if (this.sim.ActiveMechs.ContainsValue(this.selectedUnit.MechDef))
					this.Sim.ScrapActiveMech(this.selectedUnit.baySlot, this.selectedUnit.MechDef);
				else
					this.sim.ScrapInactiveMech(this.selectedUnit.ChassisDef.Description.Id, true);
			}
			else
				this.Sim.ScrapActiveMech(this.selectedUnit.baySlot, this.selectedUnit.MechDef);
			// When a bay unit was scrapped, the purchase takes its slot. Scrapping the purchased
			// unit itself places nothing.
			if (this.selectedUnit != this.purchasedUnitElement)
				this.AddMechToSelectedSlot();
			this.Close();
		}

		private void AddMechToSelectedSlot()
		{
			// A purchased mech is added directly at the selected slot. A chassis is first added to
			// storage at -1 as an empty MechDef, then readied into the slot by its chassis id.
			if (this.purchasedMech != null)
			{
				this.sim.AddMech(this.selectedUnit.baySlot, this.purchasedMech, true, true, false, null);
			}
			else
			{
				if (this.purchasedChassis == null)
					return;
				MechDef mech = new MechDef(this.purchasedChassis.Description, this.purchasedChassis.Description.Id, new MechComponentRef[0], this.sim.DataManager);
				this.sim.AddMech(-1, mech, false, true, false, null);
				this.sim.ReadyMech(this.selectedUnit.baySlot, this.purchasedChassis.Description.Id);
			}
		}

		private void Close()
		{
			// The entry is read before pooling because OnPooled sets thisEntry to null. Complete
			// runs only after the popup is pooled.
			SimGameInterruptManager.MechPlacementPopupEntry mechPlacementPopupEntry = this.thisEntry;
			this.Pool(false);
			if (mechPlacementPopupEntry == null)
				return;
			mechPlacementPopupEntry.Complete();
		}

		/// <summary>
		/// Both key handlers return true without acting, so Enter and Escape neither confirm nor
		/// close the popup here.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			return true;
		}

		public override bool HandleEscapeKeypress()
		{
			return true;
		}
	}
}
