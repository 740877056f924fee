/*
 * Shows a time-speed state by activating the TypeList entry whose index equals the chosen
 * TimeType's integer value and hiding the rest. SetType ignores Unknown, and ignores an unchanged
 * type unless forced; Reset uses the forced path to reapply the stored type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZENVORIA;
using DG.Tweening;

namespace BattleTech.UI {
	public class SGTimeButton : MonoBehaviour {
		/// <summary>
		/// Values above Unknown double as TypeList indices, so the list must be ordered Paused,
		/// Slow, Normal, Fast.
		/// </summary>
		public enum TimeType {
			Unknown = -1,
			Paused = 0,
			Slow = 1,
			Normal = 2,
			Fast = 3,
		}

		[SerializeField]
		private ZENVORIARadioButton button;
		public ZENVORIARadioButton Button {
			get {
				return button;
			}
		}

		[SerializeField]
		private GameObject PlayButton;

		[SerializeField]
		private GameObject SlowButton;

		[SerializeField]
		private GameObject FastButton;

		[SerializeField]
		private GameObject PauseButton;

		[SerializeField]
		private List<GameObject> TypeList;

		[SerializeField]
		private TimeType _type;
		public TimeType Type {
			get {
				return _type;
			}
		}

		public void SetType(TimeType type, bool forced = false) {
			if(type == TimeType.Unknown || (_type == type && forced == false)) {
				return;
			}

			this._type = type;

			int i = (int)type;
			for(int j = 0; j < TypeList.Count; j++) {
				TypeList[j].SetActive(j == i);
			}
		}

		public void Reset() {
			SetType(_type, true);
		}
	}
}
