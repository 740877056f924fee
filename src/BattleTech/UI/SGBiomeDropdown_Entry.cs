using BattleTech.UI.TMProWrapper;
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// One row of the biome drop-down: the biome's name and its icon, loaded through the sim game.
	/// </summary>
	public class SGBiomeDropdown_Entry : MonoBehaviour
	{
		[SerializeField]
		public LocalizableText Title;

		[SerializeField]
		public SVGImage Icon;

		public void SetTitleAndIcon(string title, string iconName, SimGameState sim)
		{
			if (Title != null)
			{
				Title.SetText(title);
			}
			if (Icon != null && sim != null && !string.IsNullOrEmpty(iconName))
			{
				sim.RequestItem<SVGAsset>(iconName, delegate (SVGAsset asset)
				{
					Icon.vectorGraphics = asset;
				}, BattleTechResourceType.SVGAsset);
			}
		}
	}
}
