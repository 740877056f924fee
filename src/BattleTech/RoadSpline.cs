/*
 * Per-road editor component holding the settings used to shape and paint a road along a Curvy
 * spline: road and border widths, a height offset, and curves for the border profile and falloff.
 * CalculateHeight turns a point's distance from the spline into a target height, blending the
 * border back toward the existing terrain. Optional road bits are tracked by name and created on
 * first use. Helpers look up child modules by name and build prefab paths for cross sections and
 * generators.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;

namespace BattleTech
{
	[ExecuteInEditMode]
	public class RoadSpline : MonoBehaviour
	{
		[ReadOnly]
		public RoadAppliedState roadAppliedState;
		public MeshCollider waterPlane;
		[Tooltip("What mask will be painted over the spline?")]
		public RoadSplineMask paintMask;

		[Range(1,100)]
		[Tooltip("From the spline, how wide is the flat part of the road?")]
		public float roadRadius;
		[Tooltip("How wide the border is from the edge of the road.")]
		public float borderRadius;
		[Tooltip("How far up or down the terrain is from the spline.")]
		public float roadHeightOffset;
		[Tooltip("Left is where the road ends and the border starts, set the first control point to 0. On the x axis, 0 is adjacent to the road, 1 is at the edge of the border. On the y axis, it is how many meters the shape is tall.")]
		public AnimationCurve borderProfileCurve;
		[Tooltip("This is a curve that defines how much of the border should be applied. 1 = 100%, 0 = 0%. When in doubt, start at (0,1) and end at (1,0).")]
		public AnimationCurve borderFalloffCurve;
		[Tooltip("When checked, applying the road will ignore the spline's height and use the water plane height instead.")]
		public bool useWaterPlaneForHeight;
		[Tooltip("How far along the road spline will the brush travel between applications of the brush.")]
		public float roadStep = 1;

		[HideInInspector]
		public List<ExtraRoadBit> extraRoadBitList = new List<ExtraRoadBit>();

		[HideInInspector]
		public RoadPreset roadPreset;
		private RoadPreset previousRoadPreset;

		[HideInInspector]
		public RoadModel roadModel;
		private RoadModel previousRoadModel;

		public RoadGeneratorEntry roadGeneratorEntry;

		[HideInInspector]
		public bool deleteRoadSpline;

		[HideInInspector]
		public CurvySpline roadPath;
		[HideInInspector]
		public CurvyGenerator roadGenerator;
		[HideInInspector]
		public CurvySpline crossSection;

		private bool roadModelCheckedForCircle = false;

		private readonly string crossSectionPath = "Assets/Environment/Models/Structures/Generic/";
		private readonly string roadGeneratorPath = "Assets/Packages/Curvy Customization/Generator Templates/";

		public void UpdateRoadBit(bool enabled, string roadBitName)
		{
			// The lookup creates and stores a missing entry, so toggling an unknown bit adds it to
			// the list.
			ExtraRoadBit extraRoadBit = GetExtraRoadBitByName(roadBitName);
			extraRoadBit.enabled = enabled;

			
			EncounterObjectGameLogic.MakeComponentDirty(this);
			UpdateExtraRoadBitChildObjects();
		}

		private ExtraRoadBit GetExtraRoadBitByName(string extraRoadBitName)
		{
			ExtraRoadBit extraRoadBit = extraRoadBitList.Find(delegate(ExtraRoadBit x)
			{
				return x.roadBitName == extraRoadBitName;
			});

			if(extraRoadBit == null)
			{
				extraRoadBit = new ExtraRoadBit{roadBitName = extraRoadBitName, enabled = true};
				extraRoadBitList.Add(extraRoadBit);
			}

			return extraRoadBit;
		}

		private void UpdateRoadModel(RoadGeneratorEntry roadGeneratorEntry)
		{
		}

		public void UpdateExtraRoadBitChildObjects()
		{
		}

		private Material GetRoadMaterial()
		{
			Material roadMaterial = null;
			TerrainGenerator terrainGenerator = FindObjectOfType<TerrainGenerator>();
			if(terrainGenerator != null && terrainGenerator.biome != null)
			{
				// Stays null when no TerrainGenerator or biome exists in the scene.
				roadMaterial = terrainGenerator.biome.GetRoadMaterial(roadModel);
			}
			return roadMaterial;
		}

		public ModuleType GetModuleNamed<ModuleType>(string moduleName) where ModuleType : MonoBehaviour, new()
		{
			// Only active children are searched, and the first one whose name matches is returned;
			// with no match the result is null.
			ModuleType[] moduleList = GetComponentsInChildren<ModuleType>();
			for(int index = 0; index < moduleList.Length; index++)
			{
				if(moduleList[index].name == moduleName)
				{
					return moduleList[index];
				}
			}
			return default(ModuleType);
		}

		/// <summary>
		/// Distances up to roadRadius return the flat road height; beyond that, the border shape is
		/// added and faded toward the scaled terrain height.
		/// </summary>
		public float CalculateHeight(float distance, float height, float scaledTerrainHeight, float heightmapScale)
		{
			
			float usedHeight = height + roadHeightOffset;
			if(distance > roadRadius)
			{
				distance -= roadRadius;
				// Distance past the road edge as a fraction of the border width, clamped to 0..1.
				// For example, roadRadius 5, borderRadius 10 and distance 8 give 3/10 = 0.3.
				float curveInput = Mathf.Clamp01(distance / borderRadius);

				usedHeight += borderProfileCurve.Evaluate(curveInput);

				float falloffPercent = borderFalloffCurve.Evaluate(curveInput);
				// Falloff 1 keeps the road-side height and falloff 0 returns terrain height times
				// heightmapScale. With a falloff of 0.6, the result lies 60% of the way from
				// terrain height to road height.
				usedHeight = Mathf.Lerp(scaledTerrainHeight * heightmapScale, usedHeight, falloffPercent);
			}
			return usedHeight;
		}

		public void UpdateRoadModel()
		{
		}

		private string GetCrossSectionPath(string crossSectionName)
		{
			return string.Format("{0}{1}.prefab", crossSectionPath, crossSectionName);
		}

		private string GetGeneratorPath(string generatorName)
		{
			return string.Format("{0}{1}.prefab", roadGeneratorPath, generatorName);
		}

	}
}
