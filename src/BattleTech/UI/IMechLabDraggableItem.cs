using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Anything that can be dragged between mech lab, mech bay, lance and salvage drop targets: a
	/// component, a mech or a pilot. Items that are not of a kind answer null for the defs of the
	/// other kinds.
	/// </summary>
	public interface IMechLabDraggableItem
	{
		MechLabDraggableItemType ItemType { get; set; }

		bool AllowDrag { get; set; }

		IMechLabDropTarget DropParent { get; set; }

		MechLabDropTargetType OriginalDropParentType { get; }

		/// <summary>Set by the target that accepted the drop, so the end of the drag leaves it alone.</summary>
		bool HandledDrop { get; set; }

		MechComponentRef ComponentRef { get; }

		ChassisLocations MountedLocation { get; set; }

		MechDef MechDef { get; }

		ChassisDef ChassisDef { get; }

		GameObject GameObject { get; }

		CanvasGroup CanvasGroup { get; }

		bool RemoveFromParent(bool validate = true);

		void RepairComponent(bool validate);

		void SetDraggable(bool isDraggable);

		void OnButtonClicked();

		void OnButtonDoubleClicked();
	}
}
