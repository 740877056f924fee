/*
 * Callback that renders a portrait from PortraitSettings.
 */
using BattleTech.Portraits;

namespace BattleTech.UI
{
	public delegate void PortraitRenderFunc(PortraitSettings ps);
}
