/*
 * Registers this decal when it becomes visible and unregisters it when hidden. It uses the element
 * manager in play mode and the decal controller otherwise, and a repeat call in the same state
 * does nothing.
 */
using BattleTech.Rendering.UI;
using UnityEngine;
using ZENVORIA;
namespace BattleTech.Rendering
{
	public class BTUIDecal : BTDecal
	{
		protected override void DecalVisible()
		{
			if (isVisible == true)
				return;

			isVisible = true;
			if (Application.isPlaying)
				LazySingletonBehavior<ElementManager>.Instance.Add(this);
			else
				DecalController.AddDecal(this);
		}

		protected override void DecalInvisible()
		{
			if (isVisible == false)
				return;

			isVisible = false;
			if (Application.isPlaying)
				LazySingletonBehavior<ElementManager>.Instance.Remove(this);
			else
				DecalController.RemoveDecal(this);
		}
	}
}
