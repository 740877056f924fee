/*
 * Serializable settings for a building explosion: damage and radius (each defaulting to 50), heat
 * and stability damage, terrain painting with its VFX name, the artillery effect type, and terrain
 * mask flags to remove.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
namespace BattleTech
{
    [Serializable]
    public class ExplodeBuildingSettings
    {
        public bool explode;
        public int damage = 50;
        public int radius = 50;
        public int heatDamage;
        public int stabilityDamage;
        public TerrainMaskFlags paintTerrainMask;
        public string paintTerrainVFXName = "";
        public ArtilleryVFXType artilleryVFXType = ArtilleryVFXType.Explosion;
        /// <summary>
        /// By default the removal mask combines the DestroyedBuilding and Road flags.
        /// </summary>
        [ZENVORIA.Util.EnumFlags]
        public PaintOverTerrainMaskFlags removeTerrainMask = PaintOverTerrainMaskFlags.DestroyedBuilding | PaintOverTerrainMaskFlags.Road;
    }
}
