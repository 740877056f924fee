/*
 * Shows an accept or decline popup and reports the choice through optional callbacks. Initialize
 * sets up the module and dims the popup layer. Accept, Cancel and Escape all go through Close,
 * which clears the fade, runs the matching callback and pools the popup.
 */
using BattleTech.Data;
using InControl;
using ZENVORIA.Scripting;
using ZENVORIA.Collections;
using UnityEngine;
using BattleTech;
using ZENVORIA.Extensions;
using Debug = UnityEngine.Debug;
using ZENVORIA;

using UnityEngine.Events;


namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_HeavyMetal_gearPopup")]
	public class HeavyMetalContentReviewPopup : UIModule
	{
		[SerializeField]
		private HBSDOTweenButton acceptButton;
		[SerializeField]
		private HBSDOTweenButton declineButton;
		UnityAction AcceptCB;
		UnityAction DeclineCB;
		
		public void Initialize(UnityAction onAccept = null, UnityAction onDecline = null)
		{
			base.Init();

			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupOnPopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			// Null arguments leave any earlier callback unchanged.
			if (onAccept != null)
			{
				AcceptCB = onAccept;
			}
			if (onDecline != null)
			{
				DeclineCB = onDecline;
			}
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			// Buttons other than Accept and Cancel are ignored.
			if (button != "Accept")
			{
				if (button == "Cancel")
				{
					Close(false);
					return;
				}
			}
			else
			{
				Close(true);
				return;
			}
		}

		public override bool HandleEscapeKeypress()
		{
			Close(false);
			return true;
		}

		public void Close(bool accepted = false)
		{
			LazySingletonBehavior<UIManager>.Instance.SetFaderColor(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);
			// At most one callback runs; if it is missing it is skipped and the popup still
			// closes.
			if (accepted && AcceptCB != null)
			{
				AcceptCB();
			}
			else if (!accepted && DeclineCB != null)
			{
				DeclineCB();
			}

			Pool();
		}
	}

}//end namespace
