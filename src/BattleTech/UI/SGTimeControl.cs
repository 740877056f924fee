/*
 * Keeps a radio set of time-speed buttons in step with a tracked current time type. Init binds
 * each listed button to the time type matching its list index and registers the selection
 * callback. SetTime selects a button by type, and the callback records the chosen type, which
 * TimeMoving reads.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SIM_TimeProgression")]
	public class SGTimeControl : UIModule
	{
		public void Init(SimGameState sim)
		{
			base.Init();
			RadioSet.radioSetUpdateCB = new OnRadioSetUpdated(OnRadioButtonSelected);
			RadioSet.RadioButtons.Clear();
			ButtonDict.Clear();
			// The list order must follow the TimeType enum order, since index i becomes type i;
			// SetTime throws for any type with no button at its index.
			for (int i = 0; i < ButtonList.Count; i++)
			{
				SGTimeButton timeButton = ButtonList[i];
				timeButton.Button.SetParent(RadioSet);
				timeButton.SetType((SGTimeButton.TimeType)i, true);
				ButtonDict.Add((SGTimeButton.TimeType)i, timeButton);
			}
			RadioSet.Reset();
		}

		public void SetTime(SGTimeButton.TimeType type)
		{
			ZENVORIARadioButton button = ButtonDict[type].Button;
			RadioSet.OnRadioButtonSelected(button, false);
		}

		private void OnRadioButtonSelected(ZENVORIAButton but)
		{
			SGTimeButton component = but.GetComponent<SGTimeButton>();
			currentType = component.Type;
		}

		public SGTimeButton.TimeType CurrentTime
		{
			get
			{
				return currentType;
			}
		}

		public bool TimeMoving
		{
			get
			{
				return CurrentTime != SGTimeButton.TimeType.Paused && CurrentTime != SGTimeButton.TimeType.Unknown;
			}
		}

		[SerializeField]
		private ZENVORIARadioSet RadioSet;

		[SerializeField]
		private List<SGTimeButton> ButtonList;

		private Dictionary<SGTimeButton.TimeType, SGTimeButton> ButtonDict = new Dictionary<SGTimeButton.TimeType, SGTimeButton>();

		private SGTimeButton.TimeType currentType = SGTimeButton.TimeType.Unknown;
	}
}
