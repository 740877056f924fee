/*
 * Loop-scrolling list of pilots for the memorial wall that binds each row through SetupView and
 * passes the selection of a non-null pilot to an optional callback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI;

public class ZENVORIAPilotMemorialListView : ZENVORIALoopScrollRect<SGMemorialWallListItem, Pilot>
{
	protected IMechLabDropTarget DropTarget;

	private UnityAction<Pilot> SelectedCallback;

	public void SetDropTarget(IMechLabDropTarget drop)
	{
		DropTarget = drop;
	}

	public void SetSelectionCallback(UnityAction<Pilot> callback = null)
	{
		SelectedCallback = callback;
	}

	protected override void SetData(SGMemorialWallListItem component, Pilot item)
	{
		// Sets the row's world Z to 0 before binding, even when the pilot is null.
		Vector3 position = component.transform.position;
		position.z = 0f;
		component.transform.position = position;
		if (item != null)
		{
			component.SetupView(item);
		}
	}

	protected override void OnSelectionChanged(SGMemorialWallListItem row, Pilot data)
	{
		// Nothing is called when no callback has been set.
		if (!(row == null) && data != null && SelectedCallback != null)
		{
			SelectedCallback(data);
		}
	}
}
