/*
 * Mech lab drop target contract: the target exposes its kind, held drag item, parent target and
 * sim-game context, and reacts to item add, remove, grab, hover, drag, drop, repair orders, clicks
 * and focus changes.
 */
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
	public interface IMechLabDropTarget
	{
		MechLabDropTargetType dropTargetType { get; }

		IMechLabDraggableItem DragItem { get; }

		/// <summary>
		/// Returns another IMechLabDropTarget, so targets can link into a chain.
		/// </summary>
		IMechLabDropTarget ParentDropTarget { get; }

		bool Initialized { get; }

		bool StackQuantities { get; }

		bool IsSimGame { get; }

		SimGameState Sim { get; }

		bool OnAddItem(IMechLabDraggableItem item, bool validate);

		bool OnRemoveItem(IMechLabDraggableItem item, bool validate);

		bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData);

		void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData);

		void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData);

		void OnDrag(PointerEventData eventData);

		/// <summary>
		/// addToType is a MechLabDropTargetType, the same type as dropTargetType.
		/// </summary>
		void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType);

		void OrderItemRepair(IMechLabDraggableItem item);

		void OnButtonClicked(IMechLabDraggableItem item);

		void OnButtonDoubleClicked(IMechLabDraggableItem item);

		void SetRaycastBlockerActive(bool isActive);

		void ApplicationFocusChange(bool hasFocus);
	}
}
