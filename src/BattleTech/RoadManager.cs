/*
 * Editor-side manager for the road splines under its object. It hands out unused spline names,
 * puts road generator and mesh objects on the Obstruction layer and marks them dirty, and
 * regenerates each road model. UpgradeRoadManager applies the obstruction setup and a refresh
 * once, when the stored version is below RoadsWithCollisionVersion.
 */
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Generator;
using FluffyUnderware.Curvy.Generator.Modules;

namespace BattleTech
{
	public class RoadManager : MonoBehaviour
	{
		/// <summary>
		/// Counter for the next candidate name; it is only ever incremented, so freed numbers are
		/// not reused.
		/// </summary>
		public int nextRoadSplineNumber = 1;

		[fastJSON.JsonIgnore]
		public static readonly int RoadsWithCollisionVersion = 1;
		/// <summary>
		/// Any value below RoadsWithCollisionVersion makes UpgradeRoadManager run its setup and
		/// raise this to that version.
		/// </summary>
		[HideInInspector]
		public int version = 0;

		public string GetNextRoadSplineName()
		{
			string roadSplineName;
			bool roadSplineExists;

			// Inactive children are included, so a hidden spline's name is not handed out again.
			RoadSpline[] roadSplineList = GetComponentsInChildren<RoadSpline>(true);
			do
			{
				roadSplineExists = false;
				roadSplineName = string.Format("RoadSpline{0}", nextRoadSplineNumber);
				for(int i = 0; i < roadSplineList.Length; i++)
				{
					if(roadSplineList[i].name == roadSplineName)
					{
						roadSplineExists = true;
						break;
					}
				}
				// The counter advances even when the name is free, leaving it one past the
				// returned name. With RoadSpline1 and RoadSpline2 present and the counter at 1,
				// the result is RoadSpline3 and the counter ends at 4.
				nextRoadSplineNumber++;
			} while(roadSplineExists);

			return roadSplineName;
		}

		public void EnsureRoadObstruction()
		{
			// Exactly one ObstructionGameLogic is kept on this object, and it is tagged with the
			// road building id.
			ObstructionGameLogic obstructionGameLogic = Utilities.UnityUtils.EnsureJustOneComponent<ObstructionGameLogic>(this.gameObject);
			obstructionGameLogic.buildingDefId = ObstructionGameLogic.buildingdef_Road;

			CurvyGenerator[] curvyGeneratorList = GetComponentsInChildren<CurvyGenerator>(true);
			foreach(CurvyGenerator curvyGenerator in curvyGeneratorList)
			{
				curvyGenerator.gameObject.layer = LayerMask.NameToLayer("Obstruction");
				EncounterObjectGameLogic.MakeComponentDirty(curvyGenerator);
			}

			CreateMesh[] createMeshList = GetComponentsInChildren<CreateMesh>(true);
			foreach(CreateMesh createMesh in createMeshList)
			{
				createMesh.gameObject.layer = LayerMask.NameToLayer("Obstruction");

				MeshCollider[] meshColliderList = createMesh.GetComponentsInChildren<MeshCollider>(true);
				foreach(MeshCollider meshCollider in meshColliderList)
				{
					meshCollider.gameObject.layer = LayerMask.NameToLayer("Obstruction");
					EncounterObjectGameLogic.MakeComponentDirty(meshCollider);
				}
				EncounterObjectGameLogic.MakeComponentDirty(createMesh);
			}

			BuildVolumeMesh[] buildVolumeMeshList = GetComponentsInChildren<BuildVolumeMesh>(true);
			foreach(BuildVolumeMesh buildVolumeMesh in buildVolumeMeshList)
			{
				buildVolumeMesh.gameObject.layer = LayerMask.NameToLayer("Obstruction");
				EncounterObjectGameLogic.MakeComponentDirty(buildVolumeMesh);
			}

			EncounterObjectGameLogic.MakeComponentDirty(obstructionGameLogic);
		}

		public void RefreshRoads()
		{
			RoadSpline[] roadSplineList = GetComponentsInChildren<RoadSpline>();
			foreach(RoadSpline roadSpline in roadSplineList)
			{
				roadSpline.UpdateRoadModel();
			}
			EncounterObjectGameLogic.MakeComponentDirty(this);
		}

		public void UpgradeRoadManager()
		{
			if(this.version < RoadsWithCollisionVersion)
			{
				version = RoadsWithCollisionVersion;
				EnsureRoadObstruction();
				RefreshRoads();
			}
		}
	}
}
