/*
 * Declares a UI module type with no members of its own.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI
{
	public class MechBayRowSlot : UIModule
	{


	}
}
