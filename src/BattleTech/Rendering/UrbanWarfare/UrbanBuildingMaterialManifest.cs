/*
 * Asset holding the material and material-group lists for urban buildings: one master list of
 * each, plus roof, window and group lists split by building category, and a shared concrete list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering.UrbanWarfare {
	[CreateAssetMenu(fileName = "MaterialManifest", menuName = "ScriptableObjects/UrbanBuildingMaterialManifest", order = 2)]
	public class UrbanBuildingMaterialManifest : ScriptableObject {
		
		public List<Material> allMaterials;
		public List<UrbanBuildingMaterialGroup> allMaterialGroups;

		public List<Material> civilianRoofMaterialList;
		public List<Material> corporateRoofMaterialList;
		public List<Material> militaryRoofMaterialList;
		public List<Material> constructionRoofMaterialList;
		/// <summary>
		/// Roof and window lists each have a mega entry, but the group lists stop at civilian,
		/// corporate, military and construction.
		/// </summary>
		public List<Material> megaRoofMaterialList;
		public List<Material> civilianWindowMaterialList;
		public List<Material> corporateWindowMaterialList;
		public List<Material> militaryWindowMaterialList;
		public List<Material> constructionWindowMaterialList;
		public List<Material> megaWindowMaterialList;
		public List<UrbanBuildingMaterialGroup> civilianMaterialGroups;
		public List<UrbanBuildingMaterialGroup> corporateMaterialGroups;
		public List<UrbanBuildingMaterialGroup> militaryMaterialGroups;
		public List<UrbanBuildingMaterialGroup> constructionMaterialGroups;
		public List<Material> concreteMaterialList;
	}
}
