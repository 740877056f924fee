/*
 * Serializable pairing of a UIColor slot with a Unity Color value.
 */
using System;
using UnityEngine;

namespace BattleTech.UI
{
	[Serializable]
	public struct UIColorRef
	{
		public UIColor UIColor;

		public Color color;
	}
}
