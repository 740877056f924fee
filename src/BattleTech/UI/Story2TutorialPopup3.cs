/*
 * Tutorial slide popup whose Escape handler only returns true and does not call the base handler.
 */
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZENVORIA;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_BASE_tutorialSlides_3")]
	public class Story2TutorialPopup3 : SimpleMultiSlideTutorialPopup
	{
		public override bool HandleEscapeKeypress()
		{
			return true;
		}
	}
}
