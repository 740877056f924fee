/*
 * Moves focus between selectables with Tab, going down through Selectable navigation, or up when
 * either Shift key is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TabToNextField : MonoBehaviour
{
	private EventSystem system;

	private void Start()
	{
		system = EventSystem.current;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null)
		{
			Selectable selectable = system.currentSelectedGameObject.GetComponent<Selectable>();

			Selectable next = ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) ? selectable.FindSelectableOnUp() : selectable.FindSelectableOnDown());
			if (next)
			{
				// Input fields get a synthetic pointer click before they are selected, so they
				// react as if clicked.
				BattleTech.UI.TMProWrapper.ZENVORIA_InputField inputField = next.GetComponent<BattleTech.UI.TMProWrapper.ZENVORIA_InputField>();
				if (inputField != null)
				{
					inputField.OnPointerClick(new PointerEventData(system));
				}
				system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
				
			}
		}
	}
}
