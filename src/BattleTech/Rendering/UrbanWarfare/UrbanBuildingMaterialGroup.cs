/*
 * Asset that pairs a named window material with a named roof material under a building type, skin
 * type, style number and color string.
 */
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare {
	
	[CreateAssetMenu(fileName = "MaterialGroup", menuName = "ScriptableObjects/UrbanBuildingMaterialGroup", order = 1)]
	public class UrbanBuildingMaterialGroup : ScriptableObject {
		
		public UrbanBuildingType type;
		public UrbanBuildingSkinType skinType;
		public int style;
		public string color;

		public string windowName;
		public Material windowMaterial;

		public string roofName;
		public Material roofMaterial;

	}
}
