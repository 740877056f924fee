/*
 * Keeps a grid-snapped, ground-level copy of an encounter point's position. UpdateHexPosition
 * snaps the position to the nearest cell of a shared static hex grid. It then moves that point's
 * height to the highest terrain or obstruction surface found by a downward raycast.
 * GetAverageOfPointList combines several points into one location at terrain height. Binary saves
 * store the raw position as three floats after the base data, and Size counts the same three
 * floats.
 */
using BattleTech.Data;
using BattleTech.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleTech.Framework;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("WorldPointGameLogic")]
    public class WorldPointGameLogic : EncounterObjectGameLogic
    {
        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.WorldPoint;
            }
        }

        /// <summary>
        /// One grid is shared by all world points; it is recreated on read if the static field is
        /// null.
        /// </summary>
        private static HexGrid hexGrid
        {
            get
            {
                if (WorldPointGameLogic._hexGrid == null)
                {
                    WorldPointGameLogic._hexGrid = new HexGrid(null);
                }
                return WorldPointGameLogic._hexGrid;
            }
        }

        public void UpdateHexPosition()
        {
            this.currentPosition = this.Position;
            this.hexPosition = WorldPointGameLogic.hexGrid.GetClosestPointOnGrid(this.currentPosition);
            // Casts straight down from above the snapped point, over twice the terrain distance,
            // and collects every hit rather than just the first.
            RaycastHit[] array = Physics.RaycastAll(this.hexPosition + SnapToTerrain.aboveTerrainOffset, Vector3.down, SnapToTerrain.terrainDistance * 2f);
            Vector3? vector = null;
            for (int i = 0; i < array.Length; i++)
            {
                RaycastHit raycastHit = array[i];
                if (raycastHit.collider.GetComponent<ObstructionGameLogic>() != null || raycastHit.collider.GetComponent<Terrain>() != null)
                {
                    // Keeps the highest qualifying hit, so a point under an obstruction lands on
                    // top of it rather than on the ground beneath.
                    if (vector == null || vector.Value.y < raycastHit.point.y)
                    {
                        vector = new Vector3?(raycastHit.point);
                    }
                }
            }
            // With no terrain or obstruction hit, the grid point's own height is kept.
            if (vector != null)
            {
                this.hexPosition.y = vector.Value.y;
            }
            EncounterObjectGameLogic.MakeComponentDirty(this);
        }

        public static Vector3 GetAverageOfPointList(List<WorldPointGameLogic> pointList, Vector3 defaultValue)
        {
            Vector3 result = Vector3.zero;
            // An empty list returns the fallback, with its height replaced by the active terrain's
            // sampled height.
            if (pointList.Count == 0)
            {
                defaultValue.y = Terrain.activeTerrain.SampleHeight(defaultValue);
                return defaultValue;
            }
            for (int i = 0; i < pointList.Count; i++)
            {
                result += pointList[i].Position;
            }
            // Example: points at x,z (0,0) and (10,4) average to (5,2). The averaged y is
            // discarded and resampled from the terrain.
            result /= pointList.Count;
            result.y = Terrain.activeTerrain.SampleHeight(result);
            return result;
        }

        public override int Size()
        {
            int size = 0;
            size += base.Size();
            // Three floats, matching the x, y and z that Save writes.
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            return size + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutFloat(this.Position.x);
            stream.PutFloat(this.Position.y);
            stream.PutFloat(this.Position.z);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Reads must follow Save's order: base data first, then x, y and z.
            float x = stream.GetFloat();
            float y = stream.GetFloat();
            float z = stream.GetFloat();
            this.Position = new Vector3(x, y, z);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<WorldPointGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<WorldPointGameLogic>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<WorldPointGameLogic>(new WorldPointGameLogic());
        }

        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/WorldPoint.prefab";

        [SerializableMember(SerializationTarget.All)]
        public Vector3 hexPosition;

        private Vector3 currentPosition;

        private static HexGrid _hexGrid = new HexGrid(null);
    }
}
