/*
 * Computes averaged terrain values at this object's position from the active terrain and its splat
 * data, in the editor and at runtime. The work happens whenever the position differs from
 * oldPosition or the public flag is set.
 */
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class TerrainRayCastHitTester : MonoBehaviour
    {
        public bool updateRaycastHitTest = false;
        public TerrainValues terrainValues;

        private SplatMapInfo splatMapInfo;
        private ObstructionGameLogic buildingGameLogic;

        private Vector3 oldPosition;
        private Vector3 newPosition;

        void Start()
        {
            newPosition = transform.position;
            oldPosition = newPosition;

            // Update reuses this splat data, so Start must have run first.
            splatMapInfo = Terrain.activeTerrain.GetComponent<SplatMapInfo>();
            splatMapInfo.LoadSplatData();
        }

        // Update is called once per frame
        void Update()
        {

            newPosition = transform.position;

            if (newPosition != oldPosition)
            { 
                updateRaycastHitTest = true;
            }

            if (updateRaycastHitTest)
            {
                // Clearing the flag first makes a manual request run once.
                updateRaycastHitTest = false;
                // Adds 1028 to x and z, passes 4, and stores the result publicly.
                terrainValues = MapMetaDataExporter.CalculateAverageTerrainValues(Terrain.activeTerrain, newPosition.x + 1028f, newPosition.z + 1028f, 4, splatMapInfo);
            }
        }

    }
}
