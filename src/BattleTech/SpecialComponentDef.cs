/*
 * A MechComponentDef subtype with only a parameterless constructor and no added members.
 */
using UnityEngine;

namespace BattleTech
{
	public class SpecialComponentDef : MechComponentDef
	{
		public SpecialComponentDef()
		{
		}
	}
}
